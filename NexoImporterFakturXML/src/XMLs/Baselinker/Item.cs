/*
 * Maps one <item> line onto raw string members. XmlIgnore'd decimal views for quantity, gross
 * price and tax rate parse the stored text on each read and write back into it on set.
 */
namespace NexoImporterFakturXML.XMLs.Baselinker;

using System.Globalization;
using System.Xml.Serialization;

[XmlRoot(ElementName = "item")]
public class Item
{
    [XmlElement(ElementName = "item_name")]
    public string? Item_name { get; set; }

    [XmlElement(ElementName = "item_sku")]
    public string? Item_sku { get; set; }

    [XmlElement(ElementName = "item_quantity")]
    public string? Item_quantity { get; set; }

    /// <summary>
    /// Either a comma or a dot is accepted as the decimal separator, so "2,5" gives 2.5.
    /// NumberStyles.Number also accepts a leading sign and surrounding spaces, and null or
    /// unparsable text reads as zero.
    /// </summary>
    [XmlIgnore]
    public decimal Item_quantityField {
        get {
            if ( decimal.TryParse(Item_quantity?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal value) ) {
                return value;
            }

            return decimal.Zero;
        }
        set => Item_quantity = Convert.ToString(value);
    }

    [XmlElement(ElementName = "item_price_brutto")]
    public string? Item_price_brutto { get; set; }

    [XmlIgnore]
    public decimal Item_price_bruttoField {
        get {
            if ( decimal.TryParse(Item_price_brutto?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal value) ) {
                return value;
            }

            return decimal.Zero;
        }
        set => Item_price_brutto = Convert.ToString(value);
    }

    [XmlElement(ElementName = "item_tax_rate")]
    public string? Item_tax_rate { get; set; }

    [XmlIgnore]
    public decimal Item_tax_rateField {
        get {
            if ( decimal.TryParse(Item_tax_rate?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal value) ) {
                return value;
            }

            return decimal.Zero;
        }
        set => Item_tax_rate = Convert.ToString(value);
    }

    /// <summary>
    /// Item_tax has no typed view and stays raw text.
    /// </summary>
    [XmlElement(ElementName = "item_tax")]
    public string? Item_tax { get; set; }
}
