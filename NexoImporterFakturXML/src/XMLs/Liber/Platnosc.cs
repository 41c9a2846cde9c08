/*
 * Maps a platnosc element. kwota and termin stay strings for XmlSerializer, and each also has an
 * XmlIgnore typed view that parses the string on every read and writes it back on set.
 */
using System.Globalization;
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.Liber
{
    [XmlRoot(ElementName = "platnosc")]
    public class Platnosc
    {

        [XmlElement(ElementName = "forma")]
        public string Forma { get; set; }

        [XmlElement(ElementName = "kwota")]
        public string Kwota { get; set; }
        /// <summary>
        /// Commas become dots before an invariant parse, so "12,50" yields 12.50. Null or
        /// unparsable text yields null, and setting null stores an empty string.
        /// </summary>
        [XmlIgnore]
        public decimal? KwotaField { get => decimal.TryParse(Kwota?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal decyma) ? decyma : null; set => Kwota = value.ToString(); }

        [XmlElement(ElementName = "termin")]
        public string Termin { get; set; }
        /// <summary>
        /// Read as a whole number in the current culture: "14" gives 14, while null, empty or
        /// non-integer text gives null.
        /// </summary>
        [XmlIgnore]
        public int? TerminField { get => int.TryParse(Termin?.Replace(".", ","), out int e) ? e : null; set => Termin = value.ToString(); }

        [XmlAttribute(AttributeName = "typ")]
        public string Typ { get; set; }
    }
}
