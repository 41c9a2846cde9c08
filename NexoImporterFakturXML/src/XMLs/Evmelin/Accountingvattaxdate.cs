/*
 * Keeps the type and nil attributes and the text of accounting-vat-tax-date as nullable strings,
 * leaving date parsing to callers.
 */
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.Evmelin
{
    [XmlRoot(ElementName = "accounting-vat-tax-date")]
    public class Accountingvattaxdate
    {
        [XmlAttribute(AttributeName = "type")]
        public string? Type { get; set; }
        [XmlAttribute(AttributeName = "nil")]
        public string? Nil { get; set; }
        [XmlText]
        public string? Text { get; set; }
    }

}
