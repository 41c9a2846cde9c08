/*
 * Maps a Document-Invoice XML onto objects for XmlSerializer, where the lines are grouped under a
 * variant list and each item holds calculation blocks for its costs. Line costs are decimal?
 * values that XmlSerializer parses itself. The summary totals are strings with non-null decimal
 * views that parse through Funkcje.PobierzDecimal_NotNull on every read. One cost is reached as
 * InvoiceLines.VariantList.Variant.LineItem[i].Calculations[j].LineCalculations.Costs.CostsLine.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using zenrilor.PreEncjeERP;

namespace NexoImporterFakturXML.XMLs.PromonotesCrm
{
    [XmlRoot(ElementName = "Invoice-Header")]
    public class InvoiceHeader
    {
        [XmlElement(ElementName = "InvoiceNumber")]
        public string InvoiceNumber { get; set; }
        [XmlElement(ElementName = "InvoiceDate")]
        public string InvoiceDate { get; set; }
        [XmlElement(ElementName = "InvoiceCurrency")]
        public string InvoiceCurrency { get; set; }
    }

    /// <summary>
    /// The payment time is not part of the header; it sits in its own Document element directly
    /// under the root.
    /// </summary>
    [XmlRoot(ElementName = "Document")]
    public class Document
    {
        [XmlElement(ElementName = "DocumentPayTime")]
        public string DocumentPayTime { get; set; }
    }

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

    [XmlRoot(ElementName = "Invoice-Parties")]
    public class InvoiceParties
    {
        [XmlElement(ElementName = "Buyer")]
        public Buyer Buyer { get; set; }
    }

    /// <summary>
    /// XmlSerializer parses these decimal? values with XML Schema rules, so they need a dot as the
    /// decimal separator. Text such as 12,50 fails the whole read, while a missing element leaves
    /// null.
    /// </summary>
    [XmlRoot(ElementName = "CostsLine")]
    public class CostsLine
    {
        [XmlElement(ElementName = "Price")]
        public decimal? Price { get; set; }
        [XmlElement(ElementName = "Quantity")]
        public decimal? Quantity { get; set; }
        [XmlElement(ElementName = "Netto")]
        public decimal? Netto { get; set; }
    }

    [XmlRoot(ElementName = "Costs")]
    public class Costs
    {
        [XmlElement(ElementName = "CostsLine")]
        public CostsLine CostsLine { get; set; }
    }

    [XmlRoot(ElementName = "LineCalculations")]
    public class LineCalculations
    {
        [XmlElement(ElementName = "Description")]
        public string Description { get; set; }
        [XmlElement(ElementName = "Costs")]
        public Costs Costs { get; set; }
    }

    /// <summary>
    /// Each Calculations element holds one LineCalculations, and an item can repeat Calculations,
    /// which is why the list sits on LineItem rather than here.
    /// </summary>
    [XmlRoot(ElementName = "Calculations")]
    public class Calculations
    {
        [XmlElement(ElementName = "LineCalculations")]
        public LineCalculations LineCalculations { get; set; }
    }

    [XmlRoot(ElementName = "Line-Item")]
    public class LineItem
    {
        [XmlElement(ElementName = "EAN")]
        public string EAN { get; set; }
        [XmlElement(ElementName = "SupplierItemCode")]
        public string SupplierItemCode { get; set; }
        [XmlElement(ElementName = "ItemDescription")]
        public string ItemDescription { get; set; }
        [XmlElement(ElementName = "UnitOfMeasure")]
        public string UnitOfMeasure { get; set; }
        /// <summary>
        /// The repeated Calculations elements appear directly inside Line-Item and are read into
        /// this list in file order.
        /// </summary>
        [XmlElement(ElementName = "Calculations")]
        public List<Calculations> Calculations { get; set; }
    }

    [XmlRoot(ElementName = "Variant")]
    public class Variant
    {
        [XmlElement(ElementName = "Line-Item")]
        public List<LineItem> LineItem { get; set; }
    }

    /// <summary>
    /// This wrapper holds a single Variant, and the items are the repeated Line-Item elements
    /// inside it.
    /// </summary>
    [XmlRoot(ElementName = "VariantList")]
    public class VariantList
    {
        [XmlElement(ElementName = "Variant")]
        public Variant Variant { get; set; }
    }

    [XmlRoot(ElementName = "Invoice-Lines")]
    public class InvoiceLines
    {
        [XmlElement(ElementName = "VariantList")]
        public VariantList VariantList { get; set; }
    }

    [XmlRoot(ElementName = "Invoice-Summary")]
    public class InvoiceSummary
    {
        [XmlElement(ElementName = "TotalNetAmount")]
        public string TotalNetAmount { get; set; }
        /// <summary>
        /// Nothing is cached: the getter parses TotalNetAmount on each read and returns a plain
        /// decimal. The setter stores value.ToString(), which follows the current thread culture,
        /// so the stored text may use a comma separator.
        /// </summary>
        [XmlIgnore()]
        public decimal TotalNetAmountField
        {
            get
            {
                return Funkcje.PobierzDecimal_NotNull(TotalNetAmount);
            }
            set { TotalNetAmount = value.ToString(); }
        }
        [XmlElement(ElementName = "TotalGrossAmount")]
        public string TotalGrossAmount { get; set; }
        [XmlIgnore()]
        public decimal TotalGrossAmountField
        {
            get
            {
                return Funkcje.PobierzDecimal_NotNull(TotalGrossAmount);
            }
            set { TotalGrossAmount = value.ToString(); }
        }
        /// <summary>
        /// TotalPayment follows the same pattern as the other two totals, with a non-null decimal
        /// view parsed on each read.
        /// </summary>
        [XmlElement(ElementName = "TotalPayment")]
        public string TotalPayment { get; set; }
        [XmlIgnore()]
        public decimal TotalPaymentField
        {
            get
            {
                return Funkcje.PobierzDecimal_NotNull(TotalPayment);
            }
            set { TotalPayment = value.ToString(); }
        }
    }

    /// <summary>
    /// This is the root type, and the other classes' XmlRoot names only apply if one of them is
    /// serialized on its own.
    /// </summary>
    [XmlRoot(ElementName = "Document-Invoice")]
    public class DocumentInvoice
    {
        [XmlElement(ElementName = "Invoice-Header")]
        public InvoiceHeader InvoiceHeader { get; set; }
        [XmlElement(ElementName = "Document")]
        public Document Document { get; set; }
        [XmlElement(ElementName = "Invoice-Parties")]
        public InvoiceParties InvoiceParties { get; set; }
        [XmlElement(ElementName = "Invoice-Lines")]
        public InvoiceLines InvoiceLines { get; set; }
        [XmlElement(ElementName = "Invoice-Summary")]
        public InvoiceSummary InvoiceSummary { get; set; }
    }

}
