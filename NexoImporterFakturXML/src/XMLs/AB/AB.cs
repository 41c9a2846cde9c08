/*
 * XmlSerializer classes for an invoice file shaped root > invoices > invoice, where each invoice
 * holds seller, shipping_address and contents > line. Every leaf value is kept as a string, so
 * numbers and dates arrive exactly as written in the file.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.AB
{
    /// <summary>
    /// XmlRoot only matters when a class is serialized on its own; nested inside a parent, the
    /// parent's XmlElement name applies.
    /// </summary>
    [XmlRoot(ElementName = "seller")]
    public class Seller
    {
        [XmlElement(ElementName = "name")]
        public string Name { get; set; }
        /// <summary>
        /// Only seller has vat_code; shipping_address carries name and address fields but no tax
        /// number.
        /// </summary>
        [XmlElement(ElementName = "vat_code")]
        public string Vat_code { get; set; }
        [XmlElement(ElementName = "addr_line1")]
        public string Addr_line1 { get; set; }
        [XmlElement(ElementName = "zip")]
        public string Zip { get; set; }
        [XmlElement(ElementName = "city")]
        public string City { get; set; }
        [XmlElement(ElementName = "country")]
        public string Country { get; set; }
    }

    [XmlRoot(ElementName = "shipping_address")]
    public class Shipping_address
    {
        [XmlElement(ElementName = "name")]
        public string Name { get; set; }
        [XmlElement(ElementName = "addr_line1")]
        public string Addr_line1 { get; set; }
        [XmlElement(ElementName = "zip")]
        public string Zip { get; set; }
        [XmlElement(ElementName = "city")]
        public string City { get; set; }
        [XmlElement(ElementName = "country")]
        public string Country { get; set; }
    }

    [XmlRoot(ElementName = "line")]
    public class Line
    {
        [XmlElement(ElementName = "vendor_pn")]
        public string Vendor_pn { get; set; }
        [XmlElement(ElementName = "product_name")]
        public string Product_name { get; set; }
        /// <summary>
        /// Quantities and amounts stay text, so the decimal separator and format are interpreted by
        /// whatever converts them.
        /// </summary>
        [XmlElement(ElementName = "qty")]
        public string Qty { get; set; }
        [XmlElement(ElementName = "price_netto")]
        public string Price_netto { get; set; }
        [XmlElement(ElementName = "vat")]
        public string Vat { get; set; }
        [XmlElement(ElementName = "price_netto_total")]
        public string Price_netto_total { get; set; }
        [XmlElement(ElementName = "price_brutto_total")]
        public string Price_brutto_total { get; set; }
    }

    [XmlRoot(ElementName = "contents")]
    public class Contents
    {
        /// <summary>
        /// XmlElement on a list maps each repeated line element directly under contents, with no
        /// extra wrapper element; invoice under invoices works the same way.
        /// </summary>
        [XmlElement(ElementName = "line")]
        public List<Line> Line { get; set; }
    }

    [XmlRoot(ElementName = "invoice")]
    public class Invoice
    {
        [XmlElement(ElementName = "nbr")]
        public string Nbr { get; set; }
        /// <summary>
        /// Both dates are kept as text without a format check.
        /// </summary>
        [XmlElement(ElementName = "inv_date")]
        public string Inv_date { get; set; }
        [XmlElement(ElementName = "pay_date")]
        public string Pay_date { get; set; }
        [XmlElement(ElementName = "currency")]
        public string Currency { get; set; }
        [XmlElement(ElementName = "total_netto")]
        public string Total_netto { get; set; }
        [XmlElement(ElementName = "total_brutto")]
        public string Total_brutto { get; set; }
        [XmlElement(ElementName = "seller")]
        public Seller Seller { get; set; }
        [XmlElement(ElementName = "shipping_address")]
        public Shipping_address Shipping_address { get; set; }
        [XmlElement(ElementName = "contents")]
        public Contents Contents { get; set; }
    }

    [XmlRoot(ElementName = "invoices")]
    public class Invoices
    {
        [XmlElement(ElementName = "invoice")]
        public List<Invoice> Invoice { get; set; }
    }

    /// <summary>
    /// Pass Root to XmlSerializer to read a whole file. Element names are case-sensitive, and
    /// XmlSerializer skips elements that match no property by default.
    /// </summary>
    [XmlRoot(ElementName = "root")]
    public class Root
    {
        [XmlElement(ElementName = "invoices")]
        public Invoices Invoices { get; set; }
    }
}
