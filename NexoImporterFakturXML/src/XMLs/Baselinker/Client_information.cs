/*
 * Maps a client_information element onto nullable strings, one per invoice_ field. An absent
 * element leaves its property null.
 */
namespace NexoImporterFakturXML.XMLs.Baselinker;

using System.Xml.Serialization;

[XmlRoot(ElementName = "client_information")]
public class Client_information
{
    [XmlElement(ElementName = "invoice_fullname")]
    public string? Invoice_fullname { get; set; }

    /// <summary>
    /// Invoice_nip is plain text, so leading zeros or separators in the value survive unchanged.
    /// </summary>
    [XmlElement(ElementName = "invoice_nip")]
    public string? Invoice_nip { get; set; }

    [XmlElement(ElementName = "invoice_address")]
    public string? Invoice_address { get; set; }

    [XmlElement(ElementName = "invoice_postcode")]
    public string? Invoice_postcode { get; set; }

    [XmlElement(ElementName = "invoice_city")]
    public string? Invoice_city { get; set; }

    [XmlElement(ElementName = "invoice_country")]
    public string? Invoice_country { get; set; }
}
