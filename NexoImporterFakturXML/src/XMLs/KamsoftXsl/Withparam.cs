/*
 * Maps xsl:with-param inside a Calltemplate. Name pairs it with a Param of the called Template,
 * and Select gives the expression for its value.
 */
namespace NexoImporterFakturXML.XMLs.KamsoftXsl
{
    using System.Xml.Serialization;

    [XmlRoot(ElementName = "with-param", Namespace = "http://www.w3.org/1999/XSL/Transform")]
    public class Withparam
    {

        [XmlAttribute(AttributeName = "name")]
        public string Name { get; set; }

        [XmlAttribute(AttributeName = "select")]
        public string Select { get; set; }
    }

}
