// Biblioteka modeli producenta (erpLinker_EDI_XML) - napisana na podstawie wywołań w NexoHelper i NexoImporterFakturXML.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Serialization;
using zenrilor.PreEncjeERP;

namespace erpLinker_EDI_XML
{
    /// <summary>
    /// Plik wymiany dokumentów programu (korzeń XML)
    /// </summary>
    public class ErpLinkerDocuments
    {
        /// <summary>
        /// Starts as an empty list, so an empty file and a file without documents both give zero
        /// documents.
        /// </summary>
        public List<EDocument> Documents { get; set; } = new List<EDocument>();
    }

    /// <summary>
    /// Dokument wymiany; daty są w XML tekstem, a właściwości ...Field to ich typowany widok
    /// </summary>
    public class EDocument
    {
        /// <summary>
        /// Nullable, so a document whose type is missing or unknown can be kept and handled by its
        /// caller.
        /// </summary>
        public EDocumentType? Type { get; set; }
        public int? Number { get; set; }
        public string NumberFull { get; set; }
        public string NumberExternal { get; set; }
        public string Category { get; set; }
        public string Subtitle { get; set; }
        public string Description { get; set; }
        public string Warehouse { get; set; }

        /// <summary>
        /// The dates are kept as raw text in the XML. The ...Field properties parse them on each
        /// read and format them on each write.
        /// </summary>
        public string CreationDate { get; set; }
        public string DeliveryDate { get; set; }
        public string PaymentDueDate { get; set; }

        /// <summary>
        /// Reads through PobierzDate, so text that is empty or in none of its formats gives
        /// DateTime.MinValue instead of failing.
        /// </summary>
        [XmlIgnore]
        public DateTime CreationDateField
        {
            get { return Funkcje.PobierzDate(CreationDate) ?? default(DateTime); }
            // The setter writes "yyyy-MM-ddTHH:mm:ss", one of the formats PobierzDate accepts, so
            // a value survives the round trip except for fractions of a second.
            set { CreationDate = NaTekst(value); }
        }

        [XmlIgnore]
        public DateTime? DeliveryDateField
        {
            // Unlike CreationDateField, this gives null for empty or unreadable text, and setting
            // null clears the text, because NaTekst returns null.
            get { return Funkcje.PobierzDate(DeliveryDate); }
            set { DeliveryDate = NaTekst(value); }
        }

        [XmlIgnore]
        public DateTime? PaymentDueDateField
        {
            get { return Funkcje.PobierzDate(PaymentDueDate); }
            set { PaymentDueDate = NaTekst(value); }
        }

        public string Currency { get; set; }
        public decimal? CurrencyExchangeRate { get; set; }
        public string PaymentTypeName { get; set; }
        public bool? CashMethod { get; set; }
        public bool? SplitPayment { get; set; }
        public EDocumentVatTransactionType? VatTransactionType { get; set; }
        public EMarginProcedureType MarginProcedureType { get; set; }
        public bool VAT_OSS { get; set; }
        public string VAT_OSS_ShippingStartCountry { get; set; }
        public string VAT_OSS_ShippingDeliveryCountry { get; set; }
        public string VAT_OSS_AdditionalInformation { get; set; }
        public string KSeF_ID { get; set; }
        /// <summary>
        /// Unlike the three dates above, this is a typed DateTime? handed to XmlSerializer
        /// directly, with no text form.
        /// </summary>
        public DateTime? KSeF_DateTitem { get; set; }

        public AddressData Buyer { get; set; }
        public AddressData Seller { get; set; }
        public AddressData Payer { get; set; }
        public AddressData Recipient { get; set; }
        public AddressData DeliveryAddress { get; set; }
        public Shipping Shipping { get; set; }

        /// <summary>
        /// Items and Summary are created up front, so a document that comes without them still has
        /// an empty list and zero totals.
        /// </summary>
        public List<DocumentItem> Items { get; set; } = new List<DocumentItem>();
        public DocumentSummary Summary { get; set; } = new DocumentSummary();

        private static string NaTekst(DateTime? data)
        {
            // Formats with the invariant culture so the separators do not depend on the machine.
            // The time zone and milliseconds are not written, and null stays null.
            return data?.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// Pozycja dokumentu wymiany
    /// </summary>
    public class DocumentItem
    {
        public EDocumentItemType? Type { get; set; }
        public string SKU { get; set; }
        public string EAN { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string UnitOfMeasure { get; set; }
        public string TaxCode { get; set; }
        public string PKWiU { get; set; }
        public string CodeCN { get; set; }
        public string CodeGTU { get; set; }
        public string Producer { get; set; }
        public string SerialNumber { get; set; }
        public string SeriesDescription { get; set; }
        public decimal Quantity { get; set; }
        public decimal? TaxRate { get; set; }
        public decimal? UnitPrice { get; set; }
        public decimal? UnitPriceAfterDiscount { get; set; }
        public decimal? UnitPriceWithTax { get; set; }
        public decimal? UnitPriceWithTaxAfterDiscount { get; set; }
        public decimal? Amount { get; set; }
        public decimal? AmountWithTax { get; set; }
        public decimal? UnitPurchaseCost { get; set; }
        public decimal Weight { get; set; }
        public decimal Height { get; set; }
        public decimal Width { get; set; }
        public decimal Depth { get; set; }
        public DateTime? ExpirationDate { get; set; }
        public bool IsOneTimeService { get; set; }
    }

    /// <summary>
    /// Dane strony dokumentu (nabywca, sprzedawca, płatnik, odbiorca) albo adres dostawy
    /// </summary>
    public class AddressData
    {
        public string CompanyName { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Street { get; set; }
        public string StreetNumber { get; set; }
        public string PostCode { get; set; }
        public string City { get; set; }
        public string Country { get; set; }
        public string Phone { get; set; }
        public string Email { get; set; }
        public string TaxID { get; set; }
        public string PESEL { get; set; }
        /// <summary>Symbol kontrahenta</summary>
        public string Reference { get; set; }
        public string InternalID { get; set; }
        public string BankAccount_Number { get; set; }
        public string BankAccount_Name { get; set; }
        public string BankAccount_BIC { get; set; }

        /// <summary>Czy nie podano żadnego pola</summary>
        public bool IsEmpty()
        {
            // True only when all 17 listed fields are null or whitespace. StreetNumber or a bank
            // account field alone is enough to make the address count as filled.
            return Array.TrueForAll(new[] { CompanyName, FirstName, LastName, Street, StreetNumber, PostCode, City, Country, Phone, Email,
                TaxID, PESEL, Reference, InternalID, BankAccount_Number, BankAccount_Name, BankAccount_BIC }, string.IsNullOrWhiteSpace);
        }
    }

    public class Shipping
    {
        public string Carrier { get; set; }
        public string TrackingCode { get; set; }
    }

    /// <summary>
    /// Podsumowanie dokumentu wymiany
    /// </summary>
    public class DocumentSummary
    {
        /// <summary>
        /// Totals start at 0 and are kept as given; nothing here checks that Subtotal plus Tax
        /// equals TotalWithTax.
        /// </summary>
        public decimal Subtotal { get; set; }
        public decimal Tax { get; set; }
        public decimal TotalWithTax { get; set; }
    }
}
