/*
 * Maps an app element and keeps only its nil attribute, as raw text.
 */
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.Evmelin;
[XmlRoot(ElementName = "app")]
public class App
{
    [XmlAttribute(AttributeName = "nil")]
    public string Nil { get; set; }
}
