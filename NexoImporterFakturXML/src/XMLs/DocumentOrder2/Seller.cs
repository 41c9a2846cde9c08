/*
 * Holds only the ILN and Name of the seller; XmlSerializer skips any other child elements of
 * Seller.
 */
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.DocumentOrder2
{
    [XmlRoot(ElementName = "Seller")]
    public class Seller
    {
        [XmlElement(ElementName = "ILN")]
        public string? ILN { get; set; }
        [XmlElement(ElementName = "Name")]
        public string? Name { get; set; }
    }
}
