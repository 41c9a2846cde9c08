/*
 * Maps a Document-Invoice XML onto objects for XmlSerializer, following the element path through
 * the header, the parties with the seller, the lines and the summary. Amounts and quantities are
 * read as raw strings, so any number format in the file deserializes. The paired decimal?
 * properties marked XmlIgnore parse that text on each read through Funkcje.PobierzDecimal and
 * write text back on assignment, so the string and the decimal view share one stored value. The
 * hyphenated element names cannot be C# identifiers, which is why each one is given through
 * ElementName.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using zenrilor.PreEncjeERP;

namespace NexoImporterFakturXML.XMLs.Platon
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
        [XmlElement(ElementName = "InvoiceCurrency")]
        public string InvoiceCurrency { get; set; }
        [XmlElement(ElementName = "InvoicePaymentDueDate")]
        public string InvoicePaymentDueDate { get; set; }
    }

    [XmlRoot(ElementName = "Seller")]
    public class Seller
    {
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
        [XmlElement(ElementName = "Seller")]
        public Seller Seller { get; set; }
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
        [XmlElement(ElementName = "InvoiceQuantity")]
        public string InvoiceQuantity { get; set; }
        /// <summary>
        /// This is a computed view of InvoiceQuantity with nothing cached: each get parses the
        /// current string again, so a change to either property is seen by the other. XmlIgnore
        /// keeps it from being written as a second element.
        /// </summary>
        [XmlIgnore()]
        public decimal? InvoiceQuantityField
        {
            get
            {
                return Funkcje.PobierzDecimal(InvoiceQuantity);
            }
            // The setter formats with decimal.ToString(), which uses the current thread culture,
            // so the stored text may use a comma separator. Serializing the object writes that
            // text as it is.
            set { InvoiceQuantity = value.ToString(); }
        }
        [XmlElement(ElementName = "UnitOfMeasure")]
        public string UnitOfMeasure { get; set; }
        [XmlElement(ElementName = "InvoiceUnitNetPrice")]
        public string InvoiceUnitNetPrice { get; set; }
        [XmlIgnore()]
        public decimal? InvoiceUnitNetPriceField
        {
            get
            {
                return Funkcje.PobierzDecimal(InvoiceUnitNetPrice);
            }
            set { InvoiceUnitNetPrice = value.ToString(); }
        }
        [XmlElement(ElementName = "InvoiceUnitNetPriceADis")]
        public string InvoiceUnitNetPriceADis { get; set; }
        [XmlIgnore()]
        public decimal? InvoiceUnitNetPriceADisField
        {
            get
            {
                return Funkcje.PobierzDecimal(InvoiceUnitNetPriceADis);
            }
            set { InvoiceUnitNetPriceADis = value.ToString(); }
        }
        [XmlElement(ElementName = "TaxRate")]
        public string TaxRate { get; set; }
        /// <summary>
        /// TaxRate holds the rate as text, so a rate that is not plain number text still
        /// deserializes, and only this getter has to deal with it when the decimal is asked for.
        /// </summary>
        [XmlIgnore()]
        public decimal? TaxRateField
        {
            get
            {
                return Funkcje.PobierzDecimal(TaxRate);
            }
            set { TaxRate = value.ToString(); }
        }
        [XmlElement(ElementName = "TaxAmount")]
        public string TaxAmount { get; set; }
        [XmlIgnore()]
        public decimal? TaxAmountField
        {
            get
            {
                return Funkcje.PobierzDecimal(TaxAmount);
            }
            set { TaxAmount = value.ToString(); }
        }
        [XmlElement(ElementName = "NetAmount")]
        public string NetAmount { get; set; }
        [XmlIgnore()]
        public decimal? NetAmountField
        {
            get
            {
                return Funkcje.PobierzDecimal(NetAmount);
            }
            set { NetAmount = value.ToString(); }
        }
    }

    /// <summary>
    /// Each Line wraps one Line-Item, and InvoiceLines holds the repeated Line elements directly,
    /// so items are reached as InvoiceLines.Line[i].LineItem.
    /// </summary>
    [XmlRoot(ElementName = "Line")]
    public class Line
    {
        [XmlElement(ElementName = "Line-Item")]
        public LineItem LineItem { get; set; }
    }

    [XmlRoot(ElementName = "Invoice-Lines")]
    public class InvoiceLines
    {
        [XmlElement(ElementName = "Line")]
        public List<Line> Line { get; set; }
    }

    [XmlRoot(ElementName = "Invoice-Summary")]
    public class InvoiceSummary
    {
        [XmlElement(ElementName = "TotalGrossAmount")]
        public string TotalGrossAmount { get; set; }
        /// <summary>
        /// This is the gross total of the whole invoice, parsed from TotalGrossAmount on every
        /// read, the same way as the line amounts.
        /// </summary>
        [XmlIgnore()]
        public decimal? TotalGrossAmountField
        {
            get
            {
                return Funkcje.PobierzDecimal(TotalGrossAmount);
            }
            set { TotalGrossAmount = value.ToString(); }
        }
    }

    /// <summary>
    /// This is the root type: its XmlRoot name is the one XmlSerializer checks against the document
    /// element. The same attribute on the other classes only matters if one of them is serialized
    /// on its own.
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
