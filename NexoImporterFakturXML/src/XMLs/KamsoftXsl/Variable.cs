/*
 * Maps xsl:variable with its name and the select expression that gives its value; a variable
 * defined by content instead of select keeps only its name.
 */
namespace NexoImporterFakturXML.XMLs.KamsoftXsl
{
    using System.Xml.Serialization;

    [XmlRoot(ElementName = "variable", Namespace = "http://www.w3.org/1999/XSL/Transform")]
    public class Variable
    {

        [XmlAttribute(AttributeName = "name")]
        public string Name { get; set; }

        [XmlAttribute(AttributeName = "select")]
        public string Select { get; set; }
    }

}
