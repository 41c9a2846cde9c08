/*
 * Maps one xsl:when branch of a Choose. Test is the condition text, and the branch may output
 * values, nested conditions, raw text, table cells, a template call or a link.
 */
namespace NexoImporterFakturXML.XMLs.KamsoftXsl
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    [XmlRoot(ElementName = "when", Namespace = "http://www.w3.org/1999/XSL/Transform")]
    public class When
    {

        [XmlElement(ElementName = "value-of", Namespace = "http://www.w3.org/1999/XSL/Transform")]
        public List<Valueof> Valueof { get; set; }

        [XmlAttribute(AttributeName = "test")]
        public string Test { get; set; }

        [XmlElement(ElementName = "if", Namespace = "http://www.w3.org/1999/XSL/Transform")]
        public List<If> If { get; set; }

        /// <summary>
        /// Character data written directly inside the when is collected here, apart from the
        /// value-of and other child elements.
        /// </summary>
        [XmlText]
        public string Text { get; set; }

        [XmlElement(ElementName = "td")]
        public List<Td> Td { get; set; }

        [XmlElement(ElementName = "call-template", Namespace = "http://www.w3.org/1999/XSL/Transform")]
        public Calltemplate Calltemplate { get; set; }

        [XmlElement(ElementName = "a")]
        public A A { get; set; }
    }

}
