/*
 * Root mapping for the whole stylesheet. Deserializing a KamsoftXsl reads xsl:stylesheet with its
 * output settings, an embedded osoz-edi dokumenty element and the list of templates. The templates
 * then lead down through Html, Table, If and the other classes in this namespace.
 */
namespace NexoImporterFakturXML.XMLs.KamsoftXsl
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    [XmlRoot(ElementName = "stylesheet", Namespace = "http://www.w3.org/1999/XSL/Transform")]
    public class KamsoftXsl
    {

        /// <summary>
        /// Output refers to the class in the KamsoftOsozEdi2012 namespace, named by its qualified
        /// path.
        /// </summary>
        [XmlElement(ElementName = "output", Namespace = "http://www.w3.org/1999/XSL/Transform")] 
        public KamsoftOsozEdi2012.Output Output { get; set; }

        [XmlElement(ElementName = "dokumenty", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public Dokumenty Dokumenty { get; set; }

        [XmlElement(ElementName = "template", Namespace = "http://www.w3.org/1999/XSL/Transform")]
        public List<Template> Template { get; set; }

        [XmlAttribute(AttributeName = "version")]
        public string Version { get; set; }

        /// <summary>
        /// Xsl, Ksx and Ds map the xmlns:xsl, xmlns:ksx and xmlns:ds declarations through the
        /// reserved xmlns namespace, each kept as its URI string.
        /// </summary>
        [XmlAttribute(AttributeName = "xsl", Namespace = "http://www.w3.org/2000/xmlns/")]
        public string Xsl { get; set; }

        [XmlAttribute(AttributeName = "ksx", Namespace = "http://www.w3.org/2000/xmlns/")]
        public string Ksx { get; set; }

        [XmlAttribute(AttributeName = "ds", Namespace = "http://www.w3.org/2000/xmlns/")]
        public string Ds { get; set; }
    }

}
