/*
 * Maps one xsl:template, reached either through its Match pattern or by Name through a
 * Calltemplate. Its body fields cover two kinds of template. The root template emits Html. The
 * smaller named templates take Param values and produce text, bold parts, conditions or loops.
 */
namespace NexoImporterFakturXML.XMLs.KamsoftXsl
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    [XmlRoot(ElementName = "template", Namespace = "http://www.w3.org/1999/XSL/Transform")]
    public class Template
    {

        [XmlElement(ElementName = "apply-templates", Namespace = "http://www.w3.org/1999/XSL/Transform")]
        public Applytemplates Applytemplates { get; set; }

        [XmlAttribute(AttributeName = "match")]
        public string Match { get; set; }

        [XmlElement(ElementName = "html")]
        public Html Html { get; set; }

        [XmlElement(ElementName = "for-each", Namespace = "http://www.w3.org/1999/XSL/Transform")]
        public Foreach Foreach { get; set; }

        [XmlElement(ElementName = "p")]
        public P P { get; set; }

        /// <summary>
        /// A Withparam passes its value only when its name equals one of these Param names.
        /// </summary>
        [XmlElement(ElementName = "param", Namespace = "http://www.w3.org/1999/XSL/Transform")]
        public List<Param> Param { get; set; }

        [XmlElement(ElementName = "choose", Namespace = "http://www.w3.org/1999/XSL/Transform")]
        public Choose Choose { get; set; }

        [XmlAttribute(AttributeName = "name")]
        public string Name { get; set; }

        /// <summary>
        /// Repeated children of one kind, such as value-of, if, b and br, are kept as separate
        /// lists, so the order in which different kinds alternate in the source is not recorded.
        /// </summary>
        [XmlElement(ElementName = "value-of", Namespace = "http://www.w3.org/1999/XSL/Transform")]
        public List<Valueof> Valueof { get; set; }

        [XmlElement(ElementName = "if", Namespace = "http://www.w3.org/1999/XSL/Transform")]
        public List<If> If { get; set; }

        [XmlElement(ElementName = "b")]
        public List<B> B { get; set; }

        [XmlElement(ElementName = "br")]
        public List<string> Br { get; set; }
    }

}
