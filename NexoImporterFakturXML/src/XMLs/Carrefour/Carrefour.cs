/*
 * Models a Carrefour Document-Order for XmlSerializer: a header, parties, repeated Line elements
 * each wrapping one Line-Item, and a summary. Raw element text is kept in string properties.
 * XmlIgnore properties alongside them convert that text on each read, so the serializer never sees
 * the parsed values. The converters fail in different ways: the order date throws, the delivery
 * date and unit price return null, and the quantity and total net amount fall back to zero.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.Carrefour
{
    [XmlRoot(ElementName = "Order-Header")]
    public class OrderHeader
    {
        [XmlElement(ElementName = "OrderNumber")]
        public string OrderNumber { get; set; }
        [XmlElement(ElementName = "OrderDate")]
        public string OrderDate { get; set; }
        [XmlIgnore]
        public DateTime OrderDateField
        {
            // Parses with DateTime.TryParse under the current culture, so the accepted formats
            // depend on the machine. An empty or missing OrderDate fails and throws, with the raw
            // value quoted in the message.
            get
            {
                if (DateTime.TryParse(OrderDate, out DateTime d))
                {
                    return d;
                }
                else { throw new Exception($"Nie można było odczytać daty \"{OrderDate}\""); }
            }
        }
        [XmlElement(ElementName = "ExpectedDeliveryDate")]
        public string ExpectedDeliveryDate { get; set; }
        [XmlIgnore]
        public DateTime? ExpectedDeliveryDateField
        {
            // Unlike OrderDateField, an unreadable or absent date yields null instead of an
            // exception.
            get => DateTime.TryParse(ExpectedDeliveryDate, out var res) ? res : null;
        }
    }

    [XmlRoot(ElementName = "Buyer")]
    public class Buyer
    {
        [XmlElement(ElementName = "Name")]
        public string Name { get; set; }
    }

    [XmlRoot(ElementName = "DeliveryPoint")]
    public class DeliveryPoint
    {
        [XmlElement(ElementName = "Name")]
        public string Name { get; set; }
    }

    [XmlRoot(ElementName = "Order-Parties")]
    public class OrderParties
    {
        [XmlElement(ElementName = "Buyer")]
        public Buyer Buyer { get; set; }
        [XmlElement(ElementName = "DeliveryPoint")]
        public DeliveryPoint DeliveryPoint { get; set; }
    }

    [XmlRoot(ElementName = "Line-Item")]
    public class LineItem
    {
        [XmlElement(ElementName = "EAN")]
        public string EAN { get; set; }
        [XmlElement(ElementName = "BuyerItemCode")]
        public string BuyerItemCode { get; set; }
        [XmlElement(ElementName = "SupplierItemCode")]
        public string SupplierItemCode { get; set; }
        [XmlElement(ElementName = "ItemDescription")]
        public string ItemDescription { get; set; }
        [XmlElement(ElementName = "OrderedQuantity")]
        public string OrderedQuantity { get; set; }
        [XmlIgnore]
        public decimal OrderedQuantityField
        {
            // Commas become dots before an invariant-culture parse, so "2,5" and "2.5" both give
            // 2.5. A null or unparseable quantity gives 0, which looks the same as a real zero.
            get => decimal.TryParse(OrderedQuantity?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal d) ? d : 0;
        }
        [XmlElement(ElementName = "UnitOfMeasure")]
        public string UnitOfMeasure { get; set; }
        [XmlElement(ElementName = "OrderedUnitNetPrice")]
        public string OrderedUnitNetPrice { get; set; }
        [XmlIgnore]
        public decimal? OrderedUnitNetPriceField
        {
            // Uses the same comma handling as OrderedQuantityField, but a failure returns null, so
            // a missing price can be told apart from a zero price.
            get => decimal.TryParse(OrderedUnitNetPrice?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out var res) ? res : null;
        }
    }

    [XmlRoot(ElementName = "Line")]
    public class Line
    {
        /// <summary>
        /// Each Line holds a single Line-Item property, so readers go through Line to reach the
        /// item fields.
        /// </summary>
        [XmlElement(ElementName = "Line-Item")]
        public LineItem LineItem { get; set; }
    }

    [XmlRoot(ElementName = "Order-Lines")]
    public class OrderLines
    {
        [XmlElement(ElementName = "Line")]
        public List<Line> Line { get; set; }
    }

    [XmlRoot(ElementName = "Order-Summary")]
    public class OrderSummary
    {
        [XmlElement(ElementName = "TotalNetAmount")]
        public string TotalNetAmount { get; set; }
        [XmlIgnore]
        public decimal TotalNetAmountField
        {
            // A missing or unreadable total becomes 0. For example, "1234,56" is rewritten to
            // "1234.56" and parsed as 1234.56.
            get => decimal.TryParse(TotalNetAmount?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal d) ? d : 0;
        }
    }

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
