/*
 * Maps a styled span that may declare one xsl:variable and output several xsl:value-of results,
 * kept in document order in the Valueof list.
 */
namespace NexoImporterFakturXML.XMLs.KamsoftXsl
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    [XmlRoot(ElementName = "span")]
    public class Span
    {

        [XmlElement(ElementName = "variable", Namespace = "http://www.w3.org/1999/XSL/Transform")]
        public Variable Variable { get; set; }

        [XmlElement(ElementName = "value-of", Namespace = "http://www.w3.org/1999/XSL/Transform")]
        public List<Valueof> Valueof { get; set; }

        [XmlAttribute(AttributeName = "style")]
        public string Style { get; set; }
    }

}
