/*
 * Defines XmlSerializer types for an invoice layout: a header with three dates, seller details,
 * and line elements with quantity, price, VAT and value. Every serialized field holds the raw
 * string from the XML. The XmlIgnore companion properties parse that string anew on each read and
 * write text back on set. Reading and writing therefore always pass through the same stored
 * string.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Serialization;
namespace NexoImporterFakturXML.XMLs.Inv
{
	[XmlRoot(ElementName = "InvHead")]
	public class InvHead
	{
		[XmlElement(ElementName = "InvNr")]
		public string InvNr { get; set; }
		[XmlElement(ElementName = "InvDate")]
		public string InvDate { get; set; }
		[XmlIgnore]
		public DateTime? InvDateField
		{
			get
			{
				// DateTime.TryParse uses the current culture, so the accepted day and month order
				// depends on the machine; a null, empty or unparsable InvDate yields null instead
				// of throwing.
				DateTime _data;
				if (DateTime.TryParse(InvDate, out _data))
				{
					return _data;
				}
				else
				{
					return null;
				}
			}
			set
			{
				// A null value becomes an empty string, which the getter reads back as null; a set
				// date is written in current-culture format, the same format the getter parses.
				InvDate = value.ToString();
			}
		}
		[XmlElement(ElementName = "InvSellDate")]
		public string InvSellDate { get; set; }
		[XmlIgnore]
		public DateTime? InvSellDateField
		{
			get
			{
				// Parsed exactly as InvDateField: current culture, null on any failure.
				DateTime _data;
				if (DateTime.TryParse(InvSellDate, out _data))
				{
					return _data;
				}
				else
				{
					return null;
				}
			}
			set
			{
				InvSellDate = value.ToString();
			}
		}
		[XmlElement(ElementName = "InvPayDate")]
		public string InvPayDate { get; set; }
		[XmlIgnore]
		public DateTime? InvPayDateField
		{
			get
			{
				// Parsed exactly as InvDateField: current culture, null on any failure.
				DateTime _data;
				if (DateTime.TryParse(InvPayDate, out _data))
				{
					return _data;
				}
				else
				{
					return null;
				}
			}
			set
			{
				InvPayDate = value.ToString();
			}
		}
	}

	[XmlRoot(ElementName = "SellerPiece")]
	public class SellerPiece
	{
		[XmlElement(ElementName = "Name")]
		public string Name { get; set; }
		[XmlElement(ElementName = "TaxNr")]
		public string TaxNr { get; set; }
		[XmlElement(ElementName = "Address")]
		public string Address { get; set; }
		[XmlElement(ElementName = "ZIP")]
		public string ZIP { get; set; }
		[XmlElement(ElementName = "Town")]
		public string Town { get; set; }
		[XmlElement(ElementName = "Country")]
		public string Country { get; set; }
	}

	[XmlRoot(ElementName = "InvPiece")]
	public class InvPiece
	{
		[XmlElement(ElementName = "SellerPiece")]
		public SellerPiece SellerPiece { get; set; }
	}

	[XmlRoot(ElementName = "Element")]
	public class Element
	{
		[XmlElement(ElementName = "EAN")]
		public string EAN { get; set; }
		[XmlElement(ElementName = "UName")]
		public string UName { get; set; }
		[XmlElement(ElementName = "Measure")]
		public string Measure { get; set; }
		[XmlElement(ElementName = "NumberUnits")]
		public string NumberUnits { get; set; }
		[XmlIgnore]
		public decimal? NumberUnitsField
		{
			get
			{
				// Commas become dots before an invariant-culture parse, so "1,5" and "1.5" both
				// give 1.5; a null NumberUnits fails the parse and returns null, and a grouped
				// value like "1,234.50" turns into "1.234.50" and also returns null.
				decimal _decimal;
				if (decimal.TryParse(NumberUnits?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out _decimal))
				{
					return _decimal;
				}
				else
				{
					return null;
				}
			}
			set
			{
				// Written with the current culture, so a comma separator may appear; the getter's
				// comma-to-dot replacement reads it back.
				NumberUnits = value.ToString();
			}
		}
		[XmlElement(ElementName = "NetPrice")]
		public string NetPrice { get; set; }
		[XmlIgnore]
		public decimal? NetPriceField
		{
			get
			{
				// Same comma-tolerant invariant parse as NumberUnitsField.
				decimal _decimal;
				if (decimal.TryParse(NetPrice?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out _decimal))
				{
					return _decimal;
				}
				else
				{
					return null;
				}
			}
			set
			{
				NetPrice = value.ToString();
			}
		}
		/// <summary>
		/// Kept only as text; unlike the amounts around it, it has no parsed companion.
		/// </summary>
		[XmlElement(ElementName = "VAT")]
		public string VAT { get; set; }
		[XmlElement(ElementName = "NetValue")]
		public string NetValue { get; set; }
		[XmlIgnore]
		public decimal? NetValueField
		{
			get
			{
				// Same comma-tolerant invariant parse as NumberUnitsField.
				decimal _decimal;
				if (decimal.TryParse(NetValue?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out _decimal))
				{
					return _decimal;
				}
				else
				{
					return null;
				}
			}
			set
			{
				NetValue = value.ToString();
			}
		}
	}

	[XmlRoot(ElementName = "InvElements")]
	public class InvElements
	{
		[XmlElement(ElementName = "Element")]
		public List<Element> Element { get; set; }
	}

	/// <summary>
	/// Declares no members, so the serializer reads none of this element's content.
	/// </summary>
	[XmlRoot(ElementName = "VATSummation")]
	public class VATSummation
	{
	}
}
