/*
 * Holds an <items> element's <item> children directly, in document order.
 */
namespace NexoImporterFakturXML.XMLs.Baselinker;

using System.Xml.Serialization;

[XmlRoot(ElementName = "items")]
public class Items
{
    [XmlElement(ElementName = "item")]
    public List<Item>? Item { get; set; }
}
