/*
 * Holds the seller's identity and address record from an OasisInvoice document. Each child element
 * binds by exact name to a string property, and RecordType comes from an attribute. Nothing is
 * parsed or checked here. A missing element leaves null and an empty one gives an empty string.
 */
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.OasisInvoice;
[XmlRoot(ElementName = "InvoiceFrom")]
public class InvoiceFrom
{
    [XmlElement(ElementName = "LegalEntityCode")]
    public string LegalEntityCode { get; set; }
    [XmlElement(ElementName = "LegalEntityName")]
    public string LegalEntityName { get; set; }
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
    /// Read from an attribute of InvoiceFrom rather than from a child element.
    /// </summary>
    [XmlAttribute(AttributeName = "RecordType")]
    public string RecordType { get; set; }
}
