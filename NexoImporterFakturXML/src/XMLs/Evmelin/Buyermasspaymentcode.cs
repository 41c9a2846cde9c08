/*
 * Binds a buyer-mass-payment-code element and keeps only its nil attribute as raw text.
 */
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.Evmelin
{
    [XmlRoot(ElementName = "buyer-mass-payment-code")]
    public class Buyermasspaymentcode
    {
        [XmlAttribute(AttributeName = "nil")]
        public string? Nil { get; set; }
    }

}
