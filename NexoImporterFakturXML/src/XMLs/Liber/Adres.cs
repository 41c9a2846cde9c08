/*
 * Maps an adres element onto strings: ulica, kod and miasto come from child elements, and typ from
 * an attribute on the adres tag itself. A missing part stays null.
 */
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.Liber
{
    [XmlRoot(ElementName = "adres")]
    public class Adres
    {

        [XmlElement(ElementName = "ulica")]
        public string Ulica { get; set; }

        [XmlElement(ElementName = "kod")]
        public string Kod { get; set; }

        [XmlElement(ElementName = "miasto")]
        public string Miasto { get; set; }

        [XmlAttribute(AttributeName = "typ")]
        public string Typ { get; set; }
    }
}
