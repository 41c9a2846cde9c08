/*
 * Wraps a single Code child as text, which OrderHeader holds under Transportation.
 */
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.DocumentOrder
{
    [XmlRoot(ElementName = "Transportation")]
    public class Transportation
    {
        [XmlElement(ElementName = "Code")]
        public string? Code { get; set; }
    }
}
