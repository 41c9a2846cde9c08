/*
 * Root <invoices> document whose <invoice> children fill the list directly, with no wrapper
 * element.
 */
namespace NexoImporterFakturXML.XMLs.Baselinker;

using System.Xml.Serialization;

[XmlRoot(ElementName = "invoices")]
public class Invoices
{
    [XmlElement(ElementName = "invoice")]
    public List<Invoice>? Invoice { get; set; }
}
