/*
 * Binds an accounting-tax-kind element and keeps only its nil attribute as raw text.
 */
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.Evmelin
{
    [XmlRoot(ElementName = "accounting-tax-kind")]
    public class Accountingtaxkind
    {
        [XmlAttribute(AttributeName = "nil")]
        public string? Nil { get; set; }
    }

}
