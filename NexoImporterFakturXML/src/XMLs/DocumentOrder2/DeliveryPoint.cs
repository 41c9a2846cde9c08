/*
 * Maps DeliveryPoint under Order-Parties to raw strings, with the same fields as Buyer except
 * TaxID. The two types share no base, so a field added to one is not added to the other.
 */
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.DocumentOrder2
{
    [XmlRoot(ElementName = "DeliveryPoint")]
    public class DeliveryPoint
    {
        [XmlElement(ElementName = "ILN")]
        public string? ILN { get; set; }
        [XmlElement(ElementName = "Name")]
        public string? Name { get; set; }
        [XmlElement(ElementName = "StreetAndNumber")]
        public string? StreetAndNumber { get; set; }
        [XmlElement(ElementName = "CityName")]
        public string? CityName { get; set; }
        [XmlElement(ElementName = "PostalCode")]
        public string? PostalCode { get; set; }
        [XmlElement(ElementName = "Country")]
        public string? Country { get; set; }
    }
}
