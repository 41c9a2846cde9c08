/*
 * Defines four party records for an EDI document, each mapping name, address, postal code, place,
 * tax number and email as plain strings for XmlSerializer. Every root and element is bound to the
 * same XML namespace, so elements written without that namespace do not match and their properties
 * stay null. Odbiorca adds KodDostepu and EmailCC to the common six fields; the other three
 * classes share an identical layout but remain separate types. Because every value is a string, an
 * empty or malformed entry never causes a parse error.
 */
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs
{
    [XmlRoot(ElementName = "Sprzedawca", Namespace = "http://www.greenmail24.pl/Schematy")]
    public class Sprzedawca
    {
        [XmlElement(ElementName = "Nazwa", Namespace = "http://www.greenmail24.pl/Schematy")]
        public string Nazwa { get; set; }
        [XmlElement(ElementName = "Adres", Namespace = "http://www.greenmail24.pl/Schematy")]
        public string Adres { get; set; }
        [XmlElement(ElementName = "KodPocztowy", Namespace = "http://www.greenmail24.pl/Schematy")]
        public string KodPocztowy { get; set; }
        /// <summary>
        /// The element name keeps its diacritic letters; XML and C# both allow them, and the
        /// serializer matches the element only when the file spells it with the same characters.
        /// </summary>
        [XmlElement(ElementName = "Miejscowość", Namespace = "http://www.greenmail24.pl/Schematy")]
        public string Miejscowość { get; set; }
        [XmlElement(ElementName = "Nip", Namespace = "http://www.greenmail24.pl/Schematy")]
        public string Nip { get; set; }
        [XmlElement(ElementName = "Email", Namespace = "http://www.greenmail24.pl/Schematy")]
        public string Email { get; set; }
    }

    /// <summary>
    /// Same six fields as Sprzedawca; because the namespace string is repeated on every attribute,
    /// changing it means editing each occurrence in all four classes.
    /// </summary>
    [XmlRoot(ElementName = "Zleceniodawca", Namespace = "http://www.greenmail24.pl/Schematy")]
    public class Zleceniodawca
    {
        [XmlElement(ElementName = "Nazwa", Namespace = "http://www.greenmail24.pl/Schematy")]
        public string Nazwa { get; set; }
        [XmlElement(ElementName = "Adres", Namespace = "http://www.greenmail24.pl/Schematy")]
        public string Adres { get; set; }
        [XmlElement(ElementName = "KodPocztowy", Namespace = "http://www.greenmail24.pl/Schematy")]
        public string KodPocztowy { get; set; }
        [XmlElement(ElementName = "Miejscowość", Namespace = "http://www.greenmail24.pl/Schematy")]
        public string Miejscowość { get; set; }
        [XmlElement(ElementName = "Nip", Namespace = "http://www.greenmail24.pl/Schematy")]
        public string Nip { get; set; }
        [XmlElement(ElementName = "Email", Namespace = "http://www.greenmail24.pl/Schematy")]
        public string Email { get; set; }
    }

    /// <summary>
    /// Non-ASCII letters in class and element names such as Płatnik are valid identifiers, and the
    /// source file must be saved in an encoding that keeps them intact.
    /// </summary>
    [XmlRoot(ElementName = "Płatnik", Namespace = "http://www.greenmail24.pl/Schematy")]
    public class Płatnik
    {
        [XmlElement(ElementName = "Nazwa", Namespace = "http://www.greenmail24.pl/Schematy")]
        public string Nazwa { get; set; }
        [XmlElement(ElementName = "Adres", Namespace = "http://www.greenmail24.pl/Schematy")]
        public string Adres { get; set; }
        [XmlElement(ElementName = "KodPocztowy", Namespace = "http://www.greenmail24.pl/Schematy")]
        public string KodPocztowy { get; set; }
        [XmlElement(ElementName = "Miejscowość", Namespace = "http://www.greenmail24.pl/Schematy")]
        public string Miejscowość { get; set; }
        [XmlElement(ElementName = "Nip", Namespace = "http://www.greenmail24.pl/Schematy")]
        public string Nip { get; set; }
        [XmlElement(ElementName = "Email", Namespace = "http://www.greenmail24.pl/Schematy")]
        public string Email { get; set; }
    }

    [XmlRoot(ElementName = "Odbiorca", Namespace = "http://www.greenmail24.pl/Schematy")]
    public class Odbiorca
    {
        /// <summary>
        /// KodDostepu and EmailCC exist only on Odbiorca, so code that treats the four parties
        /// alike can rely only on the shared six fields.
        /// </summary>
        [XmlElement(ElementName = "KodDostepu", Namespace = "http://www.greenmail24.pl/Schematy")]
        public string KodDostepu { get; set; }
        [XmlElement(ElementName = "Nazwa", Namespace = "http://www.greenmail24.pl/Schematy")]
        public string Nazwa { get; set; }
        [XmlElement(ElementName = "Adres", Namespace = "http://www.greenmail24.pl/Schematy")]
        public string Adres { get; set; }
        [XmlElement(ElementName = "KodPocztowy", Namespace = "http://www.greenmail24.pl/Schematy")]
        public string KodPocztowy { get; set; }
        [XmlElement(ElementName = "Miejscowość", Namespace = "http://www.greenmail24.pl/Schematy")]
        public string Miejscowość { get; set; }
        [XmlElement(ElementName = "Nip", Namespace = "http://www.greenmail24.pl/Schematy")]
        public string Nip { get; set; }
        [XmlElement(ElementName = "Email", Namespace = "http://www.greenmail24.pl/Schematy")]
        public string Email { get; set; }
        [XmlElement(ElementName = "EmailCC", Namespace = "http://www.greenmail24.pl/Schematy")]
        public string EmailCC { get; set; }
    }
}
