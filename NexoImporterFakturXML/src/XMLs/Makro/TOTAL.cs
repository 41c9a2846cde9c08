/*
 * Maps the TOTAL element of a transaction. The sale total, net total and gross discount also have
 * XmlIgnore decimal views that parse the stored strings on each read, using dots in place of
 * commas and zero for anything unreadable. The item count and the amount in words stay text.
 */
using System.Globalization;
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.Makro
{
    [XmlRoot(ElementName = "TOTAL")]
    public class TOTAL
    {

        [XmlElement(ElementName = "dTotalSale")]
        public string DTotalSale { get; set; }
        /// <summary>
        /// Example: "1234,56" becomes "1234.56" and parses to 1234.56, while an empty element reads
        /// as zero.
        /// </summary>
        [XmlIgnore]
        public decimal DTotalSaleField { get => decimal.TryParse(DTotalSale?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal outvalue) ? outvalue : decimal.Zero; set => DTotalSale = value.ToString(); }

        /// <summary>
        /// No numeric view exists for the item count, so it is never parsed here.
        /// </summary>
        [XmlElement(ElementName = "lNmbrOfItems")]
        public string LNmbrOfItems { get; set; }

        [XmlElement(ElementName = "dTotalNet")]
        public string DTotalNet { get; set; }
        /// <summary>
        /// Parsed like the sale total. The setter writes the number in the current culture, and the
        /// getter reads it back whether the separator is a comma or a dot.
        /// </summary>
        [XmlIgnore]
        public decimal DTotalNetField { get => decimal.TryParse(DTotalNet?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal outvalue) ? outvalue : decimal.Zero; set => DTotalNet = value.ToString(); }

        [XmlElement(ElementName = "szTotalInWords")]
        public string SzTotalInWords { get; set; }

        [XmlElement(ElementName = "dGrossDiscount")]
        public string DGrossDiscount { get; set; }
        /// <summary>
        /// Missing or malformed text gives zero, the same result as an explicit zero discount.
        /// </summary>
        [XmlIgnore]
        public decimal DGrossDiscountField { get => decimal.TryParse(DGrossDiscount?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal outvalue) ? outvalue : decimal.Zero; set => DGrossDiscount = value.ToString(); }
    }
}
