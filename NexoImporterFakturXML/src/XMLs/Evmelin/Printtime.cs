/*
 * Binds the XML element "print-time" for XmlSerializer, keeping its type and nil attributes and
 * its text as unparsed strings.
 */
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.Evmelin
{
    [XmlRoot(ElementName = "print-time")]
    public class Printtime
    {
        [XmlAttribute(AttributeName = "type")]
        public string? Type { get; set; }
        [XmlAttribute(AttributeName = "nil")]
        public string? Nil { get; set; }
        [XmlText]
        public string? Text { get; set; }
    }

}
