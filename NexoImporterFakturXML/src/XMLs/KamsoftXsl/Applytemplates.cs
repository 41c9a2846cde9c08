/*
 * Maps xsl:apply-templates, keeping only its select expression as an unevaluated string.
 */
namespace NexoImporterFakturXML.XMLs.KamsoftXsl
{
    using System.Xml.Serialization;

    [XmlRoot(ElementName = "apply-templates", Namespace = "http://www.w3.org/1999/XSL/Transform")]
    public class Applytemplates
    {

        [XmlAttribute(AttributeName = "select")]
        public string Select { get; set; }
    }

}
