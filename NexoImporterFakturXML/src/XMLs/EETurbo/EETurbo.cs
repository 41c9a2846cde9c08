/*
 * Maps an invoice XML document onto plain classes that XmlSerializer fills. The root element is
 * named invoice, and its children use hyphenated lower-case names. The serializer matches each
 * element or attribute by the name given in its attribute, not by the property name. Invoice holds
 * the header, seller and buyer details and a positions element, and Position describes one line
 * item. Most values stay as the raw text of their element, while some map to small classes that
 * carry only a nil attribute. Nothing here parses, checks or converts values, so callers decide
 * what each string means.
 */
using System;
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.EETurbo
{
    [XmlRoot(ElementName = "buyer-www")]
    public class Buyerwww
    {
        /// <summary>
        /// Bound without a namespace, so only an unprefixed nil attribute fills it. It holds the
        /// attribute's raw text, not a parsed boolean, and stays null when the element has no such
        /// attribute.
        /// </summary>
        [XmlAttribute(AttributeName = "nil")]
        public string Nil { get; set; }
    }

    /// <summary>
    /// Same shape as Buyerwww: only the nil attribute of buyer-fax survives, and a fax number
    /// inside the element is lost.
    /// </summary>
    [XmlRoot(ElementName = "buyer-fax")]
    public class Buyerfax
    {
        [XmlAttribute(AttributeName = "nil")]
        public string Nil { get; set; }
    }

    [XmlRoot(ElementName = "exchange-currency")]
    public class Exchangecurrency
    {
        [XmlAttribute(AttributeName = "nil")]
        public string Nil { get; set; }
    }

    [XmlRoot(ElementName = "buyer-bank-account")]
    public class Buyerbankaccount
    {
        [XmlAttribute(AttributeName = "nil")]
        public string Nil { get; set; }
    }

    [XmlRoot(ElementName = "buyer-bank")]
    public class Buyerbank
    {
        [XmlAttribute(AttributeName = "nil")]
        public string Nil { get; set; }
    }

    /// <summary>
    /// Used for a position's code element, so the code text itself is not captured, only the nil
    /// attribute.
    /// </summary>
    [XmlRoot(ElementName = "code")]
    public class Code
    {
        [XmlAttribute(AttributeName = "nil")]
        public string Nil { get; set; }
    }

    /// <summary>
    /// XmlRoot only names the element when Position is the type a serializer is built for. When
    /// Position is reached through a property, the XmlElement name on that property decides the
    /// tag.
    /// </summary>
    [XmlRoot(ElementName = "position")]
    public class Position
    {
        /// <summary>
        /// These string members take the element's text as is. A tax of 23 arrives as "23", an
        /// empty element gives an empty string, and an absent element leaves null.
        /// </summary>
        [XmlElement(ElementName = "name")]
        public string Name { get; set; }
        [XmlElement(ElementName = "price-net")]
        public Pricenet Pricenet { get; set; }
        [XmlElement(ElementName = "quantity")]
        public Quantity Quantity { get; set; }
        [XmlElement(ElementName = "total-price-gross")]
        public Totalpricegross Totalpricegross { get; set; }
        [XmlElement(ElementName = "total-price-net")]
        public Totalpricenet Totalpricenet { get; set; }
        [XmlElement(ElementName = "additional-info")]
        public string Additionalinfo { get; set; }
        [XmlElement(ElementName = "quantity-unit")]
        public string Quantityunit { get; set; }
        [XmlElement(ElementName = "tax")]
        public string Tax { get; set; }
        [XmlElement(ElementName = "price-gross")]
        public Pricegross Pricegross { get; set; }
        [XmlElement(ElementName = "price-tax")]
        public Pricetax Pricetax { get; set; }
        [XmlElement(ElementName = "total-price-tax")]
        public Totalpricetax Totalpricetax { get; set; }
        [XmlElement(ElementName = "discount")]
        public Discount Discount { get; set; }
        [XmlElement(ElementName = "discount-percent")]
        public Discountpercent Discountpercent { get; set; }
        [XmlElement(ElementName = "tax2")]
        public string Tax2 { get; set; }
        [XmlElement(ElementName = "code")]
        public Code Code { get; set; }
        /// <summary>
        /// Read from the type attribute on the position element itself, not from a child element.
        /// </summary>
        [XmlAttribute(AttributeName = "type")]
        public string Type { get; set; }
    }

    /// <summary>
    /// A serializer built for Invoice expects the document element to be named invoice. Elements
    /// this class does not list are skipped, and any listed element that is absent leaves its
    /// property null.
    /// </summary>
    [XmlRoot(ElementName = "invoice")]
    public class Invoice
    {
        [XmlElement(ElementName = "number")]
        public string Number { get; set; }
        [XmlElement(ElementName = "place")]
        public string Place { get; set; }
        /// <summary>
        /// Dates are not typed alike: sell-date is a string, while issue-date, payment-to and
        /// exchange-date map to classes of their own.
        /// </summary>
        [XmlElement(ElementName = "sell-date")]
        public string Selldate { get; set; }
        [XmlElement(ElementName = "payment-type")]
        public string Paymenttype { get; set; }
        [XmlElement(ElementName = "price-net")]
        public Pricenet Pricenet { get; set; }
        [XmlElement(ElementName = "price-gross")]
        public Pricegross Pricegross { get; set; }
        [XmlElement(ElementName = "currency")]
        public string Currency { get; set; }
        [XmlElement(ElementName = "description")]
        public string Description { get; set; }
        /// <summary>
        /// Every seller field is a plain string. Several buyer fields (www, fax, bank, bank
        /// account) instead map to nil-only classes, so only the seller side yields the actual
        /// text.
        /// </summary>
        [XmlElement(ElementName = "seller-name")]
        public string Sellername { get; set; }
        [XmlElement(ElementName = "seller-tax-no")]
        public string Sellertaxno { get; set; }
        [XmlElement(ElementName = "seller-street")]
        public string Sellerstreet { get; set; }
        [XmlElement(ElementName = "seller-post-code")]
        public string Sellerpostcode { get; set; }
        [XmlElement(ElementName = "seller-city")]
        public string Sellercity { get; set; }
        [XmlElement(ElementName = "seller-country")]
        public string Sellercountry { get; set; }
        [XmlElement(ElementName = "seller-email")]
        public string Selleremail { get; set; }
        [XmlElement(ElementName = "seller-phone")]
        public string Sellerphone { get; set; }
        [XmlElement(ElementName = "seller-fax")]
        public string Sellerfax { get; set; }
        [XmlElement(ElementName = "seller-www")]
        public string Sellerwww { get; set; }
        [XmlElement(ElementName = "seller-person")]
        public string Sellerperson { get; set; }
        [XmlElement(ElementName = "seller-bank")]
        public string Sellerbank { get; set; }
        [XmlElement(ElementName = "seller-bank-account")]
        public string Sellerbankaccount { get; set; }
        [XmlElement(ElementName = "buyer-name")]
        public string Buyername { get; set; }
        [XmlElement(ElementName = "buyer-tax-no")]
        public string Buyertaxno { get; set; }
        [XmlElement(ElementName = "buyer-post-code")]
        public string Buyerpostcode { get; set; }
        [XmlElement(ElementName = "buyer-city")]
        public string Buyercity { get; set; }
        [XmlElement(ElementName = "buyer-street")]
        public string Buyerstreet { get; set; }
        [XmlElement(ElementName = "buyer-country")]
        public string Buyercountry { get; set; }
        [XmlElement(ElementName = "buyer-email")]
        public string Buyeremail { get; set; }
        /// <summary>
        /// Unlike seller-www, this keeps only Buyerwww.Nil, so the buyer's website text cannot be
        /// read from this property.
        /// </summary>
        [XmlElement(ElementName = "buyer-www")]
        public Buyerwww Buyerwww { get; set; }
        [XmlElement(ElementName = "buyer-fax")]
        public Buyerfax Buyerfax { get; set; }
        [XmlElement(ElementName = "buyer-phone")]
        public string Buyerphone { get; set; }
        [XmlElement(ElementName = "kind")]
        public string Kind { get; set; }
        [XmlElement(ElementName = "payment-to")]
        public Paymentto Paymentto { get; set; }
        [XmlElement(ElementName = "paid")]
        public Paid Paid { get; set; }
        [XmlElement(ElementName = "seller-bank-account-id")]
        public Sellerbankaccountid Sellerbankaccountid { get; set; }
        [XmlElement(ElementName = "lang")]
        public string Lang { get; set; }
        [XmlElement(ElementName = "issue-date")]
        public Issuedate Issuedate { get; set; }
        [XmlElement(ElementName = "price-tax")]
        public Pricetax Pricetax { get; set; }
        [XmlElement(ElementName = "oid")]
        public string Oid { get; set; }
        [XmlElement(ElementName = "discount")]
        public Discount Discount { get; set; }
        [XmlElement(ElementName = "show-discount")]
        public Showdiscount Showdiscount { get; set; }
        [XmlElement(ElementName = "description-long")]
        public string Descriptionlong { get; set; }
        [XmlElement(ElementName = "buyer-tax-no-kind")]
        public string Buyertaxnokind { get; set; }
        [XmlElement(ElementName = "seller-tax-no-kind")]
        public string Sellertaxnokind { get; set; }
        [XmlElement(ElementName = "description-footer")]
        public string Descriptionfooter { get; set; }
        [XmlElement(ElementName = "sell-date-kind")]
        public string Selldatekind { get; set; }
        [XmlElement(ElementName = "payment-to-kind")]
        public string Paymenttokind { get; set; }
        /// <summary>
        /// Only the nil attribute is kept here, so the currency string above is the only currency
        /// code this class exposes.
        /// </summary>
        [XmlElement(ElementName = "exchange-currency")]
        public Exchangecurrency Exchangecurrency { get; set; }
        [XmlElement(ElementName = "discount-kind")]
        public string Discountkind { get; set; }
        [XmlElement(ElementName = "income")]
        public Income Income { get; set; }
        [XmlElement(ElementName = "exchange-kind")]
        public string Exchangekind { get; set; }
        [XmlElement(ElementName = "exchange-rate")]
        public Exchangerate Exchangerate { get; set; }
        [XmlElement(ElementName = "delivery-address")]
        public string Deliveryaddress { get; set; }
        [XmlElement(ElementName = "buyer-person")]
        public string Buyerperson { get; set; }
        /// <summary>
        /// Buyer bank account and bank keep just their nil attribute, unlike the seller-bank
        /// strings.
        /// </summary>
        [XmlElement(ElementName = "buyer-bank-account")]
        public Buyerbankaccount Buyerbankaccount { get; set; }
        [XmlElement(ElementName = "buyer-bank")]
        public Buyerbank Buyerbank { get; set; }
        [XmlElement(ElementName = "exchange-note")]
        public string Exchangenote { get; set; }
        [XmlElement(ElementName = "buyer-company")]
        public Buyercompany Buyercompany { get; set; }
        [XmlElement(ElementName = "exchange-currency-rate")]
        public Exchangecurrencyrate Exchangecurrencyrate { get; set; }
        [XmlElement(ElementName = "exchange-date")]
        public Exchangedate Exchangedate { get; set; }
        [XmlElement(ElementName = "split-payment")]
        public string Splitpayment { get; set; }
        [XmlElement(ElementName = "buyer-mobile-phone")]
        public string Buyermobilephone { get; set; }
        [XmlElement(ElementName = "seller-bdo-no")]
        public string Sellerbdono { get; set; }
        /// <summary>
        /// Maps to one object of its own type, and an invoice with no positions element leaves this
        /// null.
        /// </summary>
        [XmlElement(ElementName = "positions")]
        public Positions Positions { get; set; }
    }
}
