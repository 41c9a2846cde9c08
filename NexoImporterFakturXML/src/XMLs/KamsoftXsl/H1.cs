/*
 * Maps a level-one heading whose text comes either from an xsl:choose or from a single
 * xsl:value-of, plus a CSS class attribute.
 */
namespace NexoImporterFakturXML.XMLs.KamsoftXsl
{
    using System.Xml.Serialization;

    [XmlRoot(ElementName = "h1")]
    public class H1
    {

        [XmlElement(ElementName = "choose", Namespace = "http://www.w3.org/1999/XSL/Transform")]
        public Choose Choose { get; set; }

        [XmlElement(ElementName = "value-of", Namespace = "http://www.w3.org/1999/XSL/Transform")]
        public Valueof Valueof { get; set; }

        [XmlAttribute(AttributeName = "class")]
        public string Class { get; set; }
    }

}
