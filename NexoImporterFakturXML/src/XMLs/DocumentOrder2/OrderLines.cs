/*
 * Binding List<Line> with XmlElement makes repeated Line elements sit directly inside Order-Lines,
 * with no further wrapper.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.DocumentOrder2
{
    [XmlRoot(ElementName = "Order-Lines")]
    public class OrderLines
    {
        [XmlElement(ElementName = "Line")]
        public List<Line>? Line { get; set; }
    }
}
