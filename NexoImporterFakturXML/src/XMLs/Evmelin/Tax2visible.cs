/*
 * Binds the XML element "tax2-visible" for XmlSerializer, keeping its type and nil attributes and
 * its text as unparsed strings.
 */
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.Evmelin
{
    [XmlRoot(ElementName = "tax2-visible")]
    public class Tax2visible
    {
        [XmlAttribute(AttributeName = "type")]
        public string? Type { get; set; }
        [XmlAttribute(AttributeName = "nil")]
        public string? Nil { get; set; }
        [XmlText]
        public string? Text { get; set; }
    }

}
