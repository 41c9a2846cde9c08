/*
 * Maps one <invoice> element onto a class for XmlSerializer, where every serialized member is
 * either raw text or a nested element object. XmlIgnore'd typed views sit beside some strings:
 * dates read back as nullable DateTime and the net and gross totals as decimal. Each view parses
 * its string again on every get, and setting a view overwrites that string, so the string is the
 * only stored value.
 */
namespace NexoImporterFakturXML.XMLs.Baselinker;

using System.Globalization;
using System.Xml.Serialization;

[XmlRoot(ElementName = "invoice")]
public class Invoice
{
    [XmlElement(ElementName = "no")]
    public string? No { get; set; }

    [XmlElement(ElementName = "invoice_number")]
    public string? Invoice_number { get; set; }

    [XmlElement(ElementName = "date_invoice")]
    public string? Date_invoice { get; set; }

    /// <summary>
    /// Parsed on each get with the current culture's date rules; a missing or unparsable date gives
    /// null instead of throwing.
    /// </summary>
    [XmlIgnore]
    public DateTime? Date_invoiceField {
        get {
            if ( DateTime.TryParse(Date_invoice, out DateTime value) ) {
                return value;
            }

            return null;
        }
        set => Date_invoice = Convert.ToString(value);
    }

    [XmlElement(ElementName = "date_sell")]
    public string? Date_sell { get; set; }

    [XmlIgnore]
    public DateTime? Date_sellField {
        get {
            if ( DateTime.TryParse(Date_sell, out DateTime value) ) {
                return value;
            }

            return null;
        }
        set => Date_sell = Convert.ToString(value);
    }

    [XmlElement(ElementName = "order_id")]
    public string? Order_id { get; set; }

    [XmlElement(ElementName = "shop_order_id")]
    public string? Shop_order_id { get; set; }

    [XmlElement(ElementName = "client_information")]
    public Client_information? Client_information { get; set; }

    [XmlElement(ElementName = "seller_information")]
    public Seller_information? Seller_information { get; set; }

    [XmlElement(ElementName = "items")]
    public Items? Items { get; set; }

    [XmlElement(ElementName = "order_items")]
    public Order_items? Order_items { get; set; }

    [XmlElement(ElementName = "payment")]
    public string? Payment { get; set; }

    [XmlElement(ElementName = "currency")]
    public string? Currency { get; set; }

    [XmlElement(ElementName = "currency_calc_rate")]
    public string? Currency_calc_rate { get; set; }

    [XmlElement(ElementName = "total_price_netto")]
    public string? Total_price_netto { get; set; }

    /// <summary>
    /// A comma becomes a dot before the invariant-culture parse, so "1234,50" and "1234.50" both
    /// give 1234.50. Null, empty or unparsable text gives zero, so a zero here may also mean the
    /// element was missing.
    /// </summary>
    [XmlIgnore]
    public decimal Total_price_nettoField {
        get {
            if ( decimal.TryParse(Total_price_netto?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal value) ) {
                return value;
            }

            return decimal.Zero;
        }
        // The setter writes text in the current culture, which may use a comma separator; the
        // getter's comma replacement reads either form back to the same value.
        set => Total_price_netto = Convert.ToString(value);
    }

    [XmlElement(ElementName = "tax")]
    public string? Tax { get; set; }

    [XmlElement(ElementName = "total_tax")]
    public string? Total_tax { get; set; }

    [XmlElement(ElementName = "total_price_brutto")]
    public string? Total_price_brutto { get; set; }

    [XmlIgnore]
    public decimal Total_price_bruttoField {
        get {
            if ( decimal.TryParse(Total_price_brutto?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal value) ) {
                return value;
            }

            return decimal.Zero;
        }
        set => Total_price_brutto = Convert.ToString(value);
    }
}
