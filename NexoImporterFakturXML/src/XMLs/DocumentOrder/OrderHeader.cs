/*
 * Maps the OrderHeader of a DocumentOrder: order numbers, dates, currency, payment and transport
 * codes, discount and comment. The two dates are stored as raw strings for XmlSerializer and
 * offered again as nullable DateTime through XmlIgnore properties that parse them on each read.
 */
using System;
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.DocumentOrder
{
    [XmlRoot(ElementName = "OrderHeader")]
    public class OrderHeader
    {
        [XmlElement(ElementName = "OrderNumber")]
        public string? OrderNumber { get; set; }
        [XmlElement(ElementName = "BuyerOrderNumber")]
        public string? BuyerOrderNumber { get; set; }
        [XmlElement(ElementName = "OrderIssueDate")]
        public string? OrderIssueDate { get; set; }
        [XmlIgnore]
        public DateTime? OrderIssueDateField
        {
            // Calls DateTime.TryParse with no culture or format, so the current thread culture
            // decides which texts parse; null or unparsable text gives null instead of an
            // exception.
            get => DateTime.TryParse(OrderIssueDate, out var result) ?
                result
                : null;
            // Stores value.ToString(), and a null DateTime? gives an empty string rather than
            // null, so the element is then written out empty.
            set => OrderIssueDate = value.ToString();
        }
        [XmlElement(ElementName = "OrderCurrencyCoded")]
        public string? OrderCurrencyCoded { get; set; }
        [XmlElement(ElementName = "RequestedDeliveryByDate")]
        public string? RequestedDeliveryByDate { get; set; }
        [XmlIgnore]
        public DateTime? RequestedDeliveryByDateField
        {
            get => DateTime.TryParse(RequestedDeliveryByDate, out var result) ?
                result
                : null;
            set => RequestedDeliveryByDate = value.ToString();
        }
        [XmlElement(ElementName = "RequestedDeliveryByTime")]
        public string? RequestedDeliveryByTime { get; set; }
        [XmlElement(ElementName = "PaymentMethod")]
        public PaymentMethod? PaymentMethod { get; set; }
        [XmlElement(ElementName = "Transportation")]
        public Transportation? Transportation { get; set; }
        [XmlElement(ElementName = "OrderDiscount")]
        public string? OrderDiscount { get; set; }
        [XmlElement(ElementName = "Comment")]
        public string? Comment { get; set; }
        [XmlElement(ElementName = "DocumentFunction")]
        public DocumentFunction DocumentFunction { get; set; }
    }
}
