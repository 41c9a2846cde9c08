/*
 * Maps a table cell, the most varied container in the stylesheet. A cell can carry a value, a
 * condition, line breaks, headings, a nested table and a variable, along with colspan, style and
 * class attributes.
 */
namespace NexoImporterFakturXML.XMLs.KamsoftXsl
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    [XmlRoot(ElementName = "td")]
    public class Td
    {

        [XmlElement(ElementName = "value-of", Namespace = "http://www.w3.org/1999/XSL/Transform")]
        public Valueof Valueof { get; set; }

        [XmlElement(ElementName = "if", Namespace = "http://www.w3.org/1999/XSL/Transform")]
        public If If { get; set; }

        [XmlElement(ElementName = "br")]
        public List<string> Br { get; set; }

        [XmlAttribute(AttributeName = "colspan")]
        public string Colspan { get; set; }

        [XmlAttribute(AttributeName = "style")]
        public string Style { get; set; }

        [XmlElement(ElementName = "h1")]
        public H1 H1 { get; set; }

        /// <summary>
        /// A cell can hold a Table, and a Table holds Tr rows of Td cells, so this mapping recurses
        /// for nested tables.
        /// </summary>
        [XmlElement(ElementName = "table")]
        public Table Table { get; set; }

        /// <summary>
        /// H2 is bound as plain text, unlike H1, which has its own class.
        /// </summary>
        [XmlElement(ElementName = "h2")]
        public string H2 { get; set; }

        [XmlElement(ElementName = "variable", Namespace = "http://www.w3.org/1999/XSL/Transform")]
        public Variable Variable { get; set; }

        [XmlAttribute(AttributeName = "class")]
        public string Class { get; set; }
    }

}
