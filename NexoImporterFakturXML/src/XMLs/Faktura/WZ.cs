/*
 * Binds related documents: a single WZ reference whose number comes from its Nr attribute, not
 * from element text.
 */
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.Faktura
{
    [XmlRoot(ElementName = "WZ")]
    public class WZ
    {
        [XmlAttribute(AttributeName = "Nr")]
        public string Nr { get; set; }
    }

    [XmlRoot(ElementName = "Dokumenty_zwiazane")]
    public class Dokumenty_zwiazane
    {
        [XmlElement(ElementName = "WZ")]
        public WZ WZ { get; set; }
    }

}
