/*
 * Keeps TotalLines and TotalOrderedAmount as raw text; nothing here parses them or compares them
 * with the lines present.
 */
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.DocumentOrder2
{
    [XmlRoot(ElementName = "Order-Summary")]
    public class OrderSummary
    {
        [XmlElement(ElementName = "TotalLines")]
        public string? TotalLines { get; set; }
        [XmlElement(ElementName = "TotalOrderedAmount")]
        public string? TotalOrderedAmount { get; set; }
    }
}
