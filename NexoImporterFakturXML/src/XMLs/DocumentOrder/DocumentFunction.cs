/*
 * Wraps a single Code child as text; OrderHeader holds it.
 */
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.DocumentOrder
{
    [XmlRoot(ElementName = "DocumentFunction")]
    public class DocumentFunction
    {
        [XmlElement(ElementName = "Code")]
        public string? Code { get; set; }
    }
}
