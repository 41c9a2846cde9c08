/*
 * Wraps one Line-Item per Line element; a Line without one leaves LineItem null.
 */
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.DocumentOrder2
{
    [XmlRoot(ElementName = "Line")]
    public class Line
    {
        [XmlElement(ElementName = "Line-Item")]
        public LineItem? LineItem { get; set; }
    }
}
