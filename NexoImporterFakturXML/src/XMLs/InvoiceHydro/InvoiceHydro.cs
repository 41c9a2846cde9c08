/*
 * Maps an XML invoice whose root element is Invoice onto plain objects for XmlSerializer. Invoice
 * holds a header, a payment table, a seller and an item list, and each class mirrors one element
 * level. Every value, including dates, quantities and amounts, is kept as the raw element text. As
 * a result, reading the file does not depend on how it formats numbers or dates, and any
 * conversion happens in the code that consumes these objects.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.InvoiceHydro
{
    [XmlRoot(ElementName = "Header")]
    public class Header
    {
        [XmlElement(ElementName = "Document")]
        public string Document { get; set; }
        [XmlElement(ElementName = "IssueDate")]
        public string IssueDate { get; set; }
        [XmlElement(ElementName = "GrossValue")]
        public string GrossValue { get; set; }
    }

    [XmlRoot(ElementName = "Payment")]
    public class Payment
    {
        [XmlElement(ElementName = "DueDate")]
        public string DueDate { get; set; }
    }

    /// <summary>
    /// This is only a wrapper level holding a single Payment, so the due date is reached as
    /// PaymentTable.Payment.DueDate.
    /// </summary>
    [XmlRoot(ElementName = "PaymentTable")]
    public class PaymentTable
    {
        [XmlElement(ElementName = "Payment")]
        public Payment Payment { get; set; }
    }

    [XmlRoot(ElementName = "Seller")]
    public class Seller
    {
        [XmlElement(ElementName = "Name")]
        public string Name { get; set; }
        [XmlElement(ElementName = "VatNumber")]
        public string VatNumber { get; set; }
        [XmlElement(ElementName = "PostCode")]
        public string PostCode { get; set; }
        [XmlElement(ElementName = "City")]
        public string City { get; set; }
        [XmlElement(ElementName = "Street")]
        public string Street { get; set; }
    }

    [XmlRoot(ElementName = "Item")]
    public class Item
    {
        [XmlElement(ElementName = "ItemCode")]
        public string ItemCode { get; set; }
        [XmlElement(ElementName = "ItemName")]
        public string ItemName { get; set; }
        [XmlElement(ElementName = "Unit")]
        public string Unit { get; set; }
        [XmlElement(ElementName = "Quantity")]
        public string Quantity { get; set; }
        [XmlElement(ElementName = "NetPrice")]
        public string NetPrice { get; set; }
        [XmlElement(ElementName = "VatRate")]
        public string VatRate { get; set; }
        [XmlElement(ElementName = "NetValue")]
        public string NetValue { get; set; }
    }

    /// <summary>
    /// The Item elements sit directly under Items with no further wrapper, and each one is added to
    /// the list in file order.
    /// </summary>
    [XmlRoot(ElementName = "Items")]
    public class Items
    {
        [XmlElement(ElementName = "Item")]
        public List<Item> Item { get; set; }
    }

    /// <summary>
    /// XmlSerializer checks only the root type's XmlRoot name against the document element. On the
    /// nested classes, the property's XmlElement name decides which element is read.
    /// </summary>
    [XmlRoot(ElementName = "Invoice")]
    public class Invoice
    {
        [XmlElement(ElementName = "Header")]
        public Header Header { get; set; }
        [XmlElement(ElementName = "PaymentTable")]
        public PaymentTable PaymentTable { get; set; }
        [XmlElement(ElementName = "Seller")]
        public Seller Seller { get; set; }
        [XmlElement(ElementName = "Items")]
        public Items Items { get; set; }
    }

}
