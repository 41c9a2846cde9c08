/*
 * Binds one invoice line record, keeping every field as the raw string XmlSerializer reads.
 * Quantity, VAT rate, unit price, invoice price and line total also get decimal? companions. Each
 * companion parses the string on every read, accepting comma or dot as the decimal mark and giving
 * null when the text is missing or unparsable. Setting a companion rewrites the raw string, which
 * stays the only stored state. Other numeric-looking fields, such as discounts and weight, have no
 * companion and are left for callers to parse.
 */
using System.Globalization;
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.OasisInvoice;
[XmlRoot(ElementName = "Line")]
public class Line
{
    [XmlElement(ElementName = "LineNumber")]
    public string LineNumber { get; set; }
    [XmlElement(ElementName = "OrderNumber")]
    public string OrderNumber { get; set; }
    [XmlElement(ElementName = "OrderLineNumber")]
    public string OrderLineNumber { get; set; }
    [XmlElement(ElementName = "OrderDate")]
    public string OrderDate { get; set; }
    [XmlElement(ElementName = "OrderCategory")]
    public string OrderCategory { get; set; }
    [XmlElement(ElementName = "CustomerOrderRef")]
    public string CustomerOrderRef { get; set; }
    [XmlElement(ElementName = "CustomerOrderLineRef")]
    public string CustomerOrderLineRef { get; set; }
    [XmlElement(ElementName = "CaseNumber")]
    public string CaseNumber { get; set; }
    [XmlElement(ElementName = "PartNumberSupplied")]
    public string PartNumberSupplied { get; set; }
    [XmlElement(ElementName = "PartDescription")]
    public string PartDescription { get; set; }
    [XmlElement(ElementName = "QuantitySent")]
    public string QuantitySent { get; set; }
    /// <summary>
    /// XmlIgnore stops the serializer from emitting this computed value as an extra element.
    /// </summary>
    [XmlIgnore]
    public decimal? QuantitySentField
    {
        // "3,000" becomes "3.000" and parses as 3. Null, empty or non-numeric text yields null
        // instead of an exception.
        get => decimal.TryParse(QuantitySent?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out var res) ? res : null;
        // Setting null writes an empty string. A non-null value is written with the current
        // culture's decimal mark, which the getter reads back.
        set => QuantitySent = value.ToString();
    }
    [XmlElement(ElementName = "QuantityToFollow")]
    public string QuantityToFollow { get; set; }
    [XmlElement(ElementName = "PartNumberOrdered")]
    public string PartNumberOrdered { get; set; }
    [XmlElement(ElementName = "UnitOfSale")]
    public string UnitOfSale { get; set; }
    [XmlElement(ElementName = "VATCode")]
    public string VATCode { get; set; }
    [XmlElement(ElementName = "VATRate")]
    public string VATRate { get; set; }
    [XmlIgnore]
    public decimal? VATRateField
    {
        // A rate text of "23,00" parses as 23.00. The value is returned as given, with no scaling
        // to a fraction.
        get => decimal.TryParse(VATRate?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out var res) ? res : null;
        set => VATRate = value.ToString();
    }
    [XmlElement(ElementName = "PricingMethod")]
    public string PricingMethod { get; set; }
    [XmlElement(ElementName = "PricingCode")]
    public string PricingCode { get; set; }
    [XmlElement(ElementName = "UnitPrice")]
    public string UnitPrice { get; set; }
    [XmlIgnore]
    public decimal? UnitPriceField
    {
        // Same comma-tolerant invariant parse: "12,5" reads as 12.5.
        get => decimal.TryParse(UnitPrice?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out var res) ? res : null;
        set => UnitPrice = value.ToString();
    }
    [XmlElement(ElementName = "InvoicePrice")]
    public string InvoicePrice { get; set; }
    [XmlIgnore]
    public decimal? InvoicePriceField
    {
        // Parsed independently of UnitPrice, so the two can differ. Nothing here derives one from
        // the other.
        get => decimal.TryParse(InvoicePrice?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out var res) ? res : null;
        set => InvoicePrice = value.ToString();
    }
    [XmlElement(ElementName = "ChargeBonus")]
    public string ChargeBonus { get; set; }
    [XmlElement(ElementName = "DiscountPercentage")]
    public string DiscountPercentage { get; set; }
    [XmlElement(ElementName = "FixedDiscount")]
    public string FixedDiscount { get; set; }
    [XmlElement(ElementName = "SurchargePercentage")]
    public string SurchargePercentage { get; set; }
    [XmlElement(ElementName = "ExchangeSurchargeValue")]
    public string ExchangeSurchargeValue { get; set; }
    [XmlElement(ElementName = "LineVATValue")]
    public string LineVATValue { get; set; }
    [XmlElement(ElementName = "TotalLineValue")]
    public string TotalLineValue { get; set; }
    [XmlIgnore]
    public decimal? TotalLineValueField
    {
        // The line total is parsed as stored and is not checked against quantity times price.
        get => decimal.TryParse(TotalLineValue?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out var res) ? res : null;
        set => TotalLineValue = value.ToString();
    }
    /// <summary>
    /// The element name must match the incoming tag exactly as spelled, or the value stays null.
    /// </summary>
    [XmlElement(ElementName = "CounrtyOfOrigin")]
    public string CounrtyOfOrigin { get; set; }
    [XmlElement(ElementName = "UnitWeight")]
    public string UnitWeight { get; set; }
    [XmlElement(ElementName = "CommodityCode")]
    public string CommodityCode { get; set; }
    /// <summary>
    /// Declared as object rather than string, unlike the other Filler fields, so its content is not
    /// bound as plain text.
    /// </summary>
    [XmlElement(ElementName = "Filler")]
    public object Filler { get; set; }
    [XmlAttribute(AttributeName = "RecordType")]
    public string RecordType { get; set; }
}
