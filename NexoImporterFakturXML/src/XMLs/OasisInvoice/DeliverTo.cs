/*
 * Holds the delivery-address record of an OasisInvoice document as XmlSerializer fills it. Each
 * child element binds to the string property with the same exact element name, and RecordType
 * comes from an attribute. Values stay raw text and nothing here checks them, so a missing element
 * leaves null and an empty one gives an empty string.
 */
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.OasisInvoice;
[XmlRoot(ElementName = "DeliverTo")]
public class DeliverTo
{
    [XmlElement(ElementName = "CustomerCode")]
    public string CustomerCode { get; set; }
    [XmlElement(ElementName = "DeliverySequence")]
    public string DeliverySequence { get; set; }
    [XmlElement(ElementName = "CustomerName")]
    public string CustomerName { get; set; }
    [XmlElement(ElementName = "AddressLine1")]
    public string AddressLine1 { get; set; }
    [XmlElement(ElementName = "AddressLine2")]
    public string AddressLine2 { get; set; }
    [XmlElement(ElementName = "AddressLine3")]
    public string AddressLine3 { get; set; }
    [XmlElement(ElementName = "AddressLine4")]
    public string AddressLine4 { get; set; }
    [XmlElement(ElementName = "AddressLine5")]
    public string AddressLine5 { get; set; }
    [XmlElement(ElementName = "PostCode")]
    public string PostCode { get; set; }
    [XmlElement(ElementName = "CountryCode")]
    public string CountryCode { get; set; }
    [XmlElement(ElementName = "VatRegistrationNumber")]
    public string VatRegistrationNumber { get; set; }
    [XmlElement(ElementName = "Filler")]
    public string Filler { get; set; }
    /// <summary>
    /// Read from an attribute on the DeliverTo element itself, not from a child element, so it is
    /// kept as a string like the other fields.
    /// </summary>
    [XmlAttribute(AttributeName = "RecordType")]
    public string RecordType { get; set; }
}
