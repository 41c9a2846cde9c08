/*
 * Maps xsl:otherwise, the fallback branch of a Choose. It can nest a further Choose, which lets
 * conditions chain to any depth, and it can emit table cells, a value or a link.
 */
namespace NexoImporterFakturXML.XMLs.KamsoftXsl
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    [XmlRoot(ElementName = "otherwise", Namespace = "http://www.w3.org/1999/XSL/Transform")]
    public class Otherwise
    {

        [XmlElement(ElementName = "choose", Namespace = "http://www.w3.org/1999/XSL/Transform")]
        public Choose Choose { get; set; }

        [XmlElement(ElementName = "td")]
        public List<Td> Td { get; set; }

        [XmlElement(ElementName = "value-of", Namespace = "http://www.w3.org/1999/XSL/Transform")]
        public Valueof Valueof { get; set; }

        [XmlElement(ElementName = "a")]
        public A A { get; set; }
    }

}
