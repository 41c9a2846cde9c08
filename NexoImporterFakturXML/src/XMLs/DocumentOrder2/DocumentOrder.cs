/*
 * Root of the DocumentOrder2 format: a serializer built for this type expects a Document-Order
 * element with Order-Header, Order-Parties, Order-Lines and Order-Summary children. These
 * hyphenated names must match character for character.
 */
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.DocumentOrder2
{
    [XmlRoot(ElementName = "Document-Order")]
    public class DocumentOrder
    {
        [XmlElement(ElementName = "Order-Header")]
        public OrderHeader OrderHeader { get; set; }
        [XmlElement(ElementName = "Order-Parties")]
        public OrderParties OrderParties { get; set; }
        [XmlElement(ElementName = "Order-Lines")]
        public OrderLines OrderLines { get; set; }
        [XmlElement(ElementName = "Order-Summary")]
        public OrderSummary OrderSummary { get; set; }
    }
}
