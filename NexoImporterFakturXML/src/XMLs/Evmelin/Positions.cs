/*
 * Maps the "positions" element: each repeated "position" child becomes one list entry, and its
 * type attribute stays raw text.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.Evmelin
{
    [XmlRoot(ElementName = "positions")]
    public class Positions
    {
        [XmlElement(ElementName = "position")]
        public List<Position>? Position { get; set; }
        [XmlAttribute(AttributeName = "type")]
        public string? Type { get; set; }
    }

}
