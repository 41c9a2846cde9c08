/*
 * Groups the four parts of one order, the header, the parties, the lines and the summary. Each is
 * a nested object that stays null when its element is missing from the XML.
 */
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.DocumentOrder
{
    [XmlRoot(ElementName = "Order")]
    public class Order
    {
        [XmlElement(ElementName = "OrderHeader")]
        public OrderHeader? OrderHeader { get; set; }
        [XmlElement(ElementName = "OrderParty")]
        public OrderParty? OrderParty { get; set; }
        [XmlElement(ElementName = "OrderDetail")]
        public OrderDetail? OrderDetail { get; set; }
        [XmlElement(ElementName = "OrderSummary")]
        public OrderSummary? OrderSummary { get; set; }
    }
}
