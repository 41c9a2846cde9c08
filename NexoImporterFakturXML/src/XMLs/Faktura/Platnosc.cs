/*
 * Binds one payment of a Faktura document. Its type, due date and amount are kept as raw text, and
 * XmlIgnore'd typed companions parse them on read.
 */
using System.Globalization;
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.Faktura
{

    [XmlRoot(ElementName = "Płatność")]
    public class Płatność
    {
        [XmlElement(ElementName = "Typ")]
        public string Typ { get; set; }
        [XmlElement(ElementName = "Termin")]
        public string Termin { get; set; }

        /// <summary>
        /// Parses Termin with the current culture's date rules and returns null when it is null or
        /// unreadable. Setting it writes ToString() in that same culture, and setting null writes
        /// an empty string.
        /// </summary>
        [XmlIgnore]
        public System.DateTime? TerminField
        {
            get
            {
                return System.DateTime.TryParse(Termin, out System.DateTime d) ? d : null;
            }
            set
            {
                Termin = value.ToString();
            }

        }
        [XmlElement(ElementName = "Kwota")]
        public string Kwota { get; set; }
        /// <summary>
        /// Parses like the Pozycja amounts, so "1 234,50" becomes "1234.50" and reads as 1234.50; a
        /// null value stores an empty string.
        /// </summary>
        [XmlIgnore]
        public decimal? KwotaField
        {
            get
            {
                return decimal.TryParse(Kwota?.Replace(",", ".").Replace(" ", ""), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal d) ? d : null;
            }
            set
            {
                Kwota = value.ToString();
            }

        }
    }

    [XmlRoot(ElementName = "Płatności")]
    public class Platnosci
    {
        [XmlElement(ElementName = "Płatność")]
        public Płatność Platnosc { get; set; }
    }

}
