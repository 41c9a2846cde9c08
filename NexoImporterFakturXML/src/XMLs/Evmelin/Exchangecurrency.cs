/*
 * Binds an exchange-currency element and keeps only its nil attribute as unparsed text.
 */
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.Evmelin
{
    [XmlRoot(ElementName = "exchange-currency")]
    public class Exchangecurrency
    {
        [XmlAttribute(AttributeName = "nil")]
        public string? Nil { get; set; }
    }

}
