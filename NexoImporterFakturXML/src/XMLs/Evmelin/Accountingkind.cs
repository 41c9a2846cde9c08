/*
 * Binds an accounting-kind element and keeps only its nil attribute as raw text.
 */
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.Evmelin
{
    [XmlRoot(ElementName = "accounting-kind")]
    public class Accountingkind
    {
        [XmlAttribute(AttributeName = "nil")]
        public string? Nil { get; set; }
    }

}
