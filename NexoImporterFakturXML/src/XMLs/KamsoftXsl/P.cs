/*
 * Maps a paragraph with an inline style. It may hold one conditional If, several links kept in
 * order in the A list, and a line break.
 */
namespace NexoImporterFakturXML.XMLs.KamsoftXsl
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    [XmlRoot(ElementName = "p")]
    public class P
    {

        [XmlElement(ElementName = "if", Namespace = "http://www.w3.org/1999/XSL/Transform")]
        public If If { get; set; }

        [XmlElement(ElementName = "a")]
        public List<A> A { get; set; }

        [XmlElement(ElementName = "br")]
        public string Br { get; set; }

        [XmlAttribute(AttributeName = "style")]
        public string Style { get; set; }
    }

}
