/*
 * Maps an invoice XML document whose root element is Document-Invoice onto plain classes for
 * System.Xml.Serialization.XmlSerializer, so one serializer built for ComarchXL reads a whole file
 * into a single object graph. The root holds header, parties, lines and summary sections, and each
 * section class nests further classes by element name, down to Line-Item and Tax-Summary-Line.
 * Nearly every value is kept as text, so numbers, dates and currency codes arrive exactly as
 * written; only InvoicePaymentTerms and LineNumber are parsed as integers by the serializer.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs
{
    /// <summary>
    /// Element names are matched case-sensitively and must equal the XML exactly; XmlRoot here only
    /// names the element when Order itself is serialized as the root, while inside InvoiceHeader
    /// the XmlElement on the property decides the name.
    /// </summary>
    [XmlRoot(ElementName = "Order")]
    public class Order
    {
        [XmlElement(ElementName = "BuyerOrderNumber")]
        public string BuyerOrderNumber { get; set; }
        [XmlElement(ElementName = "BuyerOrderDate")]
        public string BuyerOrderDate { get; set; }
    }

    [XmlRoot(ElementName = "Delivery")]
    public class Delivery
    {
        [XmlElement(ElementName = "DeliveryLocationNumber")]
        public string DeliveryLocationNumber { get; set; }
        [XmlElement(ElementName = "DeliveryDate")]
        public string DeliveryDate { get; set; }
        [XmlElement(ElementName = "DespatchNumber")]
        public string DespatchNumber { get; set; }
        [XmlElement(ElementName = "DespatchDate")]
        public string DespatchDate { get; set; }
    }

    /// <summary>
    /// Hyphenated names such as Invoice-Header cannot be C# identifiers, so the ElementName
    /// arguments carry the real element names and the class names are free to differ.
    /// </summary>
    [XmlRoot(ElementName = "Invoice-Header")]
    public class InvoiceHeader
    {
        [XmlElement(ElementName = "InvoiceNumber")]
        public string InvoiceNumber { get; set; }
        [XmlElement(ElementName = "InvoiceDate")]
        public string InvoiceDate { get; set; }
        [XmlElement(ElementName = "SalesDate")]
        public string SalesDate { get; set; }
        [XmlElement(ElementName = "InvoiceCurrency")]
        public string InvoiceCurrency { get; set; }
        [XmlElement(ElementName = "InvoicePaymentDueDate")]
        public string InvoicePaymentDueDate { get; set; }
        /// <summary>
        /// Parsed as an xs:int: text such as 30 becomes 30, while an empty or non-numeric element
        /// makes deserialization throw; if the element is absent the property stays 0,
        /// indistinguishable from an explicit 0.
        /// </summary>
        [XmlElement(ElementName = "InvoicePaymentTerms")]
        public int InvoicePaymentTerms { get; set; }
        [XmlElement(ElementName = "InvoicePostDate")]
        public string InvoicePostDate { get; set; }
        [XmlElement(ElementName = "DocumentFunctionCode")]
        public string DocumentFunctionCode { get; set; }
        [XmlElement(ElementName = "Remarks")]
        public string Remarks { get; set; }
        /// <summary>
        /// Order and Delivery are nested elements; when either is absent its property stays null,
        /// so readers must check before going deeper.
        /// </summary>
        [XmlElement(ElementName = "Order")]
        public Order Order { get; set; }
        [XmlElement(ElementName = "Delivery")]
        public Delivery Delivery { get; set; }
    }

    /// <summary>
    /// Buyer and Seller have the same seven fields but are separate types, so changing one element
    /// layout does not affect the other.
    /// </summary>
    [XmlRoot(ElementName = "Buyer")]
    public class Buyer
    {
        [XmlElement(ElementName = "ILN")]
        public string ILN { get; set; }
        [XmlElement(ElementName = "TaxID")]
        public string TaxID { get; set; }
        [XmlElement(ElementName = "Name")]
        public string Name { get; set; }
        [XmlElement(ElementName = "StreetAndNumber")]
        public string StreetAndNumber { get; set; }
        [XmlElement(ElementName = "CityName")]
        public string CityName { get; set; }
        [XmlElement(ElementName = "PostalCode")]
        public string PostalCode { get; set; }
        [XmlElement(ElementName = "Country")]
        public string Country { get; set; }
    }

    [XmlRoot(ElementName = "Seller")]
    public class Seller
    {
        [XmlElement(ElementName = "ILN")]
        public string ILN { get; set; }
        [XmlElement(ElementName = "TaxID")]
        public string TaxID { get; set; }
        [XmlElement(ElementName = "Name")]
        public string Name { get; set; }
        [XmlElement(ElementName = "StreetAndNumber")]
        public string StreetAndNumber { get; set; }
        [XmlElement(ElementName = "CityName")]
        public string CityName { get; set; }
        [XmlElement(ElementName = "PostalCode")]
        public string PostalCode { get; set; }
        [XmlElement(ElementName = "Country")]
        public string Country { get; set; }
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
    /// Only LineNumber is typed; quantity, prices, tax rate and amounts stay strings, so 12,50 and
    /// 12.50 both pass through unchanged whatever decimal separator the file uses.
    /// </summary>
    [XmlRoot(ElementName = "Line-Item")]
    public class LineItem
    {
        [XmlElement(ElementName = "LineNumber")]
        public int LineNumber { get; set; }
        [XmlElement(ElementName = "Index")]
        public string Index { get; set; }
        [XmlElement(ElementName = "OrderLineNumber")]
        public string OrderLineNumber { get; set; }
        [XmlElement(ElementName = "EAN")]
        public string EAN { get; set; }
        [XmlElement(ElementName = "SupplierItemCode")]
        public string SupplierItemCode { get; set; }
        [XmlElement(ElementName = "ItemDescription")]
        public string ItemDescription { get; set; }
        [XmlElement(ElementName = "ItemType")]
        public string ItemType { get; set; }
        [XmlElement(ElementName = "InvoiceQuantity")]
        public string InvoiceQuantity { get; set; }
        [XmlElement(ElementName = "UnitOfMeasure")]
        public string UnitOfMeasure { get; set; }
        [XmlElement(ElementName = "InvoiceUnitNetPrice")]
        public string InvoiceUnitNetPrice { get; set; }
        [XmlElement(ElementName = "TaxRate")]
        public string TaxRate { get; set; }
        [XmlElement(ElementName = "TaxCategoryCode")]
        public string TaxCategoryCode { get; set; }
        [XmlElement(ElementName = "TaxAmount")]
        public string TaxAmount { get; set; }
        [XmlElement(ElementName = "NetAmount")]
        public string NetAmount { get; set; }
    }

    [XmlRoot(ElementName = "Line")]
    public class Line
    {
        /// <summary>
        /// Line-Item and Line-Allowance are separate children of each Line, so a line without an
        /// allowance leaves LineAllowance null.
        /// </summary>
        [XmlElement(ElementName = "Line-Item")]
        public LineItem LineItem { get; set; }
        [XmlElement(ElementName = "Line-Allowance")]
        public LineAllowance LineAllowance { get; set; }
        /// <summary>
        /// lineOrder and lineDelivery start lowercase in the XML, unlike their siblings, and are
        /// typed as object, so their contents are not mapped onto any class here.
        /// </summary>
        [XmlElement(ElementName = "lineOrder")]
        public object lineOrder { get; set; }
        [XmlElement(ElementName = "lineDelivery")]
        public object lineDelivery { get; set; }
    }

    [XmlRoot(ElementName = "Line-Allowance")]
    public class LineAllowance
    {
        [XmlElement(ElementName = "Percentage")]
        public string Percentage { get; set; }
        [XmlElement(ElementName = "AllowanceAmount")]
        public string AllowanceAmount { get; set; }
        [XmlElement(ElementName = "OriginalAmount")]
        public string OriginalAmount { get; set; }
    }

    [XmlRoot(ElementName = "Invoice-Lines")]
    public class InvoiceLines
    {
        /// <summary>
        /// XmlElement on a list means no wrapper element: each Line directly under Invoice-Lines is
        /// appended in document order, so two Line elements give a list of two.
        /// </summary>
        [XmlElement(ElementName = "Line")]
        public List<Line> Line { get; set; }
    }

    [XmlRoot(ElementName = "Tax-Summary-Line")]
    public class TaxSummaryLine
    {
        [XmlElement(ElementName = "TaxRate")]
        public string TaxRate { get; set; }
        [XmlElement(ElementName = "TaxCategoryCode")]
        public string TaxCategoryCode { get; set; }
        [XmlElement(ElementName = "TaxAmount")]
        public string TaxAmount { get; set; }
        [XmlElement(ElementName = "TaxableAmount")]
        public string TaxableAmount { get; set; }
    }

    [XmlRoot(ElementName = "Tax-Summary")]
    public class TaxSummary
    {
        /// <summary>
        /// A single property, not a list, so this model holds one Tax-Summary-Line per Tax-Summary.
        /// </summary>
        [XmlElement(ElementName = "Tax-Summary-Line")]
        public TaxSummaryLine TaxSummaryLine { get; set; }
    }

    [XmlRoot(ElementName = "Invoice-Summary")]
    public class InvoiceSummary
    {
        /// <summary>
        /// Totals are strings like the line amounts, so nothing here checks that net plus tax
        /// equals gross or that TotalLines matches the number of Line elements.
        /// </summary>
        [XmlElement(ElementName = "TotalLines")]
        public string TotalLines { get; set; }
        [XmlElement(ElementName = "TotalNetAmount")]
        public string TotalNetAmount { get; set; }
        [XmlElement(ElementName = "TotalTaxAmount")]
        public string TotalTaxAmount { get; set; }
        [XmlElement(ElementName = "TotalGrossAmount")]
        public string TotalGrossAmount { get; set; }
        [XmlElement(ElementName = "GrossAmountInWords")]
        public string GrossAmountInWords { get; set; }
        [XmlElement(ElementName = "Tax-Summary")]
        public TaxSummary TaxSummary { get; set; }
    }

    /// <summary>
    /// Root type for this format: the serializer expects Document-Invoice as the document element,
    /// and a file with any other root name is rejected when deserializing.
    /// </summary>
    [XmlRoot(ElementName = "Document-Invoice")]
    public class ComarchXL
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
