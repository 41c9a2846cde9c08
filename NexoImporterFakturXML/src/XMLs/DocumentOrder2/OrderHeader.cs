/*
 * Maps the Order-Header of DocumentOrder2, with the order number, dates and function code all as
 * raw strings. Unlike the DocumentOrder OrderHeader, it offers no parsed DateTime properties.
 */
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.DocumentOrder2
{
    [XmlRoot(ElementName = "Order-Header")]
    public class OrderHeader
    {
        [XmlElement(ElementName = "OrderNumber")]
        public string? OrderNumber { get; set; }
        [XmlElement(ElementName = "OrderDate")]
        public string? OrderDate { get; set; }
        [XmlElement(ElementName = "ExpectedDeliveryDate")]
        public string? ExpectedDeliveryDate { get; set; }
        [XmlElement(ElementName = "DocumentFunctionCode")]
        public string? DocumentFunctionCode { get; set; }
    }
}
