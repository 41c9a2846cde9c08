/*
 * Maps an HTML anchor inside the stylesheet: its href and target attributes, its literal text, and
 * the XSLT text, value-of and if children that build its content.
 */
namespace NexoImporterFakturXML.XMLs.KamsoftXsl
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    [XmlRoot(ElementName = "a")]
    public class A
    {

        [XmlAttribute(AttributeName = "href")]
        public string Href { get; set; }

        [XmlAttribute(AttributeName = "target")]
        public string Target { get; set; }

        /// <summary>
        /// __Text gathers character data written directly inside the anchor, while the Text list
        /// holds each xsl:text child in document order; the two are filled separately.
        /// </summary>
        [XmlText]
        public string __Text { get; set; }

        [XmlElement(ElementName = "text", Namespace = "http://www.w3.org/1999/XSL/Transform")]
        public List<string> Text { get; set; }

        [XmlElement(ElementName = "value-of", Namespace = "http://www.w3.org/1999/XSL/Transform")]
        public List<Valueof> Valueof { get; set; }

        [XmlElement(ElementName = "if", Namespace = "http://www.w3.org/1999/XSL/Transform")]
        public If If { get; set; }

        [XmlElement(ElementName = "br")]
        public string Br { get; set; }
    }

}
