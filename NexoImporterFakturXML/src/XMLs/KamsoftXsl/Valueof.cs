/*
 * Maps xsl:value-of; Select holds the XPath expression as text and is not evaluated anywhere in
 * these classes.
 */
namespace NexoImporterFakturXML.XMLs.KamsoftXsl
{
    using System.Xml.Serialization;

    [XmlRoot(ElementName = "value-of", Namespace = "http://www.w3.org/1999/XSL/Transform")]
    public class Valueof
    {

        [XmlAttribute(AttributeName = "select")]
        public string Select { get; set; }
    }

}
