/*
 * Maps a correction element and keeps only its nil attribute, as raw text.
 */
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.Evmelin;
[XmlRoot(ElementName = "correction")]
public class Correction
{
    [XmlAttribute(AttributeName = "nil")]
    public string Nil { get; set; }
}
