/*
 * Binds the XML element "total-price-net-with-discount" for XmlSerializer, keeping its type and
 * nil attributes together with its text content as unparsed strings.
 */
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.Evmelin
{
    [XmlRoot(ElementName = "total-price-net-with-discount")]
    public class Totalpricenetwithdiscount
    {
        [XmlAttribute(AttributeName = "type")]
        public string? Type { get; set; }
        [XmlAttribute(AttributeName = "nil")]
        public string? Nil { get; set; }
        [XmlText]
        public string? Text { get; set; }
    }

}
