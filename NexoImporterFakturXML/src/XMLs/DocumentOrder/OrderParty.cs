/*
 * Holds the buyer, ship-to and payer parties of an order as separate types; a party missing from
 * the XML leaves its property null.
 */
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.DocumentOrder
{
    [XmlRoot(ElementName = "OrderParty")]
    public class OrderParty
    {
        [XmlElement(ElementName = "BuyerParty")]
        public BuyerParty? BuyerParty { get; set; }
        [XmlElement(ElementName = "ShipToParty")]
        public ShipToParty? ShipToParty { get; set; }
        [XmlElement(ElementName = "PayerParty")]
        public PayerParty? PayerParty { get; set; }
    }
}
