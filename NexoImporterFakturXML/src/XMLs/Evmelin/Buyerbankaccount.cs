/*
 * Binds a buyer-bank-account element and keeps only its nil attribute as raw text.
 */
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.Evmelin
{
    [XmlRoot(ElementName = "buyer-bank-account")]
    public class Buyerbankaccount
    {
        [XmlAttribute(AttributeName = "nil")]
        public string? Nil { get; set; }
    }

}
