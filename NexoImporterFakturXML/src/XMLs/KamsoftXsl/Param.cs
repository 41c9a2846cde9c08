/*
 * Maps xsl:param inside a Template; only the parameter name is bound, so a default select value is
 * not read.
 */
namespace NexoImporterFakturXML.XMLs.KamsoftXsl
{
    using System.Xml.Serialization;

    [XmlRoot(ElementName = "param", Namespace = "http://www.w3.org/1999/XSL/Transform")]
    public class Param
    {

        [XmlAttribute(AttributeName = "name")]
        public string Name { get; set; }
    }

}
