/*
 * Maps a buyer-fax element and keeps only its nil attribute, as raw text.
 */
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.Evmelin;
[XmlRoot(ElementName = "buyer-fax")]
public class Buyerfax
{
    [XmlAttribute(AttributeName = "nil")]
    public string Nil { get; set; }
}
