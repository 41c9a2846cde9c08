/*
 * Maps a towar element. Descriptive fields stay strings, while the net and gross prices also get
 * XmlIgnore views that parse the stored text on every read and write text back on set. The views
 * only wrap the strings, so a change made through either side shows in the other.
 */
using System.Globalization;
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.Liber
{
    [XmlRoot(ElementName = "towar")]
    public class Towar
    {

        [XmlElement(ElementName = "nazwa")]
        public string Nazwa { get; set; }

        [XmlElement(ElementName = "ean")]
        public string Ean { get; set; }

        [XmlElement(ElementName = "jm")]
        public string Jm { get; set; }

        [XmlElement(ElementName = "pkwiu")]
        public string Pkwiu { get; set; }

        [XmlElement(ElementName = "cenaSpNetto")]
        public string CenaSpNetto { get; set; }
        /// <summary>
        /// Commas are turned into dots and the text is parsed invariantly, so "9,99" gives 9.99.
        /// Missing or unparsable text gives null rather than zero.
        /// </summary>
        [XmlIgnore]
        public decimal? CenaSpNettoField { get => decimal.TryParse(CenaSpNetto?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal decyma) ? decyma : null; set => CenaSpNetto = value.ToString(); }

        [XmlElement(ElementName = "cenaSpBrutto")]
        public string CenaSpBrutto { get; set; }
        /// <summary>
        /// Parsed the same way as the net price. Assigning null stores an empty string, which reads
        /// back as null.
        /// </summary>
        [XmlIgnore]
        public decimal? CenaSpBruttoField { get => decimal.TryParse(CenaSpBrutto?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal decyma) ? decyma : null; set => CenaSpBrutto = value.ToString(); }

        [XmlElement(ElementName = "vat")]
        public string Vat { get; set; }
    }
}
