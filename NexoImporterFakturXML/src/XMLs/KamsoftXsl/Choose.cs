/*
 * Maps xsl:choose as one When branch and one Otherwise branch; a choose with several when elements
 * is still modelled with a single When.
 */
namespace NexoImporterFakturXML.XMLs.KamsoftXsl
{
    using System.Xml.Serialization;

    [XmlRoot(ElementName = "choose", Namespace = "http://www.w3.org/1999/XSL/Transform")]
    public class Choose
    {

        [XmlElement(ElementName = "when", Namespace = "http://www.w3.org/1999/XSL/Transform")]
        public When When { get; set; }

        [XmlElement(ElementName = "otherwise", Namespace = "http://www.w3.org/1999/XSL/Transform")]
        public Otherwise Otherwise { get; set; }
    }

}
