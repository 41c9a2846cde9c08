/*
 * Describes one invoice line in the Faktura format. Every value is bound as raw element text. Each
 * numeric value has an XmlIgnore'd decimal? companion that parses that text on every read and
 * writes it back on set. Parsing turns commas into dots, drops ordinary spaces and reads with the
 * invariant culture. So both "12,5" and "12.5" give 12.5, and a missing or unreadable value gives
 * null.
 */
using System.Globalization;
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.Faktura
{

    [XmlRoot(ElementName = "Pozycja")]
    public class Pozycja
    {
        [XmlElement(ElementName = "Kod")]
        public string Kod { get; set; }
        [XmlElement(ElementName = "EAN")]
        public string EAN { get; set; }
        [XmlElement(ElementName = "Nazwa")]
        public string Nazwa { get; set; }
        [XmlElement(ElementName = "PKWiU")]
        public string PKWiU { get; set; }
        [XmlElement(ElementName = "Ilosc")]
        public string Ilosc { get; set; }
        /// <summary>
        /// Trace: "1 234,5" loses its space to become "1234,5", the comma turns into a dot, and the
        /// invariant parse gives 1234.5. A dot used as a thousands mark is read as a decimal point,
        /// so "1.234" gives 1.234. "1.234,5" becomes "1.234.5" and yields null. Only U+0020 is
        /// removed, so a non-breaking space makes the parse fail.
        /// </summary>
        [XmlIgnore]
        public decimal? IloscField
        {
            get
            {
                return decimal.TryParse(Ilosc?.Replace(",", ".").Replace(" ", ""), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal d) ? d : null;
            }
            // value.ToString() follows the current culture, so a comma-decimal culture writes
            // "12,5", which the getter still reads back through the comma swap. Assigning null
            // stores an empty string.
            set
            {
                Ilosc = value.ToString();
            }

        }
        [XmlElement(ElementName = "Jm")]
        public string Jm { get; set; }
        [XmlElement(ElementName = "Cena_jedn")]
        public string Cena_jedn { get; set; }
        [XmlIgnore]
        public decimal? Cena_jednField
        {
            get
            {
                return decimal.TryParse(Cena_jedn?.Replace(",", ".").Replace(" ", ""), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal d) ? d : null;
            }
            set
            {
                Cena_jedn = value.ToString();
            }

        }
        [XmlElement(ElementName = "Wartość")]
        public string Wartosc { get; set; }
        [XmlIgnore]
        public decimal? WartoscField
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
        /// <summary>
        /// Any rate text that is not a number, not only an absent element, gives null here.
        /// </summary>
        [XmlElement(ElementName = "St_VAT")]
        public string St_VAT { get; set; }
        [XmlIgnore]
        public decimal? St_VATField
        {
            get
            {
                return decimal.TryParse(St_VAT?.Replace(",", ".").Replace(" ", ""), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal d) ? d : null;
            }
            set
            {
                St_VAT = value.ToString();
            }

        }
        [XmlElement(ElementName = "Rabat")]
        public string Rabat { get; set; }
        [XmlIgnore]
        public decimal? RabatField
        {
            get
            {
                return decimal.TryParse(Rabat?.Replace(",", ".").Replace(" ", ""), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal d) ? d : null;
            }
            set
            {
                Rabat = value.ToString();
            }

        }
        [XmlElement(ElementName = "Info")]
        public string Info { get; set; }
        [XmlElement(ElementName = "Cecha")]
        public string Cecha { get; set; }
        [XmlElement(ElementName = "Data_produkcji")]
        public string Data_produkcji { get; set; }
        [XmlElement(ElementName = "Kwalifikant")]
        public string Kwalifikant { get; set; }
        /// <summary>
        /// Lp comes from an attribute on Pozycja, not a child element, and is kept as text rather
        /// than a number.
        /// </summary>
        [XmlAttribute(AttributeName = "Lp")]
        public string Lp { get; set; }
        [XmlElement(ElementName = "Termin_ważności")]
        public string Termin_ważności { get; set; }
    }
}
