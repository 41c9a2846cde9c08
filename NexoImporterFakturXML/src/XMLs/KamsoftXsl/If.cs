/*
 * Maps xsl:if. Test holds the condition as an unevaluated XPath string. The children cover the
 * many shapes the stylesheet nests inside a condition: template calls, text, table parts, links,
 * loops and formatting. Because If appears inside Table, Tr, Td, When and P, and those classes in
 * turn appear here, the mapping can recurse through nested markup.
 */
namespace NexoImporterFakturXML.XMLs.KamsoftXsl
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    [XmlRoot(ElementName = "if", Namespace = "http://www.w3.org/1999/XSL/Transform")]
    public class If
    {

        [XmlElement(ElementName = "call-template", Namespace = "http://www.w3.org/1999/XSL/Transform")]
        public Calltemplate Calltemplate { get; set; }

        [XmlAttribute(AttributeName = "test")]
        public string Test { get; set; }

        /// <summary>
        /// Character data written directly inside the if lands in __Text, while xsl:text children
        /// land in Text. Text is a single string here, whereas A keeps its xsl:text children as a
        /// list.
        /// </summary>
        [XmlText]
        public string __Text { get; set; }

        [XmlElement(ElementName = "text", Namespace = "http://www.w3.org/1999/XSL/Transform")]
        public string Text { get; set; }

        [XmlElement(ElementName = "tr")]
        public Tr Tr { get; set; }

        [XmlElement(ElementName = "td")]
        public Td Td { get; set; }

        [XmlElement(ElementName = "br")]
        public List<string> Br { get; set; }

        /// <summary>
        /// Bold children are typed as strings here rather than as the B class used elsewhere.
        /// </summary>
        [XmlElement(ElementName = "b")]
        public List<string> B { get; set; }

        [XmlElement(ElementName = "table")]
        public Table Table { get; set; }

        [XmlElement(ElementName = "value-of", Namespace = "http://www.w3.org/1999/XSL/Transform")]
        public List<Valueof> Valueof { get; set; }

        [XmlElement(ElementName = "u")]
        public U U { get; set; }

        [XmlElement(ElementName = "i")]
        public I I { get; set; }

        [XmlElement(ElementName = "for-each", Namespace = "http://www.w3.org/1999/XSL/Transform")]
        public Foreach Foreach { get; set; }

        [XmlElement(ElementName = "a")]
        public A A { get; set; }
    }

}
