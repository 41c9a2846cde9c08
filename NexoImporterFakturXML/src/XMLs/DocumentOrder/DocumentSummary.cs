/*
 * Keeps NumberOfOrders as text; nothing here parses it or compares it with the orders present.
 */
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.DocumentOrder
{
    [XmlRoot(ElementName = "DocumentSummary")]
    public class DocumentSummary
    {
        [XmlElement(ElementName = "NumberOfOrders")]
        public string? NumberOfOrders { get; set; }
    }
}
