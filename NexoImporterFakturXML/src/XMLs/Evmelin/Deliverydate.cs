/*
 * Binds the XML element "delivery-date" for XmlSerializer, keeping its type and nil attributes and
 * its text as unparsed strings.
 */
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.Evmelin
{
    [XmlRoot(ElementName = "delivery-date")]
    public class Deliverydate
    {
        [XmlAttribute(AttributeName = "type")]
        public string? Type { get; set; }
        [XmlAttribute(AttributeName = "nil")]
        public string? Nil { get; set; }
        [XmlText]
        public string? Text { get; set; }
    }

}
