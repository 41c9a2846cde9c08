/*
 * Holds one DocumentOrder2 order line as raw strings. Unlike the DocumentOrder Item, it has no
 * decimal helper, so OrderedQuantity comes back as text such as "12,5" and any code that reads it
 * must convert it.
 */
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.DocumentOrder2
{
    [XmlRoot(ElementName = "Line-Item")]
    public class LineItem
    {
        [XmlElement(ElementName = "LineNumber")]
        public string? LineNumber { get; set; }
        [XmlElement(ElementName = "EAN")]
        public string? EAN { get; set; }
        [XmlElement(ElementName = "SupplierItemCode")]
        public string? SupplierItemCode { get; set; }
        [XmlElement(ElementName = "ItemDescription")]
        public string? ItemDescription { get; set; }
        [XmlElement(ElementName = "OrderedQuantity")]
        public string? OrderedQuantity { get; set; }
        [XmlElement(ElementName = "UnitOfMeasure")]
        public string? UnitOfMeasure { get; set; }
    }
}
