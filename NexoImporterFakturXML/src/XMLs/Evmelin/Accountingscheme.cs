/*
 * Binds an accounting-scheme element and keeps only its nil attribute as unparsed text.
 */
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.Evmelin
{
    [XmlRoot(ElementName = "accounting-scheme")]
    public class Accountingscheme
    {
        [XmlAttribute(AttributeName = "nil")]
        public string? Nil { get; set; }
    }

}
