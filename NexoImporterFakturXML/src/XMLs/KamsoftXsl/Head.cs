/*
 * Maps the HTML head, of which only the style element is bound.
 */
namespace NexoImporterFakturXML.XMLs.KamsoftXsl
{
    using System.Xml.Serialization;

    [XmlRoot(ElementName = "head")]
    public class Head
    {

        [XmlElement(ElementName = "style")]
        public Style Style { get; set; }
    }

}
