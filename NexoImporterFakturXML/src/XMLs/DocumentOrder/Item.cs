/*
 * Maps one Item line under OrderDetail. Each numeric element is kept twice: the string property is
 * what XmlSerializer reads and writes, and the matching Field property, marked XmlIgnore, parses
 * that string into a decimal on every get and writes a decimal back into it on set. The Field
 * properties store nothing of their own, so the two forms cannot drift apart.
 */
using System;
using System.Globalization;
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.DocumentOrder
{
    [XmlRoot(ElementName = "Item")]
    public class Item
    {
        [XmlElement(ElementName = "EAN")]
        public string? EAN { get; set; }
        [XmlElement(ElementName = "BuyerItemNum")]
        public string? BuyerItemNum { get; set; }

        [XmlElement(ElementName = "SellerItemID")]
        public string? SellerItemID { get; set; }

        [XmlElement(ElementName = "BuyerItemID")]
        public string? BuyerItemID { get; set; }

        [XmlElement(ElementName = "Name")]
        public string? Name { get; set; }

        [XmlElement(ElementName = "QuantityValue")]
        public string? QuantityValue { get; set; }
        [XmlIgnore]
        public decimal QuantityValueField
        {
            // A comma becomes a dot before the invariant-culture parse, so "12,50" and "12.50"
            // both give 12.50. Null, empty or non-numeric text gives 0, so a 0 here can mean
            // either a missing value or a real zero.
            get => decimal.TryParse(QuantityValue?.Replace(',', '.'), NumberStyles.Number, CultureInfo.InvariantCulture, out var result) ?
                result
                : 0;
            // The setter formats with the current culture, which may write a comma; the getter
            // still accepts that text because it turns commas into dots.
            set => QuantityValue = value.ToString();
        }


        [XmlElement(ElementName = "UnitOfMeasure")]
        public string? UnitOfMeasure { get; set; }

        [XmlElement(ElementName = "UnitPriceValue")]
        public string? UnitPriceValue { get; set; }
        [XmlIgnore]
        public decimal UnitPriceValueField
        {
            get => decimal.TryParse(UnitPriceValue?.Replace(',', '.'), NumberStyles.Number, CultureInfo.InvariantCulture, out var result) ?
                result
                : 0;
            set => UnitPriceValue = value.ToString();
        }

        [XmlElement(ElementName = "UnitDiscountedPriceValue")]
        public string? UnitDiscountedPriceValue { get; set; }
        [XmlIgnore]
        public decimal UnitDiscountedPriceValueField
        {
            get => decimal.TryParse(UnitDiscountedPriceValue?.Replace(',', '.'), NumberStyles.Number, CultureInfo.InvariantCulture, out var result) ?
                result
                : 0;
            set => UnitDiscountedPriceValue = value.ToString();
        }
        [XmlElement(ElementName = "PacketContentQuantity")]
        public string? PacketContentQuantity { get; set; }
        [XmlIgnore]
        public decimal PacketContentQuantityField
        {
            get => decimal.TryParse(PacketContentQuantity?.Replace(',', '.'), NumberStyles.Number, CultureInfo.InvariantCulture, out var result) ?
                result
                : 0;
            set => PacketContentQuantity = value.ToString();
        }
        [XmlElement(ElementName = "Description")]
        public string? Description { get; set; }

    }
}
