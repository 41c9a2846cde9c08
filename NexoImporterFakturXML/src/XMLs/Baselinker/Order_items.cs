/*
 * Holds the <order_item> children of <order_items> directly, one list entry for each element.
 */
namespace NexoImporterFakturXML.XMLs.Baselinker;

using System.Xml.Serialization;

[XmlRoot(ElementName = "order_items")]
public class Order_items
{
    [XmlElement(ElementName = "order_item")]
    public List<Order_item>? Order_item { get; set; }
}
