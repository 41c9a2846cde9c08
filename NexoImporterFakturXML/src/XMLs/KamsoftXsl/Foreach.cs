/*
 * Maps xsl:for-each. Select holds the node-set expression. The body may declare one variable and
 * produce a table row, line breaks or italic blocks; br and i can repeat, so they are lists.
 */
namespace NexoImporterFakturXML.XMLs.KamsoftXsl
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    [XmlRoot(ElementName = "for-each", Namespace = "http://www.w3.org/1999/XSL/Transform")]
    public class Foreach
    {

        [XmlElement(ElementName = "variable", Namespace = "http://www.w3.org/1999/XSL/Transform")]
        public Variable Variable { get; set; }

        [XmlAttribute(AttributeName = "select")]
        public string Select { get; set; }

        [XmlElement(ElementName = "tr")]
        public Tr Tr { get; set; }

        [XmlElement(ElementName = "br")]
        public List<string> Br { get; set; }

        [XmlElement(ElementName = "i")]
        public List<I> I { get; set; }
    }

}
