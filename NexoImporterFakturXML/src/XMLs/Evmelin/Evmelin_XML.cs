/*
 * Maps an invoice export document onto objects for XmlSerializer. The root is an <invoices>
 * element with a type attribute and any number of <invoice> children, each bound to an Invoice
 * whose properties match the hyphenated child element names exactly. Text-only elements land in
 * string properties with no parsing, so dates, amounts and codes arrive as raw text and any
 * conversion happens in the code that reads them. The remaining elements are bound to class-typed
 * properties, and their content is read through those types. Deserialization fills each object in
 * one pass; nothing here validates, defaults or links values between properties.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace NexoImporterFakturXML.XMLs.Evmelin
{
    /// <summary>
    /// When Invoice is itself the document root, XmlRoot makes the serializer expect an
    /// &lt;invoice&gt; element. When it is read as an item of Invoices, the name comes from the
    /// XmlElement on that list instead. A child element whose name matches no property here is
    /// skipped rather than failing the read, and a property whose element is absent stays null.
    /// </summary>
    [XmlRoot(ElementName = "invoice")]
    public class Invoice
    {
        /// <summary>
        /// Typed as a class rather than string, so the &lt;id&gt; element is deserialized into an
        /// Id object. The same holds for every class-typed property below, each of which stays null
        /// when its element is missing.
        /// </summary>
        [XmlElement(ElementName = "id")]
        public Id Id { get; set; }

        [XmlElement(ElementName = "user-id")]
        public Userid Userid { get; set; }

        [XmlElement(ElementName = "app")]
        public App App { get; set; }

        /// <summary>
        /// Names are matched exactly and case-sensitively, so &lt;number&gt; binds here but
        /// &lt;Number&gt; would not. An empty &lt;number/&gt; gives an empty string, and a missing
        /// one gives null.
        /// </summary>
        [XmlElement(ElementName = "number")]
        public string Number { get; set; }

        [XmlElement(ElementName = "place")]
        public string Place { get; set; }

        /// <summary>
        /// Kept as the raw element text with no date format checked here. A consumer that needs a
        /// DateTime must parse it and handle text that does not parse.
        /// </summary>
        [XmlElement(ElementName = "sell-date")]
        public string Selldate { get; set; }

        [XmlElement(ElementName = "payment-type")]
        public string Paymenttype { get; set; }

        /// <summary>
        /// price-net and price-gross are class-typed while currency is a plain string. Any
        /// arithmetic or currency handling between them is left to whatever reads this object.
        /// </summary>
        [XmlElement(ElementName = "price-net")]
        public Pricenet Pricenet { get; set; }

        [XmlElement(ElementName = "price-gross")]
        public Pricegross Pricegross { get; set; }

        [XmlElement(ElementName = "currency")]
        public string Currency { get; set; }

        [XmlElement(ElementName = "status")]
        public string Status { get; set; }

        [XmlElement(ElementName = "description")]
        public string Description { get; set; }

        /// <summary>
        /// The seller-* block is all strings, so tax number, address and contact values keep the
        /// source text as read, with no normalization in this class.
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

        /// <summary>
        /// The buyer-* fields are split between types. Name, tax number, address, email and phone
        /// are strings, while buyer-www, buyer-fax, buyer-bank, buyer-bank-account and
        /// buyer-company are class-typed.
        /// </summary>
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

        /// <summary>
        /// buyer-first-name is read here and buyer-last-name much further down. The serializer
        /// fills them independently, so a full name must be assembled by the caller.
        /// </summary>
        [XmlElement(ElementName = "buyer-first-name")]
        public string Buyerfirstname { get; set; }

        [XmlElement(ElementName = "buyer-country")]
        public string Buyercountry { get; set; }

        [XmlElement(ElementName = "created-at")]
        public Createdat Createdat { get; set; }

        [XmlElement(ElementName = "updated-at")]
        public Updatedat Updatedat { get; set; }

        [XmlElement(ElementName = "token")]
        public string Token { get; set; }

        [XmlElement(ElementName = "buyer-email")]
        public string Buyeremail { get; set; }

        [XmlElement(ElementName = "buyer-www")]
        public Buyerwww Buyerwww { get; set; }

        [XmlElement(ElementName = "buyer-fax")]
        public Buyerfax Buyerfax { get; set; }

        [XmlElement(ElementName = "buyer-phone")]
        public string Buyerphone { get; set; }

        /// <summary>
        /// kind, pattern and status are free text here. No enumeration restricts their values, so
        /// any text in the element is accepted as is.
        /// </summary>
        [XmlElement(ElementName = "kind")]
        public string Kind { get; set; }

        [XmlElement(ElementName = "pattern")]
        public string Pattern { get; set; }

        [XmlElement(ElementName = "pattern-nr")]
        public Patternnr Patternnr { get; set; }

        [XmlElement(ElementName = "pattern-nr-m")]
        public Patternnrm Patternnrm { get; set; }

        [XmlElement(ElementName = "pattern-nr-d")]
        public Patternnrd Patternnrd { get; set; }

        [XmlElement(ElementName = "client-id")]
        public Clientid Clientid { get; set; }

        [XmlElement(ElementName = "payment-to")]
        public Paymentto Paymentto { get; set; }

        [XmlElement(ElementName = "paid")]
        public Paid Paid { get; set; }

        [XmlElement(ElementName = "seller-bank-account-id")]
        public Sellerbankaccountid Sellerbankaccountid { get; set; }

        /// <summary>
        /// lang is plain text and plays no part in how the date or amount strings in this class are
        /// read.
        /// </summary>
        [XmlElement(ElementName = "lang")]
        public string Lang { get; set; }

        [XmlElement(ElementName = "issue-date")]
        public Issuedate Issuedate { get; set; }

        [XmlElement(ElementName = "price-tax")]
        public Pricetax Pricetax { get; set; }

        [XmlElement(ElementName = "department-id")]
        public Departmentid Departmentid { get; set; }

        [XmlElement(ElementName = "correction")]
        public Correction Correction { get; set; }

        [XmlElement(ElementName = "buyer-note")]
        public string Buyernote { get; set; }

        [XmlElement(ElementName = "additional-info-desc")]
        public string Additionalinfodesc { get; set; }

        [XmlElement(ElementName = "additional-info")]
        public Additionalinfo Additionalinfo { get; set; }

        [XmlElement(ElementName = "product-cache")]
        public string Productcache { get; set; }

        [XmlElement(ElementName = "buyer-last-name")]
        public string Buyerlastname { get; set; }

        [XmlElement(ElementName = "from-invoice-id")]
        public Frominvoiceid Frominvoiceid { get; set; }

        [XmlElement(ElementName = "oid")]
        public string Oid { get; set; }

        [XmlElement(ElementName = "discount")]
        public Discount Discount { get; set; }

        [XmlElement(ElementName = "show-discount")]
        public Showdiscount Showdiscount { get; set; }

        [XmlElement(ElementName = "sent-time")]
        public Senttime Senttime { get; set; }

        [XmlElement(ElementName = "print-time")]
        public Printtime Printtime { get; set; }

        [XmlElement(ElementName = "recurring-id")]
        public Recurringid Recurringid { get; set; }

        [XmlElement(ElementName = "tax2-visible")]
        public Tax2visible Tax2visible { get; set; }

        [XmlElement(ElementName = "warehouse-id")]
        public Warehouseid Warehouseid { get; set; }

        [XmlElement(ElementName = "paid-date")]
        public Paiddate Paiddate { get; set; }

        [XmlElement(ElementName = "product-id")]
        public Productid Productid { get; set; }

        [XmlElement(ElementName = "issue-year")]
        public Issueyear Issueyear { get; set; }

        [XmlElement(ElementName = "internal-note")]
        public string Internalnote { get; set; }

        /// <summary>
        /// invoice-id is bound separately from id at the top and from from-invoice-id, so each is
        /// filled from its own element only.
        /// </summary>
        [XmlElement(ElementName = "invoice-id")]
        public Invoiceid Invoiceid { get; set; }

        [XmlElement(ElementName = "invoice-template-id")]
        public Invoicetemplateid Invoicetemplateid { get; set; }

        [XmlElement(ElementName = "description-long")]
        public string Descriptionlong { get; set; }

        [XmlElement(ElementName = "buyer-tax-no-kind")]
        public Buyertaxnokind Buyertaxnokind { get; set; }

        [XmlElement(ElementName = "seller-tax-no-kind")]
        public Sellertaxnokind Sellertaxnokind { get; set; }

        [XmlElement(ElementName = "description-footer")]
        public string Descriptionfooter { get; set; }

        /// <summary>
        /// sell-date-kind and payment-to-kind are plain strings whose values are not interpreted
        /// here. The serializer fills them apart from sell-date and payment-to, with nothing tying
        /// each pair together.
        /// </summary>
        [XmlElement(ElementName = "sell-date-kind")]
        public string Selldatekind { get; set; }

        [XmlElement(ElementName = "payment-to-kind")]
        public string Paymenttokind { get; set; }

        [XmlElement(ElementName = "exchange-currency")]
        public Exchangecurrency Exchangecurrency { get; set; }

        [XmlElement(ElementName = "discount-kind")]
        public string Discountkind { get; set; }

        [XmlElement(ElementName = "income")]
        public Income Income { get; set; }

        [XmlElement(ElementName = "from-api")]
        public Fromapi Fromapi { get; set; }

        [XmlElement(ElementName = "category-id")]
        public Categoryid Categoryid { get; set; }

        [XmlElement(ElementName = "warehouse-document-id")]
        public Warehousedocumentid Warehousedocumentid { get; set; }

        [XmlElement(ElementName = "exchange-kind")]
        public string Exchangekind { get; set; }

        /// <summary>
        /// exchange-rate and exchange-rate-den further down are separate class-typed values, as are
        /// exchange-currency-rate and its -den counterpart. Combining either pair into one rate is
        /// up to the code that reads the invoice.
        /// </summary>
        [XmlElement(ElementName = "exchange-rate")]
        public Exchangerate Exchangerate { get; set; }

        [XmlElement(ElementName = "use-delivery-address")]
        public Usedeliveryaddress Usedeliveryaddress { get; set; }

        /// <summary>
        /// delivery-address is filled whatever use-delivery-address holds. Choosing between it and
        /// the buyer address is left to the caller.
        /// </summary>
        [XmlElement(ElementName = "delivery-address")]
        public string Deliveryaddress { get; set; }

        [XmlElement(ElementName = "accounting-kind")]
        public Accountingkind Accountingkind { get; set; }

        [XmlElement(ElementName = "buyer-person")]
        public string Buyerperson { get; set; }

        [XmlElement(ElementName = "buyer-bank-account")]
        public Buyerbankaccount Buyerbankaccount { get; set; }

        [XmlElement(ElementName = "buyer-bank")]
        public Buyerbank Buyerbank { get; set; }

        [XmlElement(ElementName = "buyer-mass-payment-code")]
        public Buyermasspaymentcode Buyermasspaymentcode { get; set; }

        [XmlElement(ElementName = "exchange-note")]
        public string Exchangenote { get; set; }

        [XmlElement(ElementName = "buyer-company")]
        public Buyercompany Buyercompany { get; set; }

        [XmlElement(ElementName = "show-attachments")]
        public Showattachments Showattachments { get; set; }

        [XmlElement(ElementName = "exchange-currency-rate")]
        public Exchangecurrencyrate Exchangecurrencyrate { get; set; }

        [XmlElement(ElementName = "has-attachments")]
        public Hasattachments Hasattachments { get; set; }

        [XmlElement(ElementName = "exchange-date")]
        public Exchangedate Exchangedate { get; set; }

        [XmlElement(ElementName = "attachments-count")]
        public Attachmentscount Attachmentscount { get; set; }

        [XmlElement(ElementName = "delivery-date")]
        public Deliverydate Deliverydate { get; set; }

        [XmlElement(ElementName = "fiscal-status")]
        public Fiscalstatus Fiscalstatus { get; set; }

        [XmlElement(ElementName = "use-moss")]
        public Usemoss Usemoss { get; set; }

        [XmlElement(ElementName = "transaction-date")]
        public Transactiondate Transactiondate { get; set; }

        [XmlElement(ElementName = "email-status")]
        public Emailstatus Emailstatus { get; set; }

        [XmlElement(ElementName = "exclude-from-stock-level")]
        public Excludefromstocklevel Excludefromstocklevel { get; set; }

        [XmlElement(ElementName = "exclude-from-accounting")]
        public Excludefromaccounting Excludefromaccounting { get; set; }

        [XmlElement(ElementName = "exchange-rate-den")]
        public Exchangerateden Exchangerateden { get; set; }

        [XmlElement(ElementName = "exchange-currency-rate-den")]
        public Exchangecurrencyrateden Exchangecurrencyrateden { get; set; }

        [XmlElement(ElementName = "accounting-scheme")]
        public Accountingscheme Accountingscheme { get; set; }

        [XmlElement(ElementName = "exchange-difference")]
        public Exchangedifference Exchangedifference { get; set; }

        [XmlElement(ElementName = "not-cost")]
        public Notcost Notcost { get; set; }

        [XmlElement(ElementName = "reverse-charge")]
        public Reversecharge Reversecharge { get; set; }

        [XmlElement(ElementName = "issuer")]
        public Issuer Issuer { get; set; }

        [XmlElement(ElementName = "use-issuer")]
        public Useissuer Useissuer { get; set; }

        [XmlElement(ElementName = "cancelled")]
        public Cancelled Cancelled { get; set; }

        [XmlElement(ElementName = "recipient-id")]
        public Recipientid Recipientid { get; set; }

        [XmlElement(ElementName = "recipient-name")]
        public string Recipientname { get; set; }

        [XmlElement(ElementName = "test")]
        public Test Test { get; set; }

        [XmlElement(ElementName = "discount-net")]
        public Discountnet Discountnet { get; set; }

        [XmlElement(ElementName = "approval-status")]
        public Approvalstatus Approvalstatus { get; set; }

        [XmlElement(ElementName = "accounting-vat-tax-date")]
        public Accountingvattaxdate Accountingvattaxdate { get; set; }

        [XmlElement(ElementName = "accounting-income-tax-date")]
        public Accountingincometaxdate Accountingincometaxdate { get; set; }

        [XmlElement(ElementName = "accounting-other-tax-date")]
        public Accountingothertaxdate Accountingothertaxdate { get; set; }

        [XmlElement(ElementName = "accounting-status")]
        public Accountingstatus Accountingstatus { get; set; }

        [XmlElement(ElementName = "normalized-number")]
        public Normalizednumber Normalizednumber { get; set; }

        [XmlElement(ElementName = "na-tax-kind")]
        public string Nataxkind { get; set; }

        [XmlElement(ElementName = "issued-to-receipt")]
        public Issuedtoreceipt Issuedtoreceipt { get; set; }

        [XmlElement(ElementName = "buyer-mobile-phone")]
        public string Buyermobilephone { get; set; }

        /// <summary>
        /// split-payment is a string, unlike paid, cancelled and test, which are class-typed, so
        /// its text is passed through unconverted.
        /// </summary>
        [XmlElement(ElementName = "split-payment")]
        public string Splitpayment { get; set; }

        [XmlElement(ElementName = "gtu-codes")]
        public Gtucodes Gtucodes { get; set; }

        [XmlElement(ElementName = "procedure-designations")]
        public Proceduredesignations Proceduredesignations { get; set; }

        /// <summary>
        /// The line items come through the class-typed positions element rather than as a list
        /// directly on Invoice.
        /// </summary>
        [XmlElement(ElementName = "positions")]
        public Positions Positions { get; set; }
    }

    /// <summary>
    /// Root type for a file holding several invoices. The serializer expects an &lt;invoices&gt;
    /// element and fills the list from its &lt;invoice&gt; children.
    /// </summary>
    [XmlRoot(ElementName = "invoices")]
    public class Invoices
    {
        /// <summary>
        /// XmlElement on a List makes each &lt;invoice&gt; child a list item placed directly under
        /// &lt;invoices&gt;, with no wrapper element, and the items keep document order.
        /// </summary>
        [XmlElement(ElementName = "invoice")]
        public List<Invoice> Invoice { get; set; }
        /// <summary>
        /// Read from the root element's type attribute as raw text. Nothing in this class checks or
        /// acts on its value.
        /// </summary>
        [XmlAttribute(AttributeName = "type")]
        public string Type { get; set; }
    }
}
