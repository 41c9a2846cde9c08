/*
 * Models the Also invoice XML for XmlSerializer: an Invoice root carries a Header, repeated
 * LineItem elements and repeated CalculationSum blocks. Many values arrive as small elements with
 * a Type attribute and text content, such as DocumentNumber, DateStamp, MonetaryAmount,
 * ProductNumber and Quantity. The same element name can therefore appear several times with
 * different meanings, and code reading these objects must pick entries out of the lists by their
 * Type string. All values, amounts included, stay unparsed strings.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.Also
{
    [XmlRoot(ElementName = "DocumentNumber")]
    public class DocumentNumber
    {
        /// <summary>
        /// Type comes from the element's Type attribute and Text from its character content;
        /// neither is validated or parsed.
        /// </summary>
        [XmlAttribute(AttributeName = "Type")]
        public string Type { get; set; }
        [XmlText]
        public string Text { get; set; }
    }

    [XmlRoot(ElementName = "DateStamp")]
    public class DateStamp
    {
        [XmlAttribute(AttributeName = "Type")]
        public string Type { get; set; }
        [XmlText]
        public string Text { get; set; }
    }

    [XmlRoot(ElementName = "DocumentReference")]
    public class DocumentReference
    {
        /// <summary>
        /// A DocumentReference pairs a single DocumentNumber with a single DateStamp, unlike Header
        /// where both can repeat.
        /// </summary>
        [XmlElement(ElementName = "DocumentNumber")]
        public DocumentNumber DocumentNumber { get; set; }
        [XmlElement(ElementName = "DateStamp")]
        public DateStamp DateStamp { get; set; }
    }

    [XmlRoot(ElementName = "PartnerDescription")]
    public class PartnerDescription
    {
        [XmlAttribute(AttributeName = "Type")]
        public string Type { get; set; }
        [XmlElement(ElementName = "PartnerName1")]
        public string PartnerName1 { get; set; }
        [XmlElement(ElementName = "VATRegNumber")]
        public string VATRegNumber { get; set; }
        [XmlElement(ElementName = "PartnerPostalCode")]
        public string PartnerPostalCode { get; set; }
        [XmlElement(ElementName = "PartnerCity")]
        public string PartnerCity { get; set; }
        [XmlElement(ElementName = "PartnerAddress")]
        public string PartnerAddress { get; set; }
    }

    [XmlRoot(ElementName = "Header")]
    public class Header
    {
        /// <summary>
        /// Header keeps DocumentReference, DateStamp and PartnerDescription as lists because each
        /// may occur more than once. Entries are told apart by their Type attributes, not by
        /// position.
        /// </summary>
        [XmlElement(ElementName = "DocumentReference")]
        public List<DocumentReference> DocumentReference { get; set; }
        [XmlElement(ElementName = "DateStamp")]
        public List<DateStamp> DateStamp { get; set; }
        [XmlElement(ElementName = "PartnerDescription")]
        public List<PartnerDescription> PartnerDescription { get; set; }
    }

    [XmlRoot(ElementName = "MonetaryAmount")]
    public class MonetaryAmount
    {
        [XmlAttribute(AttributeName = "Type")]
        public string Type { get; set; }
        [XmlText]
        public string Text { get; set; }
    }

    [XmlRoot(ElementName = "CalculationSum")]
    public class CalculationSum
    {
        /// <summary>
        /// VAT is an attribute on CalculationSum, so each summary block groups its MonetaryAmount
        /// entries under one VAT attribute value.
        /// </summary>
        [XmlAttribute(AttributeName = "VAT")]
        public string VAT { get; set; }
        [XmlElement(ElementName = "MonetaryAmount")]
        public List<MonetaryAmount> MonetaryAmount { get; set; }
    }

    [XmlRoot(ElementName = "ProductNumber")]
    public class ProductNumber
    {
        [XmlAttribute(AttributeName = "Type")]
        public string Type { get; set; }
        [XmlText]
        public string Text { get; set; }
    }

    [XmlRoot(ElementName = "ProductDescription")]
    public class ProductDescription
    {
        [XmlAttribute(AttributeName = "Type")]
        public string Type { get; set; }
        [XmlText]
        public string Text { get; set; }
    }

    [XmlRoot(ElementName = "Quantity")]
    public class Quantity
    {
        [XmlAttribute(AttributeName = "Type")]
        public string Type { get; set; }
        [XmlText]
        public string Text { get; set; }
    }

    [XmlRoot(ElementName = "LineItem")]
    public class LineItem
    {
        [XmlElement(ElementName = "ProductNumber")]
        public List<ProductNumber> ProductNumber { get; set; }
        [XmlElement(ElementName = "ProductDescription")]
        public List<ProductDescription> ProductDescription { get; set; }
        [XmlElement(ElementName = "Unit")]
        public string Unit { get; set; }
        [XmlElement(ElementName = "CountryOfOrigin")]
        public string CountryOfOrigin { get; set; }
        [XmlElement(ElementName = "VAT")]
        public string VAT { get; set; }
        /// <summary>
        /// A line can hold several MonetaryAmount, Quantity, ProductNumber and ProductDescription
        /// entries, each list distinguished by Type. Unit, CountryOfOrigin and VAT are single plain
        /// strings.
        /// </summary>
        [XmlElement(ElementName = "MonetaryAmount")]
        public List<MonetaryAmount> MonetaryAmount { get; set; }
        [XmlElement(ElementName = "Quantity")]
        public List<Quantity> Quantity { get; set; }
    }

    [XmlRoot(ElementName = "Invoice")]
    public class Invoice
    {
        [XmlElement(ElementName = "Header")]
        public Header Header { get; set; }
        [XmlElement(ElementName = "LineItem")]
        public List<LineItem> LineItem { get; set; }
        [XmlElement(ElementName = "CalculationSum")]
        public List<CalculationSum> CalculationSum { get; set; }
    }

}
