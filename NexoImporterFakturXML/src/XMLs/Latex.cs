/*
 * Maps an invoice XML layout with no namespace onto classes for XmlSerializer. Invoice is the root
 * and pulls in identification with its dates, consignee, recipient with address, delivery place, a
 * list of line items, totals and payment method. Every leaf value is a string, so reading never
 * fails on number or date formats, and all conversion falls to whoever consumes the objects.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.Latex
{
    /// <summary>
    /// XmlRoot on a nested type matters only when that type is serialized as a document root;
    /// inside Invoice, the property's XmlElement name is what binds.
    /// </summary>
    [XmlRoot(ElementName = "dates")]
    public class Dates
    {

        /// <summary>
        /// createDate is kept verbatim, with no date format assumed.
        /// </summary>
        [XmlElement(ElementName = "createDate")]
        public string CreateDate { get; set; }
    }

    [XmlRoot(ElementName = "entityIdentification")]
    public class EntityIdentification
    {

        [XmlElement(ElementName = "invoiceIdentifier")]
        public string InvoiceIdentifier { get; set; }

        /// <summary>
        /// The creation date sits at entityIdentification/dates/createDate, so reaching it needs
        /// null checks at both levels.
        /// </summary>
        [XmlElement(ElementName = "dates")]
        public Dates Dates { get; set; }
    }

    [XmlRoot(ElementName = "consignee")]
    public class Consignee
    {

        [XmlElement(ElementName = "name")]
        public string Name { get; set; }
    }

    /// <summary>
    /// RecipientAddress and DeliveryPlace declare the same four fields but are separate types, so
    /// code written for one cannot take the other without copying.
    /// </summary>
    [XmlRoot(ElementName = "recipientAddress")]
    public class RecipientAddress
    {

        [XmlElement(ElementName = "name")]
        public string Name { get; set; }

        [XmlElement(ElementName = "address")]
        public string Address { get; set; }

        [XmlElement(ElementName = "zipCode")]
        public string ZipCode { get; set; }

        [XmlElement(ElementName = "city")]
        public string City { get; set; }
    }

    [XmlRoot(ElementName = "recipient")]
    public class Recipient
    {

        [XmlElement(ElementName = "recipientIdentifier")]
        public string RecipientIdentifier { get; set; }

        [XmlElement(ElementName = "recipientAddress")]
        public RecipientAddress RecipientAddress { get; set; }
    }

    [XmlRoot(ElementName = "deliveryPlace")]
    public class DeliveryPlace
    {

        [XmlElement(ElementName = "name")]
        public string Name { get; set; }

        [XmlElement(ElementName = "address")]
        public string Address { get; set; }

        [XmlElement(ElementName = "zipCode")]
        public string ZipCode { get; set; }

        [XmlElement(ElementName = "city")]
        public string City { get; set; }
    }

    [XmlRoot(ElementName = "delivery")]
    public class Delivery
    {

        [XmlElement(ElementName = "deliveryPlaceCode")]
        public string DeliveryPlaceCode { get; set; }

        [XmlElement(ElementName = "deliveryPlace")]
        public DeliveryPlace DeliveryPlace { get; set; }
    }

    /// <summary>
    /// Quantity, net price, tax rate, tax value and gross price are all text, so any arithmetic
    /// needs explicit parsing with a chosen culture.
    /// </summary>
    [XmlRoot(ElementName = "invoicePosition")]
    public class InvoicePosition
    {

        [XmlElement(ElementName = "itemIdentifier")]
        public string ItemIdentifier { get; set; }

        [XmlElement(ElementName = "itemName")]
        public string ItemName { get; set; }

        [XmlElement(ElementName = "itemMeasure")]
        public string ItemMeasure { get; set; }

        [XmlElement(ElementName = "itemQuantity")]
        public string ItemQuantity { get; set; }

        [XmlElement(ElementName = "itemPriceExTax")]
        public string ItemPriceExTax { get; set; }

        [XmlElement(ElementName = "itemTax")]
        public string ItemTax { get; set; }

        [XmlElement(ElementName = "itemTaxValue")]
        public string ItemTaxValue { get; set; }

        [XmlElement(ElementName = "itemPrice")]
        public string ItemPrice { get; set; }

        /// <summary>
        /// itemOrderNo and the three order references are read independently; none is required, and
        /// a missing one stays null.
        /// </summary>
        [XmlElement(ElementName = "itemOrderNo")]
        public string ItemOrderNo { get; set; }

        [XmlElement(ElementName = "orderErp")]
        public string OrderErp { get; set; }

        [XmlElement(ElementName = "orderXp")]
        public string OrderXp { get; set; }

        [XmlElement(ElementName = "orderExt")]
        public string OrderExt { get; set; }

        [XmlElement(ElementName = "itemOrderedQuantity")]
        public string ItemOrderedQuantity { get; set; }
    }

    /// <summary>
    /// Pairs an invoiceLine string with one invoicePosition; nothing checks that line values are
    /// unique or sequential.
    /// </summary>
    [XmlRoot(ElementName = "invoiceItem")]
    public class InvoiceItem
    {

        [XmlElement(ElementName = "invoiceLine")]
        public string InvoiceLine { get; set; }

        [XmlElement(ElementName = "invoicePosition")]
        public InvoicePosition InvoicePosition { get; set; }
    }

    [XmlRoot(ElementName = "invoiceItems")]
    public class InvoiceItems
    {

        /// <summary>
        /// invoiceItem elements repeat directly under invoiceItems and are kept in document order.
        /// </summary>
        [XmlElement(ElementName = "invoiceItem")]
        public List<InvoiceItem> InvoiceItem { get; set; }
    }

    [XmlRoot(ElementName = "invoiceSummary")]
    public class InvoiceSummary
    {

        [XmlElement(ElementName = "totalPriceExTax")]
        public string TotalPriceExTax { get; set; }

        [XmlElement(ElementName = "totalPriceExTaxCurrency")]
        public string TotalPriceExTaxCurrency { get; set; }

        [XmlElement(ElementName = "totalPrice")]
        public string TotalPrice { get; set; }

        [XmlElement(ElementName = "totalPriceCurrency")]
        public string TotalPriceCurrency { get; set; }
    }

    /// <summary>
    /// Binds the element spelled paytmentDetails exactly; an element spelled any other way is
    /// ignored, and PaytmentDetails stays null.
    /// </summary>
    [XmlRoot(ElementName = "paytmentDetails")]
    public class PaytmentDetails
    {

        [XmlElement(ElementName = "paymentMethod")]
        public string PaymentMethod { get; set; }
    }

    /// <summary>
    /// The root must be an invoice element in no namespace. If the source declares a default xmlns,
    /// XmlSerializer rejects the root with an InvalidOperationException.
    /// </summary>
    [XmlRoot(ElementName = "invoice")]
    public class Invoice
    {

        [XmlElement(ElementName = "entityIdentification")]
        public EntityIdentification EntityIdentification { get; set; }

        [XmlElement(ElementName = "consignee")]
        public Consignee Consignee { get; set; }

        [XmlElement(ElementName = "recipient")]
        public Recipient Recipient { get; set; }

        [XmlElement(ElementName = "delivery")]
        public Delivery Delivery { get; set; }

        [XmlElement(ElementName = "invoiceItems")]
        public InvoiceItems InvoiceItems { get; set; }

        [XmlElement(ElementName = "invoiceSummary")]
        public InvoiceSummary InvoiceSummary { get; set; }

        [XmlElement(ElementName = "paytmentDetails")]
        public PaytmentDetails PaytmentDetails { get; set; }

        [XmlElement(ElementName = "invoiceRecipient")]
        public string InvoiceRecipient { get; set; }

        [XmlElement(ElementName = "invoiceNote")]
        public string InvoiceNote { get; set; }
    }
}
