/*
 * Binds the discount section: one Rabat with a type and a value. Its KwotaField parses Wartosc
 * with the same comma-tolerant, space-stripping rules as the Pozycja amounts.
 */
using System.Globalization;
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.Faktura
{

    [XmlRoot(ElementName = "Rabat")]
    public class Rabat
    {
        [XmlElement(ElementName = "Typ")]
        public string Typ { get; set; }
        [XmlElement(ElementName = "Wartość")]
        public string Wartosc { get; set; }
        [XmlIgnore]
        public decimal? KwotaField
        {
            get
            {
                return decimal.TryParse(Wartosc?.Replace(",", ".").Replace(" ", ""), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal d) ? d : null;
            }
            set
            {
                Wartosc = value.ToString();
            }

        }
    }

    [XmlRoot(ElementName = "Rabaty")]
    public class Rabaty
    {
        /// <summary>
        /// Only one Rabat child is modelled per Rabaty element.
        /// </summary>
        [XmlElement(ElementName = "Rabat")]
        public Rabat Rabat { get; set; }
    }

}
