/*
 * Describes the Alice invoice export for XmlSerializer, read from a DATA root down through
 * Invoices and a repeated Invoice. Each Invoice has a Customer with a nested Address, and
 * InvoiceItems with repeated InvoiceItem lines, so one file can carry several invoices. Every
 * value, including dates, prices, tax and totals, is held as the raw text string, and conversion
 * is left to the caller.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.Alice
{
    [XmlRoot(ElementName = "Address")]
    public class Address
    {
        [XmlElement(ElementName = "City")]
        public string City { get; set; }
        [XmlElement(ElementName = "Street")]
        public string Street { get; set; }
        [XmlElement(ElementName = "Number")]
        public string Number { get; set; }
    }

    [XmlRoot(ElementName = "Customer")]
    public class Customer
    {
        [XmlElement(ElementName = "Name")]
        public string Name { get; set; }
        [XmlElement(ElementName = "TaxNumber")]
        public string TaxNumber { get; set; }
        [XmlElement(ElementName = "BankAccount")]
        public string BankAccount { get; set; }
        [XmlElement(ElementName = "Address")]
        public Address Address { get; set; }
    }

    [XmlRoot(ElementName = "InvoiceItem")]
    public class InvoiceItem
    {
        [XmlElement(ElementName = "Name")]
        public string Name { get; set; }
        [XmlElement(ElementName = "Quantity")]
        public string Quantity { get; set; }
        [XmlElement(ElementName = "UnitType")]
        public string UnitType { get; set; }
        [XmlElement(ElementName = "NetPrice")]
        public string NetPrice { get; set; }
        [XmlElement(ElementName = "Tax")]
        public string Tax { get; set; }
        [XmlElement(ElementName = "NetValue")]
        public string NetValue { get; set; }
        /// <summary>
        /// The element name GrosValue must match the XML spelling exactly, since XmlSerializer
        /// compares names case-sensitively; changing it would leave this property null on read.
        /// </summary>
        [XmlElement(ElementName = "GrosValue")]
        public string GrosValue { get; set; }
    }

    [XmlRoot(ElementName = "InvoiceItems")]
    public class InvoiceItems
    {
        /// <summary>
        /// Repeated InvoiceItem elements appear directly under InvoiceItems, and the list is filled
        /// in document order.
        /// </summary>
        [XmlElement(ElementName = "InvoiceItem")]
        public List<InvoiceItem> InvoiceItem { get; set; }
    }

    [XmlRoot(ElementName = "Invoice")]
    public class Invoice
    {
        [XmlElement(ElementName = "InvoiceName")]
        public string InvoiceName { get; set; }
        [XmlElement(ElementName = "CreateDate")]
        public string CreateDate { get; set; }
        [XmlElement(ElementName = "SaleDate")]
        public string SaleDate { get; set; }
        [XmlElement(ElementName = "PayDayTerm")]
        public string PayDayTerm { get; set; }
        [XmlElement(ElementName = "TotalNetValue")]
        public string TotalNetValue { get; set; }
        [XmlElement(ElementName = "TotalGrosValue")]
        public string TotalGrosValue { get; set; }
        [XmlElement(ElementName = "Customer")]
        public Customer Customer { get; set; }
        [XmlElement(ElementName = "InvoiceItems")]
        public InvoiceItems InvoiceItems { get; set; }
    }

    [XmlRoot(ElementName = "Invoices")]
    public class Invoices
    {
        /// <summary>
        /// Each Invoice child of Invoices becomes one list entry, so a reader walks this list to
        /// import every invoice in the file.
        /// </summary>
        [XmlElement(ElementName = "Invoice")]
        public List<Invoice> Invoice { get; set; }
    }

    /// <summary>
    /// Only this XmlRoot name matters when the whole file is deserialized. On the nested types the
    /// serializer uses the XmlElement name on the owning property instead.
    /// </summary>
    [XmlRoot(ElementName = "DATA")]
    public class DATA
    {
        [XmlElement(ElementName = "Invoices")]
        public Invoices Invoices { get; set; }
    }
}
