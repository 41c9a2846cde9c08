/*
 * Wraps a single Code child as text, which OrderHeader holds under PaymentMethod.
 */
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.DocumentOrder
{
    [XmlRoot(ElementName = "PaymentMethod")]
    public class PaymentMethod
    {
        [XmlElement(ElementName = "Code")]
        public string? Code { get; set; }
    }
}
