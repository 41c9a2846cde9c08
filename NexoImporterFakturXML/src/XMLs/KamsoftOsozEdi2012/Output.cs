/*
 * Maps the xsl:output declaration of a stylesheet, keeping its encoding, indent and method
 * attributes as plain strings; indent is not converted to a boolean.
 */
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.KamsoftOsozEdi2012
{
    [XmlRoot(ElementName = "output", Namespace = "http://www.w3.org/1999/XSL/Transform")]
    public class Output
    {

        [XmlAttribute(AttributeName = "encoding")]
        public string Encoding { get; set; }

        [XmlAttribute(AttributeName = "indent")]
        public string Indent { get; set; }

        [XmlAttribute(AttributeName = "method")]
        public string Method { get; set; }
    }
}
