/*
 * Maps one <order_item> element onto raw strings with XmlIgnore'd typed views: quantity and price
 * as decimals and the buy date as a nullable DateTime. Each view is parsed from its string on
 * every read and written back on set.
 */
namespace NexoImporterFakturXML.XMLs.Baselinker;

using System.Globalization;
using System.Xml.Serialization;

[XmlRoot(ElementName = "order_item")]
public class Order_item
{
    [XmlElement(ElementName = "order_item_product_id")]
    public string? Order_item_product_id { get; set; }

    [XmlElement(ElementName = "order_item_auction_name")]
    public string? Order_item_auction_name { get; set; }

    [XmlElement(ElementName = "order_item_quantity")]
    public string? Order_item_quantity { get; set; }

    /// <summary>
    /// Comma or dot both work as the separator, so "3,00" gives 3.00. Null or bad text reads as
    /// zero, so a missing quantity looks the same as a zero one.
    /// </summary>
    [XmlIgnore]
    public decimal Order_item_quantityField {
        get {
            if ( decimal.TryParse(Order_item_quantity?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal value) ) {
                return value;
            }

            return decimal.Zero;
        }
        set => Order_item_quantity = Convert.ToString(value);
    }

    [XmlElement(ElementName = "order_item_price")]
    public string? Order_item_price { get; set; }

    [XmlIgnore]
    public decimal Order_item_priceField {
        get {
            if ( decimal.TryParse(Order_item_price?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal value) ) {
                return value;
            }

            return decimal.Zero;
        }
        set => Order_item_price = Convert.ToString(value);
    }

    [XmlElement(ElementName = "order_item_currency")]
    public string? Order_item_currency { get; set; }

    [XmlElement(ElementName = "order_item_vat")]
    public string? Order_item_vat { get; set; }

    [XmlElement(ElementName = "order_item_weight")]
    public string? Order_item_weight { get; set; }

    [XmlElement(ElementName = "order_item_buy_date")]
    public string? Order_item_buy_date { get; set; }

    /// <summary>
    /// Unlike the decimal views, a missing or unparsable date gives null. Parsing follows the
    /// current culture, so the same text can read differently under other regional settings.
    /// </summary>
    [XmlIgnore]
    public DateTime? Order_item_buy_dateField {
        get {
            if ( DateTime.TryParse(Order_item_buy_date, out DateTime value) ) {
                return value;
            }

            return null;
        }
        set => Order_item_buy_date = Convert.ToString(value);
    }
}
