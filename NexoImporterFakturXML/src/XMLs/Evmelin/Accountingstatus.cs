/*
 * Binds an accounting-status element and keeps only its nil attribute as unparsed text.
 */
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.Evmelin
{
    [XmlRoot(ElementName = "accounting-status")]
    public class Accountingstatus
    {
        [XmlAttribute(AttributeName = "nil")]
        public string? Nil { get; set; }
    }

}
