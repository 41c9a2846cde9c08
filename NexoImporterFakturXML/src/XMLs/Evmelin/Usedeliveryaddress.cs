/*
 * Binds the XML element "use-delivery-address" for XmlSerializer, keeping its type and nil
 * attributes and its text content as unparsed strings.
 */
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.Evmelin
{
    [XmlRoot(ElementName = "use-delivery-address")]
    public class Usedeliveryaddress
    {
        [XmlAttribute(AttributeName = "type")]
        public string? Type { get; set; }
        [XmlAttribute(AttributeName = "nil")]
        public string? Nil { get; set; }
        [XmlText]
        public string? Text { get; set; }
    }

}
