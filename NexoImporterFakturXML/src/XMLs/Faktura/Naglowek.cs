/*
 * XmlSerializer bindings for a Nagłówek element holding a number, two dates, the Sprzedawca,
 * Nabywca and Odbiorca blocks and several text fields. Each mapped element is kept as the raw
 * string from the XML. The XmlIgnore properties parse that text every time they are read and write
 * text back when set, so a bad value gives null instead of stopping deserialization.
 */
using System;
using System.Globalization;
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.Faktura
{
	[XmlRoot(ElementName = "Sprzedawca")]
	public class Sprzedawca
	{
		[XmlElement(ElementName = "Firma")]
		public string Firma { get; set; }
		[XmlElement(ElementName = "Miejscowość")]
		public string Miejscowość { get; set; }
		[XmlElement(ElementName = "Adres")]
		public string Adres { get; set; }
		[XmlElement(ElementName = "NIP")]
		public string NIP { get; set; }
	}

	[XmlRoot(ElementName = "Nabywca")]
	public class Nabywca
	{
		[XmlElement(ElementName = "Firma")]
		public string Firma { get; set; }
		[XmlElement(ElementName = "Miejscowość")]
		public string Miejscowość { get; set; }
		[XmlElement(ElementName = "Adres")]
		public string Adres { get; set; }
		[XmlElement(ElementName = "NIP")]
		public string NIP { get; set; }
	}

	/// <summary>
	/// Odbiorca maps no NIP element, unlike Sprzedawca and Nabywca.
	/// </summary>
	[XmlRoot(ElementName = "Odbiorca")]
	public class Odbiorca
	{
		[XmlElement(ElementName = "Firma")]
		public string Firma { get; set; }
		[XmlElement(ElementName = "Miejscowość")]
		public string Miejscowość { get; set; }
		[XmlElement(ElementName = "Adres")]
		public string Adres { get; set; }
	}

	[XmlRoot(ElementName = "Nagłówek")]
	public class Nagłówek
	{
		[XmlElement(ElementName = "Numer")]
		public string Numer { get; set; }
		[XmlElement(ElementName = "Data_w")]
		public string Data_w { get; set; }
		/// <summary>
		/// Parsed on every get with DateTime.TryParse under the current culture, so a missing,
		/// empty or unreadable Data_w gives null. The setter stores value.ToString() in
		/// current-culture text, and a null value stores an empty string.
		/// </summary>
		[XmlIgnore]
		public DateTime? Data_wField
		{
			get
			{
				DateTime dt;
				if (DateTime.TryParse(Data_w, out dt))
				{
					return dt;
				}
				else
				{
					return null;
				}
			}
			set
			{
				Data_w = value.ToString();
			}
		}

		[XmlElement(ElementName = "Data_s")]
		public string Data_s { get; set; }
		/// <summary>
		/// Data_sField applies the same parse and write rules to Data_s.
		/// </summary>
		[XmlIgnore]
		public DateTime? Data_sField
		{
			get
			{
				DateTime dt;
				if (DateTime.TryParse(Data_s, out dt))
				{
					return dt;
				}
				else
				{
					return null;
				}
			}
			set
			{
				Data_s = value.ToString();
			}
		}
		[XmlElement(ElementName = "Sprzedawca")]
		public Sprzedawca Sprzedawca { get; set; }
		[XmlElement(ElementName = "Nabywca")]
		public Nabywca Nabywca { get; set; }
		[XmlElement(ElementName = "Odbiorca")]
		public Odbiorca Odbiorca { get; set; }
		[XmlElement(ElementName = "Bank")]
		public string Bank { get; set; }
		[XmlElement(ElementName = "Zamówienie")]
		public string Zamówienie { get; set; }
		[XmlElement(ElementName = "Dostawa")]
		public string Dostawa { get; set; }
		[XmlElement(ElementName = "Brutto")]
		public string Brutto { get; set; }
		/// <summary>
		/// Commas become dots and all spaces are removed before an invariant-culture parse, so "1
		/// 234,56" becomes "1234.56" and yields 1234.56. "1.234,56" becomes "1.234.56" and yields
		/// null.
		/// </summary>
		[XmlIgnore]
		public decimal? BruttoField
		{
			get
			{
				decimal _decimal;
				if (decimal.TryParse(Brutto?.Replace(",", ".").Replace(" ", ""), NumberStyles.Number, CultureInfo.InvariantCulture, out _decimal))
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
				Brutto = value.ToString();
			}
		}
		[XmlElement(ElementName = "Wystawił")]
		public string Wystawił { get; set; }
	}
}
