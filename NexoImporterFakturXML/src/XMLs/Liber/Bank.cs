/*
 * Holds the nazwa and nrb child elements of a bank element as raw strings, with no parsing or
 * checking; an absent element stays null.
 */
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.Liber
{
    [XmlRoot(ElementName = "bank")]
    public class Bank
    {

        [XmlElement(ElementName = "nazwa")]
        public string Nazwa { get; set; }

        [XmlElement(ElementName = "nrb")]
        public string Nrb { get; set; }
    }
}
