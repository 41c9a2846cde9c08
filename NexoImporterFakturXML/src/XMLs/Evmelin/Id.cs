/*
 * Binds the XML element "id" for XmlSerializer, keeping its type and nil attributes and text as
 * unparsed strings.
 */
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.Evmelin
{
    [XmlRoot(ElementName = "id")]
    public class Id
    {
        [XmlAttribute(AttributeName = "type")]
        public string? Type { get; set; }
        [XmlAttribute(AttributeName = "nil")]
        public string? Nil { get; set; }
        [XmlText]
        public string? Text { get; set; }
    }

}
