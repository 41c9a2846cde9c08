/*
 * Maps a Document-Invoice XML with a header, a buyer and a seller, repeated lines and a summary
 * onto objects for XmlSerializer. Every value is plain text with no parsed decimal views, so
 * numbers and dates reach the consuming code exactly as written in the file. The classes live in
 * their own namespace, which lets them reuse names such as Seller or LineItem that also exist for
 * other invoice formats here.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.Proman
{
    [XmlRoot(ElementName = "Invoice-Header")]
    public class InvoiceHeader
    {
        [XmlElement(ElementName = "InvoiceNumber")]
        public string InvoiceNumber { get; set; }
        [XmlElement(ElementName = "InvoiceDate")]
        public string InvoiceDate { get; set; }
        [XmlElement(ElementName = "SalesDate")]
        public string SalesDate { get; set; }
        [XmlElement(ElementName = "InvoicePaymentDueDate")]
        public string InvoicePaymentDueDate { get; set; }
    }

    /// <summary>
    /// Buyer and Seller have the same two fields but are separate classes, each bound to its own
    /// element under Invoice-Parties.
    /// </summary>
    [XmlRoot(ElementName = "Buyer")]
    public class Buyer
    {
        [XmlElement(ElementName = "TaxID")]
        public string TaxID { get; set; }
        [XmlElement(ElementName = "Name")]
        public string Name { get; set; }
    }

    [XmlRoot(ElementName = "Seller")]
    public class Seller
    {
        [XmlElement(ElementName = "TaxID")]
        public string TaxID { get; set; }
        [XmlElement(ElementName = "Name")]
        public string Name { get; set; }
    }

    [XmlRoot(ElementName = "Invoice-Parties")]
    public class InvoiceParties
    {
        [XmlElement(ElementName = "Buyer")]
        public Buyer Buyer { get; set; }
        [XmlElement(ElementName = "Seller")]
        public Seller Seller { get; set; }
    }

    /// <summary>
    /// TaxReference is a nested element inside each line rather than a plain value. Its
    /// ReferenceNumber is reached as LineItem.TaxReference.ReferenceNumber, and TaxReference is
    /// null when the element is missing.
    /// </summary>
    [XmlRoot(ElementName = "TaxReference")]
    public class TaxReference
    {
        [XmlElement(ElementName = "ReferenceNumber")]
        public string ReferenceNumber { get; set; }
    }

    [XmlRoot(ElementName = "Line-Item")]
    public class LineItem
    {
        [XmlElement(ElementName = "SupplierItemCode")]
        public string SupplierItemCode { get; set; }
        [XmlElement(ElementName = "ItemDescription")]
        public string ItemDescription { get; set; }
        [XmlElement(ElementName = "InvoiceQuantity")]
        public string InvoiceQuantity { get; set; }
        [XmlElement(ElementName = "UnitOfMeasure")]
        public string UnitOfMeasure { get; set; }
        [XmlElement(ElementName = "InvoiceUnitNetPrice")]
        public string InvoiceUnitNetPrice { get; set; }
        [XmlElement(ElementName = "TaxRate")]
        public string TaxRate { get; set; }
        [XmlElement(ElementName = "TaxReference")]
        public TaxReference TaxReference { get; set; }
        [XmlElement(ElementName = "NetAmount")]
        public string NetAmount { get; set; }
    }

    [XmlRoot(ElementName = "Line")]
    public class Line
    {
        [XmlElement(ElementName = "Line-Item")]
        public LineItem LineItem { get; set; }
    }

    /// <summary>
    /// The repeated Line elements are read in file order straight into the list, and each one wraps
    /// one Line-Item.
    /// </summary>
    [XmlRoot(ElementName = "Invoice-Lines")]
    public class InvoiceLines
    {
        [XmlElement(ElementName = "Line")]
        public List<Line> Line { get; set; }
    }

    /// <summary>
    /// Both totals arrive as text, and nothing here checks them against the sum of the lines'
    /// NetAmount values.
    /// </summary>
    [XmlRoot(ElementName = "Invoice-Summary")]
    public class InvoiceSummary
    {
        [XmlElement(ElementName = "TotalNetAmount")]
        public string TotalNetAmount { get; set; }
        [XmlElement(ElementName = "TotalGrossAmount")]
        public string TotalGrossAmount { get; set; }
    }

    /// <summary>
    /// Only this root type's XmlRoot name is checked against the document element. Platon uses the
    /// same root name, so the element name alone does not tell the two formats apart.
    /// </summary>
    [XmlRoot(ElementName = "Document-Invoice")]
    public class DocumentInvoice
    {
        [XmlElement(ElementName = "Invoice-Header")]
        public InvoiceHeader InvoiceHeader { get; set; }
        [XmlElement(ElementName = "Invoice-Parties")]
        public InvoiceParties InvoiceParties { get; set; }
        [XmlElement(ElementName = "Invoice-Lines")]
        public InvoiceLines InvoiceLines { get; set; }
        [XmlElement(ElementName = "Invoice-Summary")]
        public InvoiceSummary InvoiceSummary { get; set; }
    }

}
