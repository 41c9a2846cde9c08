/*
 * Maps an XML document onto nested classes for XmlSerializer. Softwork is the docs root and holds
 * one Invoice, which holds a Header (with Seller, Contractor and Receiver), an Items list,
 * Articles, Prices and Totaltaxdetails. Deserializing with typeof(Softwork) walks this tree from
 * the top down and creates each child object when its element is met. Every element name is bound
 * to the same namespace string, so a file whose root has no namespace or another one fails with
 * InvalidOperationException, and mismatched inner elements are simply left unset. The DateTime,
 * int and decimal properties are parsed while reading, whereas Tax and Price keep their values as
 * strings.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.Softwork
{
    /// <summary>
    /// Seller, Contractor and Receiver share one layout of id, tax-id, name and address text, with
    /// address as a single string. Their declaration order differs, but with no Order set the
    /// serializer accepts the elements in any order.
    /// </summary>
    [XmlRoot(ElementName = "seller", Namespace = "http://sp.softwork.pl/xsd/")]
    public class Seller
    {

        [XmlElement(ElementName = "id", Namespace = "http://sp.softwork.pl/xsd/")]
        public string Id { get; set; }

        [XmlElement(ElementName = "tax-id", Namespace = "http://sp.softwork.pl/xsd/")]
        public string Taxid { get; set; }

        [XmlElement(ElementName = "name", Namespace = "http://sp.softwork.pl/xsd/")]
        public string Name { get; set; }

        [XmlElement(ElementName = "address", Namespace = "http://sp.softwork.pl/xsd/")]
        public string Address { get; set; }
    }

    [XmlRoot(ElementName = "contractor", Namespace = "http://sp.softwork.pl/xsd/")]
    public class Contractor
    {

        [XmlElement(ElementName = "id", Namespace = "http://sp.softwork.pl/xsd/")]
        public string Id { get; set; }

        [XmlElement(ElementName = "name", Namespace = "http://sp.softwork.pl/xsd/")]
        public string Name { get; set; }

        [XmlElement(ElementName = "tax-id", Namespace = "http://sp.softwork.pl/xsd/")]
        public string Taxid { get; set; }

        [XmlElement(ElementName = "address", Namespace = "http://sp.softwork.pl/xsd/")]
        public string Address { get; set; }
    }

    [XmlRoot(ElementName = "receiver", Namespace = "http://sp.softwork.pl/xsd/")]
    public class Receiver
    {

        [XmlElement(ElementName = "id", Namespace = "http://sp.softwork.pl/xsd/")]
        public string Id { get; set; }

        [XmlElement(ElementName = "name", Namespace = "http://sp.softwork.pl/xsd/")]
        public string Name { get; set; }

        [XmlElement(ElementName = "tax-id", Namespace = "http://sp.softwork.pl/xsd/")]
        public string Taxid { get; set; }

        [XmlElement(ElementName = "address", Namespace = "http://sp.softwork.pl/xsd/")]
        public string Address { get; set; }
    }

    [XmlRoot(ElementName = "header", Namespace = "http://sp.softwork.pl/xsd/")]
    public class Header
    {

        [XmlElement(ElementName = "doc-number", Namespace = "http://sp.softwork.pl/xsd/")]
        public string Docnumber { get; set; }

        /// <summary>
        /// Parsed as an xs:dateTime, so the text must be in ISO 8601 year-month-day form,
        /// optionally with a time part. Other formats make Deserialize throw, and an absent element
        /// leaves DateTime.MinValue.
        /// </summary>
        [XmlElement(ElementName = "date", Namespace = "http://sp.softwork.pl/xsd/")]
        public DateTime Date { get; set; }

        /// <summary>
        /// A whole number: text with a fraction or non-digits makes Deserialize throw, and an
        /// absent element leaves 0.
        /// </summary>
        [XmlElement(ElementName = "payment-days", Namespace = "http://sp.softwork.pl/xsd/")]
        public int Paymentdays { get; set; }

        [XmlElement(ElementName = "store-location", Namespace = "http://sp.softwork.pl/xsd/")]
        public string Storelocation { get; set; }

        /// <summary>
        /// value-net, value-vat and value-total are parsed separately, and nothing checks that net
        /// plus VAT equals total; 100.00 + 23.00 against a stated 124.00 is read without complaint.
        /// </summary>
        [XmlElement(ElementName = "value-net", Namespace = "http://sp.softwork.pl/xsd/")]
        public decimal Valuenet { get; set; }

        [XmlElement(ElementName = "value-vat", Namespace = "http://sp.softwork.pl/xsd/")]
        public decimal Valuevat { get; set; }

        [XmlElement(ElementName = "value-total", Namespace = "http://sp.softwork.pl/xsd/")]
        public decimal Valuetotal { get; set; }

        [XmlElement(ElementName = "seller", Namespace = "http://sp.softwork.pl/xsd/")]
        public Seller Seller { get; set; }

        [XmlElement(ElementName = "contractor", Namespace = "http://sp.softwork.pl/xsd/")]
        public Contractor Contractor { get; set; }

        [XmlElement(ElementName = "receiver", Namespace = "http://sp.softwork.pl/xsd/")]
        public Receiver Receiver { get; set; }
    }

    [XmlRoot(ElementName = "item", Namespace = "http://sp.softwork.pl/xsd/")]
    public class Item
    {

        [XmlElement(ElementName = "order-number", Namespace = "http://sp.softwork.pl/xsd/")]
        public string Ordernumber { get; set; }

        [XmlElement(ElementName = "store-seller", Namespace = "http://sp.softwork.pl/xsd/")]
        public string Storeseller { get; set; }

        [XmlElement(ElementName = "product-id", Namespace = "http://sp.softwork.pl/xsd/")]
        public string Productid { get; set; }

        [XmlElement(ElementName = "product-name", Namespace = "http://sp.softwork.pl/xsd/")]
        public string Productname { get; set; }

        [XmlElement(ElementName = "unit", Namespace = "http://sp.softwork.pl/xsd/")]
        public string Unit { get; set; }

        [XmlElement(ElementName = "quantity", Namespace = "http://sp.softwork.pl/xsd/")]
        public decimal Quantity { get; set; }

        [XmlElement(ElementName = "price-net", Namespace = "http://sp.softwork.pl/xsd/")]
        public decimal Pricenet { get; set; }

        /// <summary>
        /// Nullable, unlike Article.Taxrate, so a missing tax-rate leaves null and an absent rate
        /// can be told apart from 0. An empty element without xsi:nil still throws.
        /// </summary>
        [XmlElement(ElementName = "tax-rate", Namespace = "http://sp.softwork.pl/xsd/")]
        public decimal? Taxrate { get; set; }

        /// <summary>
        /// Line amounts are read as given, and Pricetotal is not computed from Quantity, Pricenet
        /// or Taxtotal. Quantity 2 at 10.00 net keeps whatever price-total the file states.
        /// </summary>
        [XmlElement(ElementName = "tax-total", Namespace = "http://sp.softwork.pl/xsd/")]
        public decimal Taxtotal { get; set; }

        [XmlElement(ElementName = "price-total", Namespace = "http://sp.softwork.pl/xsd/")]
        public decimal Pricetotal { get; set; }

        [XmlElement(ElementName = "ean", Namespace = "http://sp.softwork.pl/xsd/")]
        public string Ean { get; set; }
    }

    [XmlRoot(ElementName = "items", Namespace = "http://sp.softwork.pl/xsd/")]
    public class Items
    {

        /// <summary>
        /// Each item element is appended to this list in document order. XmlElement on a list maps
        /// repeated sibling elements directly, with no extra wrapper inside items.
        /// </summary>
        [XmlElement(ElementName = "item", Namespace = "http://sp.softwork.pl/xsd/")]
        public List<Item> Item { get; set; }
    }

    [XmlRoot(ElementName = "article", Namespace = "http://sp.softwork.pl/xsd/")]
    public class Article
    {

        [XmlElement(ElementName = "store", Namespace = "http://sp.softwork.pl/xsd/")]
        public string Store { get; set; }

        [XmlElement(ElementName = "product-id", Namespace = "http://sp.softwork.pl/xsd/")]
        public string Productid { get; set; }

        [XmlElement(ElementName = "name", Namespace = "http://sp.softwork.pl/xsd/")]
        public string Name { get; set; }

        [XmlElement(ElementName = "unit", Namespace = "http://sp.softwork.pl/xsd/")]
        public string Unit { get; set; }

        /// <summary>
        /// Non-nullable, so an article without tax-rate gets 0, which cannot be told apart from a
        /// real zero rate.
        /// </summary>
        [XmlElement(ElementName = "tax-rate", Namespace = "http://sp.softwork.pl/xsd/")]
        public decimal Taxrate { get; set; }

        [XmlElement(ElementName = "ean", Namespace = "http://sp.softwork.pl/xsd/")]
        public string Ean { get; set; }

        /// <summary>
        /// Both ean and ean2 are strings, so leading zeros in the digits survive.
        /// </summary>
        [XmlElement(ElementName = "ean2", Namespace = "http://sp.softwork.pl/xsd/")]
        public string Ean2 { get; set; }
    }

    [XmlRoot(ElementName = "articles", Namespace = "http://sp.softwork.pl/xsd/")]
    public class Articles
    {

        [XmlElement(ElementName = "article", Namespace = "http://sp.softwork.pl/xsd/")]
        public List<Article> Article { get; set; }
    }

    [XmlRoot(ElementName = "price", Namespace = "http://sp.softwork.pl/xsd/")]
    public class Price
    {

        [XmlElement(ElementName = "store", Namespace = "http://sp.softwork.pl/xsd/")]
        public string Store { get; set; }

        [XmlElement(ElementName = "product-id", Namespace = "http://sp.softwork.pl/xsd/")]
        public string Productid { get; set; }

        [XmlElement(ElementName = "price-id", Namespace = "http://sp.softwork.pl/xsd/")]
        public string Priceid { get; set; }

        /// <summary>
        /// The inner element shares the name price with its parent, and C# forbids a member named
        /// like its enclosing type, so the property is PriceSub while XmlElement keeps the element
        /// name.
        /// </summary>
        [XmlElement(ElementName = "price", Namespace = "http://sp.softwork.pl/xsd/")]
        public string PriceSub { get; set; }

        /// <summary>
        /// Previous price and tax-included stay text with no number or boolean parsing, so values
        /// such as true, 1 or yes all pass through unchanged.
        /// </summary>
        [XmlElement(ElementName = "price-previous", Namespace = "http://sp.softwork.pl/xsd/")]
        public string Priceprevious { get; set; }

        [XmlElement(ElementName = "tax-included", Namespace = "http://sp.softwork.pl/xsd/")]
        public string Taxincluded { get; set; }
    }

    [XmlRoot(ElementName = "prices", Namespace = "http://sp.softwork.pl/xsd/")]
    public class Prices
    {

        /// <summary>
        /// Holds one Price object only, not a list as Items and Articles do.
        /// </summary>
        [XmlElement(ElementName = "price", Namespace = "http://sp.softwork.pl/xsd/")]
        public Price Price { get; set; }
    }

    [XmlRoot(ElementName = "tax", Namespace = "http://sp.softwork.pl/xsd/")]
    public class Tax
    {

        [XmlElement(ElementName = "tax-name", Namespace = "http://sp.softwork.pl/xsd/")]
        public string Taxname { get; set; }

        /// <summary>
        /// All Tax values are strings, so rates and totals are kept exactly as written, including
        /// any comma separators, and must be converted before arithmetic.
        /// </summary>
        [XmlElement(ElementName = "tax-rate", Namespace = "http://sp.softwork.pl/xsd/")]
        public string Taxrate { get; set; }

        [XmlElement(ElementName = "total-without-tax", Namespace = "http://sp.softwork.pl/xsd/")]
        public string Totalwithouttax { get; set; }

        [XmlElement(ElementName = "tax-amount", Namespace = "http://sp.softwork.pl/xsd/")]
        public string Taxamount { get; set; }

        [XmlElement(ElementName = "total-with-tax", Namespace = "http://sp.softwork.pl/xsd/")]
        public string Totalwithtax { get; set; }
    }

    [XmlRoot(ElementName = "total-tax-details", Namespace = "http://sp.softwork.pl/xsd/")]
    public class Totaltaxdetails
    {

        /// <summary>
        /// Holds one Tax entry for each tax element, in document order; an empty total-tax-details
        /// yields no entries.
        /// </summary>
        [XmlElement(ElementName = "tax", Namespace = "http://sp.softwork.pl/xsd/")]
        public List<Tax> Tax { get; set; }
    }

    [XmlRoot(ElementName = "invoice", Namespace = "http://sp.softwork.pl/xsd/")]
    public class Invoice
    {

        [XmlElement(ElementName = "header", Namespace = "http://sp.softwork.pl/xsd/")]
        public Header Header { get; set; }

        [XmlElement(ElementName = "items", Namespace = "http://sp.softwork.pl/xsd/")]
        public Items Items { get; set; }

        [XmlElement(ElementName = "articles", Namespace = "http://sp.softwork.pl/xsd/")]
        public Articles Articles { get; set; }

        [XmlElement(ElementName = "prices", Namespace = "http://sp.softwork.pl/xsd/")]
        public Prices Prices { get; set; }

        [XmlElement(ElementName = "total-tax-details", Namespace = "http://sp.softwork.pl/xsd/")]
        public Totaltaxdetails Totaltaxdetails { get; set; }
    }

    [XmlRoot(ElementName = "docs", Namespace = "http://sp.softwork.pl/xsd/")]
    public class Softwork
    {

        /// <summary>
        /// Holds a single invoice. Its XmlRoot name docs must match the document's top element when
        /// this type is handed to XmlSerializer.
        /// </summary>
        [XmlElement(ElementName = "invoice", Namespace = "http://sp.softwork.pl/xsd/")]
        public Invoice Invoice { get; set; }

        [XmlAttribute(AttributeName = "xmlns")]
        public string Xmlns { get; set; }
    }

}
