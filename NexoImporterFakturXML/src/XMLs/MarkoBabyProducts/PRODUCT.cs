/*
 * Maps one PRODUCT element from a product feed. Numeric and date elements are kept as strings for
 * XmlSerializer. Each also has an XmlIgnore typed view that parses the string on every read and
 * writes it back on set. The decimal views return zero for missing or unparsable text, while the
 * date view returns null.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.MarkoBabyProducts
{
    [XmlRoot(ElementName = "PRODUCT")]
    public class PRODUCT
    {
        [XmlElement(ElementName = "ID")]
        public string ID { get; set; }

        [XmlElement(ElementName = "NAME")]
        public string NAME { get; set; }

        [XmlElement(ElementName = "EAN")]
        public string EAN { get; set; }

        [XmlElement(ElementName = "VAT")]
        public string VAT { get; set; }
        /// <summary>
        /// A rate such as "23" parses to 23 and "8,0" to 8.0; no percentage scaling is applied.
        /// </summary>
        [XmlIgnore]
        public decimal VATField { get => decimal.TryParse(VAT?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal outvalue) ? outvalue : decimal.Zero; set => VAT = value.ToString(); }

        [XmlElement(ElementName = "PRICE")]
        public string PRICE { get; set; }
        /// <summary>
        /// Commas become dots before an invariant parse, so "49,99" gives 49.99 and a missing PRICE
        /// gives 0.
        /// </summary>
        [XmlIgnore]
        public decimal PRICEField { get => decimal.TryParse(PRICE?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal outvalue) ? outvalue : decimal.Zero; set => PRICE = value.ToString(); }

        [XmlElement(ElementName = "MARKET_PRICE")]
        public string MARKET_PRICE { get; set; }
        /// <summary>
        /// Parsed the same way as PRICE. The two price views are independent, and nothing here
        /// compares them.
        /// </summary>
        [XmlIgnore]
        public decimal MARKET_PRICEField { get => decimal.TryParse(MARKET_PRICE?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal outvalue) ? outvalue : decimal.Zero; set => MARKET_PRICE = value.ToString(); }

        [XmlElement(ElementName = "DESCRIPTION")]
        public string DESCRIPTION { get; set; }

        [XmlElement(ElementName = "IMAGES")]
        public IMAGES IMAGES { get; set; }

        /// <summary>
        /// CATEGORIES, like DIMENSIONS below, is a single string and is not split into parts.
        /// </summary>
        [XmlElement(ElementName = "CATEGORIES")]
        public string CATEGORIES { get; set; }

        [XmlElement(ElementName = "DATE")]
        public string DATE { get; set; }
        /// <summary>
        /// DateTime.TryParse uses the current culture, so the accepted formats depend on the
        /// machine's settings; null or unreadable text gives null. The setter writes
        /// value.ToString(), which is an empty string when the value is null.
        /// </summary>
        [XmlIgnore]
        public System.DateTime? DATEField { get => System.DateTime.TryParse(DATE, out System.DateTime outvalue) ? outvalue : null; set => DATE = value.ToString(); }

        [XmlElement(ElementName = "FIRMS")]
        public FIRMS FIRMS { get; set; }

        /// <summary>
        /// Each PROPERTY child adds one entry, in document order, with no wrapper element.
        /// </summary>
        [XmlElement(ElementName = "PROPERTY")]
        public List<PROPERTY> PROPERTY { get; set; }

        [XmlElement(ElementName = "DIMENSIONS")]
        public string DIMENSIONS { get; set; }

        [XmlElement(ElementName = "STOCK")]
        public string STOCK { get; set; }
        /// <summary>
        /// Stock is parsed as a decimal, so a fractional amount like "2,5" gives 2.5, and
        /// unreadable text gives 0.
        /// </summary>
        [XmlIgnore]
        public decimal STOCKField { get => decimal.TryParse(STOCK?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal outvalue) ? outvalue : decimal.Zero; set => STOCK = value.ToString(); }

        [XmlElement(ElementName = "PKWIU")]
        public string PKWIU { get; set; }
    }
}
