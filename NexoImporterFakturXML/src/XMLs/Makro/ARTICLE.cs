/*
 * Maps the ARTICLE element inside a sale line, storing every value as the raw XML string. The two
 * quantity fields also get XmlIgnore decimal views that parse on every read, so the serializer
 * only ever sees the strings. These views fall back to zero, not null, when the text is missing or
 * unparsable.
 */
using System.Globalization;
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.Makro
{
    [XmlRoot(ElementName = "ARTICLE")]
    public class ARTICLE
    {

        [XmlElement(ElementName = "szItemID")]
        public string SzItemID { get; set; }

        [XmlElement(ElementName = "szDesc1")]
        public string SzDesc1 { get; set; }

        [XmlElement(ElementName = "szDescription")]
        public string SzDescription { get; set; }

        [XmlElement(ElementName = "lMerchandiseStructureID")]
        public string LMerchandiseStructureID { get; set; }

        [XmlElement(ElementName = "szVatPrintCode")]
        public string SzVatPrintCode { get; set; }

        [XmlElement(ElementName = "dPieceQuantity")]
        public string DPieceQuantity { get; set; }
        /// <summary>
        /// Commas become dots and the text is parsed invariantly: "2,5" gives 2.5, while null or
        /// "abc" gives 0. The setter writes value.ToString() in the current culture, which the
        /// getter reads back whether it uses a comma or a dot.
        /// </summary>
        [XmlIgnore]
        public decimal DPieceQuantityField { get => decimal.TryParse(DPieceQuantity?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal outvalue) ? outvalue : decimal.Zero; set => DPieceQuantity = value.ToString(); }

        [XmlElement(ElementName = "dPieceContentsQuantity")]
        public string DPieceContentsQuantity { get; set; }
        /// <summary>
        /// Parsed the same way as the piece quantity. Unreadable text or an absent element counts
        /// as zero rather than throwing.
        /// </summary>
        [XmlIgnore]
        public decimal DPieceContentsQuantityField { get => decimal.TryParse(DPieceContentsQuantity?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal outvalue) ? outvalue : decimal.Zero; set => DPieceContentsQuantity = value.ToString(); }

        [XmlElement(ElementName = "szPackagePrintCode")]
        public string SzPackagePrintCode { get; set; }

        [XmlElement(ElementName = "lMerchandiseGroupID")]
        public string LMerchandiseGroupID { get; set; }

        [XmlElement(ElementName = "lMerchandiseSubGroupID")]
        public string LMerchandiseSubGroupID { get; set; }
    }
}
