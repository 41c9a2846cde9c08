/*
 * Binds the invoice header record, keeping every value as the raw string XmlSerializer reads. Four
 * money totals also get a decimal? companion property that parses the raw string on each read and
 * writes back into it on set. The raw string is the only stored state, so the XML text and the
 * decimal view always agree. Callers that need numbers use the ...Field properties. Callers that
 * pass values through unchanged use the strings.
 */
using System.Globalization;
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.OasisInvoice;
[XmlRoot(ElementName = "Header")]
public class Header
{
    [XmlElement(ElementName = "TransactionType")]
    public string TransactionType { get; set; }
    [XmlElement(ElementName = "ReasonCode")]
    public string ReasonCode { get; set; }
    [XmlElement(ElementName = "InvoiceNumber")]
    public string InvoiceNumber { get; set; }
    [XmlElement(ElementName = "DateOfIssue")]
    public string DateOfIssue { get; set; }
    [XmlElement(ElementName = "DateOfDespatch")]
    public string DateOfDespatch { get; set; }
    [XmlElement(ElementName = "PaymentDueDate")]
    public string PaymentDueDate { get; set; }
    [XmlElement(ElementName = "CustomerOrderRef")]
    public string CustomerOrderRef { get; set; }
    [XmlElement(ElementName = "CurrencyCode")]
    public string CurrencyCode { get; set; }
    [XmlElement(ElementName = "InvoiceNetAmount")]
    public string InvoiceNetAmount { get; set; }
    /// <summary>
    /// XmlIgnore keeps the serializer from writing or reading this computed value as a second
    /// element next to InvoiceNetAmount.
    /// </summary>
    [XmlIgnore]
    public decimal? InvoiceNetAmountField
    {
        // Commas are turned into dots before an invariant-culture parse, so "1250,40" and
        // "1250.40" both give 1250.40. Null, empty or non-numeric text gives null instead of
        // throwing.
        get => decimal.TryParse(InvoiceNetAmount?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out var res) ? res : null;
        // decimal.ToString() follows the current culture and may write a comma, which the getter
        // reads back through its Replace. Setting null stores an empty string, which the getter
        // turns back into null.
        set => InvoiceNetAmount = value.ToString();
    }
    [XmlElement(ElementName = "InvoiceVatAmount")]
    public string InvoiceVatAmount { get; set; }
    [XmlIgnore]
    public decimal? InvoiceVatAmountField
    {
        // Same parse as the net amount: "230,00" becomes 230.00, and unparsable or missing text
        // becomes null.
        get => decimal.TryParse(InvoiceVatAmount?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out var res) ? res : null;
        set => InvoiceVatAmount = value.ToString();
    }
    /// <summary>
    /// Unlike the amounts around it, this one has no decimal companion, so callers must parse it
    /// themselves.
    /// </summary>
    [XmlElement(ElementName = "InvoiceChargesAmount")]
    public string InvoiceChargesAmount { get; set; }
    [XmlElement(ElementName = "InvoiceGrossAmount")]
    public string InvoiceGrossAmount { get; set; }
    [XmlIgnore]
    public decimal? InvoiceGrossAmountField
    {
        // Same comma-to-dot invariant parse as the other totals, so a gross value of "1480,40"
        // reads as 1480.40.
        get => decimal.TryParse(InvoiceGrossAmount?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out var res) ? res : null;
        set => InvoiceGrossAmount = value.ToString();
    }
    [XmlElement(ElementName = "NumberOfInvoiceLines")]
    public string NumberOfInvoiceLines { get; set; }
    [XmlElement(ElementName = "XRefDocument")]
    public string XRefDocument { get; set; }
    [XmlElement(ElementName = "OrderReturnNumber")]
    public string OrderReturnNumber { get; set; }
    [XmlElement(ElementName = "OrderDate")]
    public string OrderDate { get; set; }
    [XmlElement(ElementName = "VATStatement")]
    public string VATStatement { get; set; }
    [XmlElement(ElementName = "OrgCode")]
    public string OrgCode { get; set; }
    [XmlElement(ElementName = "ExchangeRate")]
    public string ExchangeRate { get; set; }
    [XmlElement(ElementName = "SourceCurrency")]
    public string SourceCurrency { get; set; }
    [XmlElement(ElementName = "Filler")]
    public string Filler { get; set; }
    [XmlAttribute(AttributeName = "RecordType")]
    public string RecordType { get; set; }
}
