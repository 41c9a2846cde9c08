/*
 * Maps one ART_SALE element, a line that nests an ARTICLE and carries quantity, discount and price
 * figures as strings. Five of those figures also expose XmlIgnore decimal views. Each view parses
 * its string on every read, turning commas into dots and falling back to zero. Writing a view
 * stores value.ToString(), so a string and its view never hold separate values.
 */
using System.Globalization;
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.Makro
{
    [XmlRoot(ElementName = "ART_SALE")]
    public class ART_SALE
    {

        [XmlElement(ElementName = "ARTICLE")]
        public ARTICLE ARTICLE { get; set; }

        [XmlElement(ElementName = "szInputString")]
        public string SzInputString { get; set; }

        [XmlElement(ElementName = "dQuantityEntry")]
        public string DQuantityEntry { get; set; }
        /// <summary>
        /// "3" gives 3 and "1,5" gives 1.5. An absent dQuantityEntry also reads as zero, so it
        /// cannot be told apart from an explicit zero.
        /// </summary>
        [XmlIgnore]
        public decimal DQuantityEntryField { get => decimal.TryParse(DQuantityEntry?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal outvalue) ? outvalue : decimal.Zero; set => DQuantityEntry = value.ToString(); }

        [XmlElement(ElementName = "dTotalDiscount")]
        public string DTotalDiscount { get; set; }
        /// <summary>
        /// Zero is returned both for "0" and for missing or unparsable text, so anything summing
        /// these values treats an absent element as no discount.
        /// </summary>
        [XmlIgnore]
        public decimal DTotalDiscountField { get => decimal.TryParse(DTotalDiscount?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal outvalue) ? outvalue : decimal.Zero; set => DTotalDiscount = value.ToString(); }

        [XmlElement(ElementName = "dTaTotal")]
        public string DTaTotal { get; set; }
        /// <summary>
        /// Example: "24,60" is rewritten as "24.60" and parsed invariantly to 24.60.
        /// </summary>
        [XmlIgnore]
        public decimal DTaTotalField { get => decimal.TryParse(DTaTotal?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal outvalue) ? outvalue : decimal.Zero; set => DTaTotal = value.ToString(); }

        [XmlElement(ElementName = "dFinalMUPrice")]
        public string DFinalMUPrice { get; set; }
        /// <summary>
        /// Uses the same comma-to-dot invariant parse. A negative value such as "-3,20" also
        /// parses, because NumberStyles.Number allows a leading sign.
        /// </summary>
        [XmlIgnore]
        public decimal DFinalMUPriceField { get => decimal.TryParse(DFinalMUPrice?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal outvalue) ? outvalue : decimal.Zero; set => DFinalMUPrice = value.ToString(); }

        [XmlElement(ElementName = "dTaPrice")]
        public string DTaPrice { get; set; }
        [XmlIgnore]
        public decimal DTaPriceField { get => decimal.TryParse(DTaPrice?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal outvalue) ? outvalue : decimal.Zero; set => DTaPrice = value.ToString(); }

        /// <summary>
        /// Kept as text only, with no decimal view, so any numeric use must parse it separately.
        /// </summary>
        [XmlElement(ElementName = "dTaAveragePiecePriceDiscounted")]
        public string DTaAveragePiecePriceDiscounted { get; set; }

        [XmlElement(ElementName = "dTaPiecePrice")]
        public string DTaPiecePrice { get; set; }
        /// <summary>
        /// Parsed like the other price views, so a number written through the setter reads back as
        /// the same value when the culture uses a comma or dot separator.
        /// </summary>
        [XmlIgnore]
        public decimal DTaPiecePriceField { get => decimal.TryParse(DTaPiecePrice?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal outvalue) ? outvalue : decimal.Zero; set => DTaPiecePrice = value.ToString(); }

        /// <summary>
        /// Like dTaAveragePiecePriceDiscounted, this stays a string with no parsed view.
        /// </summary>
        [XmlElement(ElementName = "dTaTotalContentOfPiece")]
        public string DTaTotalContentOfPiece { get; set; }

        [XmlElement(ElementName = "EanSingle")]
        public string EanSingle { get; set; }

        [XmlElement(ElementName = "CnCode")]
        public string CnCode { get; set; }

        [XmlElement(ElementName = "szTaPricePriorityReceiptPrintCode")]
        public string SzTaPricePriorityReceiptPrintCode { get; set; }
    }
}
