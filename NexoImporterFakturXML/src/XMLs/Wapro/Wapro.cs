/*
 * Maps one invoice XML document to objects that XmlSerializer can read or write: Wapro is the
 * root, the "DocumentInvoice" element, and holds a header, the two parties, the item lines and the
 * totals. Every property has an explicit element name, so renaming a C# property does not change
 * the XML, but changing an ElementName string does. The XmlRoot names on the nested classes apply
 * only when a class itself is the root; as children they are named by the parent's XmlElement
 * attribute. Numeric and date elements must be in XML schema format, or deserialization fails.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.Wapro
{
	/// <summary>
	/// Describes the program that produced the document; all four values are kept as plain text.
	/// </summary>
	[XmlRoot(ElementName = "Aplication")]
	public class Aplication
	{
		[XmlElement(ElementName = "Name")]
		public string Name { get; set; }
		[XmlElement(ElementName = "Version")]
		public string Version { get; set; }
		[XmlElement(ElementName = "FormatVersion")]
		public string FormatVersion { get; set; }
		[XmlElement(ElementName = "OperatorName")]
		public string OperatorName { get; set; }
	}

	/// <summary>
	/// Document-level data; a missing value-type element keeps its default, such as
	/// DateTime.MinValue or 0, rather than null.
	/// </summary>
	[XmlRoot(ElementName = "InvoiceHeader")]
	public class InvoiceHeader
	{
		[XmlElement(ElementName = "Aplication")]
		public Aplication Aplication { get; set; }
		[XmlElement(ElementName = "DocumentID")]
		public string DocumentID { get; set; }
		[XmlElement(ElementName = "PriceType")]
		public string PriceType { get; set; }
		[XmlElement(ElementName = "Number")]
		public string Number { get; set; }
		/// <summary>
		/// Parsed as xs:dateTime, so "2020-01-31" or "2020-01-31T00:00:00" load, but a
		/// culture-specific form such as "31.01.2020" makes deserialization fail.
		/// </summary>
		[XmlElement(ElementName = "InvoiceDate")]
		public DateTime InvoiceDate { get; set; }
		[XmlElement(ElementName = "SalesDate")]
		public DateTime SalesDate { get; set; }
		[XmlElement(ElementName = "Currency")]
		public string Currency { get; set; }
		[XmlElement(ElementName = "PaymentDueDate")]
		public DateTime PaymentDueDate { get; set; }
		/// <summary>
		/// Integer element; a fractional value such as "14.5" cannot be read into this int.
		/// </summary>
		[XmlElement(ElementName = "PaymentTerms")]
		public int PaymentTerms { get; set; }
		[XmlElement(ElementName = "DocumentType")]
		public string DocumentType { get; set; }
		[XmlElement(ElementName = "DocumentFunctionCode")]
		public string DocumentFunctionCode { get; set; }
		[XmlElement(ElementName = "PaymentName")]
		public string PaymentName { get; set; }
	}

	[XmlRoot(ElementName = "Company")]
	public class Company
	{
		[XmlElement(ElementName = "TaxID")]
		public string TaxID { get; set; }
		[XmlElement(ElementName = "Name")]
		public string Name { get; set; }
		[XmlElement(ElementName = "Address1")]
		public string Address1 { get; set; }
		[XmlElement(ElementName = "CityName")]
		public string CityName { get; set; }
		[XmlElement(ElementName = "PostalCode")]
		public string PostalCode { get; set; }
		[XmlElement(ElementName = "Country")]
		public string Country { get; set; }
	}

	/// <summary>
	/// The seller's data sits one level deeper, inside Company, while Buyer keeps the same fields
	/// directly and has no Country.
	/// </summary>
	[XmlRoot(ElementName = "Seller")]
	public class Seller
	{
		[XmlElement(ElementName = "Company")]
		public Company Company { get; set; }
	}

	[XmlRoot(ElementName = "Buyer")]
	public class Buyer
	{
		[XmlElement(ElementName = "TaxID")]
		public string TaxID { get; set; }
		[XmlElement(ElementName = "Name")]
		public string Name { get; set; }
		[XmlElement(ElementName = "Address1")]
		public string Address1 { get; set; }
		[XmlElement(ElementName = "CityName")]
		public string CityName { get; set; }
		[XmlElement(ElementName = "PostalCode")]
		public string PostalCode { get; set; }
	}

	[XmlRoot(ElementName = "InvoiceParties")]
	public class InvoiceParties
	{
		[XmlElement(ElementName = "Seller")]
		public Seller Seller { get; set; }
		[XmlElement(ElementName = "Buyer")]
		public Buyer Buyer { get; set; }
	}

	/// <summary>
	/// One invoice item; amounts are decimals parsed with the invariant culture, so the document
	/// must use a dot as the decimal separator.
	/// </summary>
	[XmlRoot(ElementName = "Detail")]
	public class Detail
	{
		[XmlElement(ElementName = "LineNumber")]
		public string LineNumber { get; set; }
		[XmlElement(ElementName = "EAN")]
		public string EAN { get; set; }
		[XmlElement(ElementName = "SupplierItemCode")]
		public string SupplierItemCode { get; set; }
		[XmlElement(ElementName = "Description")]
		public string Description { get; set; }
		[XmlElement(ElementName = "Type")]
		public string Type { get; set; }
		[XmlElement(ElementName = "Quantity")]
		public decimal Quantity { get; set; }
		[XmlElement(ElementName = "UnitOfMeasure")]
		public string UnitOfMeasure { get; set; }
		[XmlElement(ElementName = "UnitPrice")]
		public decimal UnitPrice { get; set; }
		/// <summary>
		/// Kept as text, unlike the other amounts, so any content loads and no numeric check is
		/// made here.
		/// </summary>
		[XmlElement(ElementName = "PercentDiscount")]
		public string PercentDiscount { get; set; }
		[XmlElement(ElementName = "UnitPriceAfterDiscount")]
		public decimal UnitPriceAfterDiscount { get; set; }
		[XmlElement(ElementName = "TaxRate")]
		public decimal TaxRate { get; set; }
		[XmlElement(ElementName = "TaxSymbol")]
		public string TaxSymbol { get; set; }
		[XmlElement(ElementName = "TaxCategoryCode")]
		public string TaxCategoryCode { get; set; }
		[XmlElement(ElementName = "TaxAmount")]
		public decimal TaxAmount { get; set; }
		[XmlElement(ElementName = "NetAmount")]
		public decimal NetAmount { get; set; }
	}

	/// <summary>
	/// Wrapper that holds a single Detail, so reaching an item's data takes Line[i].Detail.
	/// </summary>
	[XmlRoot(ElementName = "Line")]
	public class Line
	{
		[XmlElement(ElementName = "Detail")]
		public Detail Detail { get; set; }
	}

	[XmlRoot(ElementName = "InvoiceLines")]
	public class InvoiceLines
	{
		/// <summary>
		/// XmlElement on a list means the Line elements repeat directly under InvoiceLines, with no
		/// extra wrapping element; they load in document order.
		/// </summary>
		[XmlElement(ElementName = "Line")]
		public List<Line> Line { get; set; }
	}

	[XmlRoot(ElementName = "TaxSummaryLine")]
	public class TaxSummaryLine
	{
		[XmlElement(ElementName = "TaxRate")]
		public decimal TaxRate { get; set; }
		[XmlElement(ElementName = "TaxSymbol")]
		public string TaxSymbol { get; set; }
		[XmlElement(ElementName = "TaxCategoryCode")]
		public string TaxCategoryCode { get; set; }
		[XmlElement(ElementName = "TaxAmount")]
		public decimal TaxAmount { get; set; }
		[XmlElement(ElementName = "TaxableAmount")]
		public decimal TaxableAmount { get; set; }
		[XmlElement(ElementName = "GrossAmount")]
		public decimal GrossAmount { get; set; }
	}

	[XmlRoot(ElementName = "TaxSummaryLines")]
	public class TaxSummaryLines
	{
		/// <summary>
		/// Same repeated-element mapping as the item lines: one entry per TaxSummaryLine element,
		/// in document order.
		/// </summary>
		[XmlElement(ElementName = "TaxSummaryLine")]
		public List<TaxSummaryLine> TaxSummaryLine { get; set; }
	}

	/// <summary>
	/// Totals are read as stored; nothing here compares them with the item lines or the tax
	/// summary.
	/// </summary>
	[XmlRoot(ElementName = "InvoiceSummary")]
	public class InvoiceSummary
	{
		[XmlElement(ElementName = "TotalNetAmount")]
		public decimal TotalNetAmount { get; set; }
		[XmlElement(ElementName = "TotalTaxAmount")]
		public decimal TotalTaxAmount { get; set; }
		[XmlElement(ElementName = "TotalGrossAmount")]
		public decimal TotalGrossAmount { get; set; }
		[XmlElement(ElementName = "TaxSummaryLines")]
		public TaxSummaryLines TaxSummaryLines { get; set; }
	}

	/// <summary>
	/// Root type; the element name "DocumentInvoice" differs from the class name, so a serializer
	/// built for Wapro expects that root.
	/// </summary>
	[XmlRoot(ElementName = "DocumentInvoice")]
	public class Wapro
	{
		[XmlElement(ElementName = "InvoiceHeader")]
		public InvoiceHeader InvoiceHeader { get; set; }
		[XmlElement(ElementName = "InvoiceParties")]
		public InvoiceParties InvoiceParties { get; set; }
		[XmlElement(ElementName = "InvoiceLines")]
		public InvoiceLines InvoiceLines { get; set; }
		[XmlElement(ElementName = "InvoiceSummary")]
		public InvoiceSummary InvoiceSummary { get; set; }
	}
}
