/*
 * Maps an HTML table that can hold rows directly, rows guarded by xsl:if, or rows generated by one
 * xsl:for-each, together with layout attributes.
 */
namespace NexoImporterFakturXML.XMLs.KamsoftXsl
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    [XmlRoot(ElementName = "table")]
    public class Table
    {

        /// <summary>
        /// Rows and if elements are filled into separate lists, so their relative order in the
        /// source is not kept.
        /// </summary>
        [XmlElement(ElementName = "tr")]
        public List<Tr> Tr { get; set; }

        [XmlElement(ElementName = "if", Namespace = "http://www.w3.org/1999/XSL/Transform")]
        public List<If> If { get; set; }

        [XmlAttribute(AttributeName = "class")]
        public string Class { get; set; }

        [XmlAttribute(AttributeName = "width")]
        public string Width { get; set; }

        [XmlAttribute(AttributeName = "style")]
        public string Style { get; set; }

        [XmlElement(ElementName = "for-each", Namespace = "http://www.w3.org/1999/XSL/Transform")]
        public Foreach Foreach { get; set; }

        [XmlAttribute(AttributeName = "align")]
        public string Align { get; set; }
    }

}
