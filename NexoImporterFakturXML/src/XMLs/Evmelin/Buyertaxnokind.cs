/*
 * Binds a buyer-tax-no-kind element and keeps only its nil attribute as raw text.
 */
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.Evmelin
{
    [XmlRoot(ElementName = "buyer-tax-no-kind")]
    public class Buyertaxnokind
    {
        [XmlAttribute(AttributeName = "nil")]
        public string? Nil { get; set; }
    }

}
