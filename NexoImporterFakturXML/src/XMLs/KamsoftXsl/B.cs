/*
 * Maps a bold HTML element that can wrap a link, a line break, an xsl:choose or a single
 * xsl:value-of, plus its inline style.
 */
namespace NexoImporterFakturXML.XMLs.KamsoftXsl
{
    using System.Xml.Serialization;

    [XmlRoot(ElementName = "b")]
    public class B
    {

        /// <summary>
        /// Each child kind here is a single object rather than a list, so one instance of each is
        /// modelled per b element.
        /// </summary>
        [XmlElement(ElementName = "a")]
        public A A { get; set; }

        [XmlElement(ElementName = "br")]
        public string Br { get; set; }

        [XmlElement(ElementName = "choose", Namespace = "http://www.w3.org/1999/XSL/Transform")]
        public Choose Choose { get; set; }

        [XmlElement(ElementName = "value-of", Namespace = "http://www.w3.org/1999/XSL/Transform")]
        public Valueof Valueof { get; set; }

        [XmlAttribute(AttributeName = "style")]
        public string Style { get; set; }
    }

}
