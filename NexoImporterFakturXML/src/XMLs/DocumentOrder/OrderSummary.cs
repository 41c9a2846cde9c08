/*
 * Maps OrderSummary. NumberOfItems stays as text, and each total is offered twice: as the raw
 * string the serializer uses and as a decimal worked out from it on each read.
 */
using System;
using System.Globalization;
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.DocumentOrder
{
    [XmlRoot(ElementName = "OrderSummary")]
    public class OrderSummary
    {
        [XmlElement(ElementName = "NumberOfItems")]
        public string? NumberOfItems { get; set; }

        [XmlElement(ElementName = "TotalNetAmount")]
        public string? TotalNetAmount { get; set; }
        [XmlIgnore]
        public decimal TotalNetAmountField
        {
            // Parses the same way as the item amounts: commas become dots and the invariant
            // culture parses, so "1500,00" reads as 1500.00, while missing or bad text gives 0.
            get => decimal.TryParse(TotalNetAmount?.Replace(',', '.'), NumberStyles.Number, CultureInfo.InvariantCulture, out var result) ?
                result
                : 0;
            set => TotalNetAmount = value.ToString();
        }

        [XmlElement(ElementName = "TotalDiscountedNetAmount")]
        public string TotalDiscountedNetAmount { get; set; }
        [XmlIgnore]
        public decimal TotalDiscountedNetAmountField
        {
            get => decimal.TryParse(TotalDiscountedNetAmount?.Replace(',', '.'), NumberStyles.Number, CultureInfo.InvariantCulture, out var result) ?
                result
                : 0;
            set => TotalDiscountedNetAmount = value.ToString();
        }
    }
}
