/*
 * Maps a product document whose root element is Document onto classes for XmlSerializer: a
 * DocumentType header with issuer data, and a Products list of Product entries. Unlike the other
 * invoice models, it types the issue and payment dates as DateTime and the quantity and gross
 * price as decimal, so the serializer parses and checks those values while reading.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs
{
    [XmlRoot(ElementName = "DataOfTradesman")]
    public class DataOfTradesman
    {
        [XmlElement(ElementName = "TradesmanName")]
        public string TradesmanName { get; set; }
        [XmlElement(ElementName = "TradesmanAdress")]
        public string TradesmanAdress { get; set; }
        [XmlElement(ElementName = "TradesmanNIP")]
        public string TradesmanNIP { get; set; }
        [XmlElement(ElementName = "TradesmanREGON")]
        public string TradesmanREGON { get; set; }
        [XmlElement(ElementName = "TradesmanBDO")]
        public string TradesmanBDO { get; set; }
    }

    [XmlRoot(ElementName = "DocumentType")]
    public class DocumentType
    {
        [XmlElement(ElementName = "DocumentNumber")]
        public string DocumentNumber { get; set; }
        /// <summary>
        /// XmlSerializer reads DateTime only in XML Schema date or date-time form; day-first text
        /// with dots makes deserialization throw, while DateOfReceived below is a string and
        /// accepts anything.
        /// </summary>
        [XmlElement(ElementName = "DateOfIssue")]
        public System.DateTime DateOfIssue { get; set; }
        [XmlElement(ElementName = "DateOfReceived")]
        public string DateOfReceived { get; set; }
        [XmlElement(ElementName = "PaymentMethod")]
        public string PaymentMethod { get; set; }
        [XmlElement(ElementName = "DateTermPayment")]
        public System.DateTime DateTermPayment { get; set; }
        [XmlElement(ElementName = "DataOfTradesman")]
        public DataOfTradesman DataOfTradesman { get; set; }
    }

    [XmlRoot(ElementName = "Product")]
    public class Product
    {
        [XmlElement(ElementName = "ProductName")]
        public string ProductName { get; set; }
        [XmlElement(ElementName = "ProductSymbol")]
        public string ProductSymbol { get; set; }
        [XmlElement(ElementName = "ProductType")]
        public string ProductType { get; set; }
        [XmlElement(ElementName = "ProductUnit")]
        public string ProductUnit { get; set; }
        [XmlElement(ElementName = "ProductCurrency")]
        public string ProductCurrency { get; set; }
        /// <summary>
        /// decimal is parsed culture-invariantly: 12.50 reads as 12.50, but 12,50 fails, so files
        /// must use a dot separator.
        /// </summary>
        [XmlElement(ElementName = "ProductQuantity")]
        public decimal ProductQuantity { get; set; }
        [XmlElement(ElementName = "ProductGrossPrice")]
        public decimal ProductGrossPrice { get; set; }
        [XmlElement(ElementName = "ProductVatRate")]
        public string ProductVatRate { get; set; }
    }

    [XmlRoot(ElementName = "Products")]
    public class Products
    {
        /// <summary>
        /// Repeated Product elements directly under Products fill the list in document order, with
        /// no further wrapper.
        /// </summary>
        [XmlElement(ElementName = "Product")]
        public List<Product> Product { get; set; }
    }

    [XmlRoot(ElementName = "Document")]
    public class Document
    {
        [XmlElement(ElementName = "DocumentType")]
        public DocumentType DocumentType { get; set; }
        [XmlElement(ElementName = "Products")]
        public Products Products { get; set; }
    }
}
