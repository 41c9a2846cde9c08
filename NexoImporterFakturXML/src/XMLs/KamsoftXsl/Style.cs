/*
 * Maps the HTML style element: media and type attributes, plus the CSS rules, which arrive as the
 * element's text content in Text.
 */
namespace NexoImporterFakturXML.XMLs.KamsoftXsl
{
    using System.Xml.Serialization;

    [XmlRoot(ElementName = "style")]
    public class Style
    {

        [XmlAttribute(AttributeName = "media")]
        public string Media { get; set; }

        [XmlAttribute(AttributeName = "type")]
        public string Type { get; set; }

        [XmlText]
        public string Text { get; set; }
    }

}
