/*
 * XmlSerializer bindings for an Inv document made of InvHead, InvPiece, InvElements and
 * InvSummation. InvSummation keeps Net, Tax, ToTax and Gross as raw text from the XML. It also
 * exposes XmlIgnore decimal? views that parse that text on every get and store text on set.
 */
using System;
using System.Globalization;
using System.Xml.Serialization;
namespace NexoImporterFakturXML.XMLs.Inv
{
	[XmlRoot(ElementName = "InvSummation")]
	public class InvSummation
	{
		/// <summary>
		/// ElemCount stays a string with no parsed view.
		/// </summary>
		[XmlElement(ElementName = "ElemCount")]
		public string ElemCount { get; set; }
		[XmlElement(ElementName = "Net")]
		public string Net { get; set; }
		/// <summary>
		/// Only commas are turned into dots before the invariant-culture parse, so "1234,56" gives
		/// 1234.56. "1 234,56" gives null, and so does "1,234.56", which becomes "1.234.56".
		/// Leading and trailing spaces are allowed by NumberStyles.Number, and a missing element
		/// also gives null. TaxField, ToTaxField and GrossField follow the same rules.
		/// </summary>
		[XmlIgnore]
		public decimal? NetField
		{
			get
			{
				decimal _decimal;
				if (decimal.TryParse(Net?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out _decimal))
				{
					return _decimal;
				}
				else
				{
					return null;
				}
			}
			// The setter writes value.ToString() in the current culture, and the getter turns any
			// comma back into a dot. A null value stores an empty string.
			set
			{
				Net = value.ToString();
			}
		}
		[XmlElement(ElementName = "Tax")]
		public string Tax { get; set; }
		[XmlIgnore]
		public decimal? TaxField
		{
			get
			{
				decimal _decimal;
				if (decimal.TryParse(Tax?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out _decimal))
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
				Tax = value.ToString();
			}
		}
		[XmlElement(ElementName = "ToTax")]
		public string ToTax { get; set; }
		[XmlIgnore]
		public decimal? ToTaxField
		{
			get
			{
				decimal _decimal;
				if (decimal.TryParse(ToTax?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out _decimal))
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
				ToTax = value.ToString();
			}
		}
		[XmlElement(ElementName = "Gross")]
		public string Gross { get; set; }
		[XmlIgnore]
		public decimal? GrossField
		{
			get
			{
				decimal _decimal;
				if (decimal.TryParse(Gross?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out _decimal))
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
				Gross = value.ToString();
			}
		}
		[XmlElement(ElementName = "VATSummation")]
		public VATSummation VATSummation { get; set; }
	}

	[XmlRoot(ElementName = "Inv")]
	public class Inv
	{
		[XmlElement(ElementName = "InvHead")]
		public InvHead InvHead { get; set; }
		[XmlElement(ElementName = "InvPiece")]
		public InvPiece InvPiece { get; set; }
		[XmlElement(ElementName = "InvElements")]
		public InvElements InvElements { get; set; }
		[XmlElement(ElementName = "InvSummation")]
		public InvSummation InvSummation { get; set; }
	}
}
