/*
 * Holds Person, Mail and Tel from a Contact element as unchecked text, reached through
 * BuyerParty.Contact.
 */
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.DocumentOrder
{
    [XmlRoot(ElementName = "Contact")]
    public class Contact
    {
        [XmlElement(ElementName = "Person")]
        public string? Person { get; set; }
        [XmlElement(ElementName = "Mail")]
        public string? Mail { get; set; }
        [XmlElement(ElementName = "Tel")]
        public string? Tel { get; set; }
    }
}
