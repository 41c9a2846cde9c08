/*
 * Describes a second invoice XML layout for XmlSerializer: an Invoice root holding a header, the
 * seller party, a list of items and a summary. Unlike the string-only models, quantities, prices
 * and totals here are decimal properties that the serializer converts itself. Dates, tax percent
 * and identifiers stay raw strings.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.Invoice2
{
    [XmlRoot(ElementName = "InvoiceHeader")]
    public class InvoiceHeader
    {
        [XmlElement(ElementName = "InvoiceNumber")]
        public string InvoiceNumber { get; set; }
        /// <summary>
        /// Kept as a string; no date parsing happens in this model.
        /// </summary>
        [XmlElement(ElementName = "Date")]
        public string Date { get; set; }
        [XmlElement(ElementName = "InvoiceDueDate")]
        public string InvoiceDueDate { get; set; }
    }

    [XmlRoot(ElementName = "SellerParty")]
    public class SellerParty
    {
        [XmlElement(ElementName = "Name")]
        public string Name { get; set; }
        [XmlElement(ElementName = "TaxID")]
        public string TaxID { get; set; }
        [XmlElement(ElementName = "Street")]
        public string Street { get; set; }
        [XmlElement(ElementName = "PostalCode")]
        public string PostalCode { get; set; }
        [XmlElement(ElementName = "City")]
        public string City { get; set; }
        [XmlElement(ElementName = "Country")]
        public string Country { get; set; }
    }

    [XmlRoot(ElementName = "InvoiceParty")]
    public class InvoiceParty
    {
        [XmlElement(ElementName = "SellerParty")]
        public SellerParty SellerParty { get; set; }
    }

    [XmlRoot(ElementName = "Item")]
    public class Item
    {
        [XmlElement(ElementName = "EAN")]
        public string EAN { get; set; }
        [XmlElement(ElementName = "Name")]
        public string Name { get; set; }
        [XmlElement(ElementName = "UnitOfMeasure")]
        public string UnitOfMeasure { get; set; }
        /// <summary>
        /// The serializer reads decimals in invariant XML form, so a comma value such as "2,5"
        /// makes deserialization throw, while an absent element leaves the default 0.
        /// </summary>
        [XmlElement(ElementName = "QuantityValue")]
        public decimal QuantityValue { get; set; }
        [XmlElement(ElementName = "UnitPriceValue")]
        public decimal UnitPriceValue { get; set; }
        /// <summary>
        /// Held as text, unlike the numeric item fields, so the XML content is kept exactly as
        /// written, without conversion.
        /// </summary>
        [XmlElement(ElementName = "TaxPercent")]
        public string TaxPercent { get; set; }
        [XmlElement(ElementName = "MonetaryNetValue")]
        public decimal MonetaryNetValue { get; set; }
    }

    [XmlRoot(ElementName = "InvoiceDetail")]
    public class InvoiceDetail
    {
        /// <summary>
        /// Each repeated Item child becomes one entry, in document order.
        /// </summary>
        [XmlElement(ElementName = "Item")]
        public List<Item> Item { get; set; }
    }

    [XmlRoot(ElementName = "InvoiceSummary")]
    public class InvoiceSummary
    {
        /// <summary>
        /// Totals are taken from the summary element as given; nothing here sums the items to check
        /// them.
        /// </summary>
        [XmlElement(ElementName = "NetValue")]
        public decimal NetValue { get; set; }
        [XmlElement(ElementName = "GrossValue")]
        public decimal GrossValue { get; set; }
    }

    [XmlRoot(ElementName = "Invoice")]
    public class Invoice
    {
        [XmlElement(ElementName = "InvoiceHeader")]
        public InvoiceHeader InvoiceHeader { get; set; }
        [XmlElement(ElementName = "InvoiceParty")]
        public InvoiceParty InvoiceParty { get; set; }
        [XmlElement(ElementName = "InvoiceDetail")]
        public InvoiceDetail InvoiceDetail { get; set; }
        [XmlElement(ElementName = "InvoiceSummary")]
        public InvoiceSummary InvoiceSummary { get; set; }
    }

}
