/*
 * Maps a buyer-www element and keeps only its nil attribute, as raw text.
 */
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.Evmelin;
[XmlRoot(ElementName = "buyer-www")]
public class Buyerwww
{
    [XmlAttribute(AttributeName = "nil")]
    public string Nil { get; set; }
}
