/*
 * Maps the BuyerParty element of the DocumentOrder format, which has no XML namespace, to raw
 * strings plus a nested Contact.
 */
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.DocumentOrder
{
    [XmlRoot(ElementName = "BuyerParty")]
    public class BuyerParty
    {
        [XmlElement(ElementName = "ILN")]
        public string? ILN { get; set; }
        [XmlElement(ElementName = "Description")]
        public string? Description { get; set; }
        [XmlElement(ElementName = "Name")]
        public string? Name { get; set; }
        [XmlElement(ElementName = "Street")]
        public string? Street { get; set; }
        [XmlElement(ElementName = "PostalCode")]
        public string? PostalCode { get; set; }
        [XmlElement(ElementName = "City")]
        public string? City { get; set; }
        [XmlElement(ElementName = "Country")]
        public string? Country { get; set; }
        /// <summary>
        /// Contact is an object, so a buyer without a Contact element leaves it null, and any read
        /// of Person, Mail or Tel through it must allow for that.
        /// </summary>
        [XmlElement(ElementName = "Contact")]
        public Contact? Contact { get; set; }

    }
}
