/*
 * Maps xsl:call-template. Name selects the Template with the matching Name, and Withparam lists
 * the parameters passed in document order, each with its own select expression.
 */
namespace NexoImporterFakturXML.XMLs.KamsoftXsl
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    [XmlRoot(ElementName = "call-template", Namespace = "http://www.w3.org/1999/XSL/Transform")]
    public class Calltemplate
    {

        [XmlElement(ElementName = "with-param", Namespace = "http://www.w3.org/1999/XSL/Transform")]
        public List<Withparam> Withparam { get; set; }

        [XmlAttribute(AttributeName = "name")]
        public string Name { get; set; }
    }

}
