/*
 * Binding List<Item> with XmlElement makes repeated Item elements sit directly inside OrderDetail,
 * with no wrapper element.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.DocumentOrder
{
    [XmlRoot(ElementName = "OrderDetail")]
    public class OrderDetail
    {
        [XmlElement(ElementName = "Item")]
        public List<Item>? Item { get; set; }
    }
}
