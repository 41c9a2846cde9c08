/*
 * Binds a seller_information element but maps none of its content.
 */
namespace NexoImporterFakturXML.XMLs.Baselinker;

using System.Xml.Serialization;

[XmlRoot(ElementName = "seller_information")]
public class Seller_information
{
}
