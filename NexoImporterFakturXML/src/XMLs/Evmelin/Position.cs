/*
 * Maps one invoice position element onto a flat set of properties for XmlSerializer. Each child
 * element lands in its own property. Free-text fields such as name, description, tax, tax2,
 * quantity-unit and additional-info stay plain strings. The remaining fields are wrapped in small
 * element classes. Any child absent from the XML leaves its property null, so readers must
 * null-check every member before use.
 */
using System;
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.Evmelin
{
    /// <summary>
    /// When Position is nested in another type, the XmlElement name on the parent's property
    /// decides the tag; this XmlRoot applies only when a position is the document root.
    /// </summary>
    [XmlRoot(ElementName = "position")]
    public class Position
    {
        [XmlElement(ElementName = "id")]
        public Id? Id { get; set; }
        [XmlElement(ElementName = "invoice-id")]
        public Invoiceid? Invoiceid { get; set; }
        /// <summary>
        /// Name and description are copied as element text with no trimming or validation.
        /// </summary>
        [XmlElement(ElementName = "name")]
        public string? Name { get; set; }
        [XmlElement(ElementName = "description")]
        public string? Description { get; set; }
        [XmlElement(ElementName = "price-net")]
        public Pricenet? Pricenet { get; set; }
        [XmlElement(ElementName = "quantity")]
        public Quantity? Quantity { get; set; }
        [XmlElement(ElementName = "total-price-gross")]
        public Totalpricegross? Totalpricegross { get; set; }
        [XmlElement(ElementName = "total-price-net")]
        public Totalpricenet? Totalpricenet { get; set; }
        [XmlElement(ElementName = "account-id")]
        public Accountid? Accountid { get; set; }
        [XmlElement(ElementName = "created-at")]
        public Createdat? Createdat { get; set; }
        [XmlElement(ElementName = "updated-at")]
        public Updatedat? Updatedat { get; set; }
        [XmlElement(ElementName = "additional-info")]
        public string? Additionalinfo { get; set; }
        [XmlElement(ElementName = "quantity-unit")]
        public string? Quantityunit { get; set; }
        /// <summary>
        /// Tax is kept as the literal element text, so a non-numeric rate arrives unchanged and any
        /// parsing must happen in the caller.
        /// </summary>
        [XmlElement(ElementName = "tax")]
        public string? Tax { get; set; }
        [XmlElement(ElementName = "price-gross")]
        public Pricegross? Pricegross { get; set; }
        [XmlElement(ElementName = "price-tax")]
        public Pricetax? Pricetax { get; set; }
        [XmlElement(ElementName = "total-price-tax")]
        public Totalpricetax? Totalpricetax { get; set; }
        /// <summary>
        /// Kind binds only the nil attribute, so any text inside the kind element is not kept.
        /// </summary>
        [XmlElement(ElementName = "kind")]
        public Kind? Kind { get; set; }
        [XmlElement(ElementName = "invoice-position-id")]
        public Invoicepositionid? Invoicepositionid { get; set; }
        [XmlElement(ElementName = "product-id")]
        public Productid? Productid { get; set; }
        [XmlElement(ElementName = "discount")]
        public Discount? Discount { get; set; }
        [XmlElement(ElementName = "discount-percent")]
        public Discountpercent? Discountpercent { get; set; }
        /// <summary>
        /// Tax2 is a second raw-text tax field, independent of Tax; neither is derived from the
        /// other here.
        /// </summary>
        [XmlElement(ElementName = "tax2")]
        public string? Tax2 { get; set; }
        [XmlElement(ElementName = "exchange-rate")]
        public Exchangerate? Exchangerate { get; set; }
        [XmlElement(ElementName = "accounting-tax-kind")]
        public Accountingtaxkind? Accountingtaxkind { get; set; }
        /// <summary>
        /// Code, like Kind, keeps only the nil attribute and drops any text inside the element.
        /// </summary>
        [XmlElement(ElementName = "code")]
        public Code? Code { get; set; }
        [XmlElement(ElementName = "discount-net")]
        public Discountnet? Discountnet { get; set; }
        [XmlElement(ElementName = "price-net-with-discount")]
        public Pricenetwithdiscount? Pricenetwithdiscount { get; set; }
        [XmlElement(ElementName = "price-gross-with-discount")]
        public Pricegrosswithdiscount? Pricegrosswithdiscount { get; set; }
        [XmlElement(ElementName = "total-price-gross-with-discount")]
        public Totalpricegrosswithdiscount? Totalpricegrosswithdiscount { get; set; }
        [XmlElement(ElementName = "total-price-net-with-discount")]
        public Totalpricenetwithdiscount? Totalpricenetwithdiscount { get; set; }
        [XmlElement(ElementName = "total-price-tax-with-discount")]
        public Totalpricetaxwithdiscount? Totalpricetaxwithdiscount { get; set; }
        /// <summary>
        /// Gtucode binds a single gtu-code element and keeps only its nil flag, not a code value.
        /// </summary>
        [XmlElement(ElementName = "gtu-code")]
        public Gtucode? Gtucode { get; set; }
        [XmlElement(ElementName = "service")]
        public Service? Service { get; set; }
        /// <summary>
        /// The type attribute on the position element is stored verbatim and is not checked.
        /// </summary>
        [XmlAttribute(AttributeName = "type")]
        public string? Type { get; set; }
    }

}
