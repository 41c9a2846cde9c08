/*
 * Holds the Buyer, Seller and DeliveryPoint of a DocumentOrder2 order; a party missing from the
 * XML leaves its property null.
 */
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.DocumentOrder2
{
    [XmlRoot(ElementName = "Order-Parties")]
    public class OrderParties
    {
        [XmlElement(ElementName = "Buyer")]
        public Buyer? Buyer { get; set; }
        [XmlElement(ElementName = "Seller")]
        public Seller? Seller { get; set; }
        [XmlElement(ElementName = "DeliveryPoint")]
        public DeliveryPoint? DeliveryPoint { get; set; }
    }
}
