/*
 * Maps the html element emitted by a template: its head, which carries the styles, and its body,
 * which carries the apply-templates calls.
 */
namespace NexoImporterFakturXML.XMLs.KamsoftXsl
{
    using System.Xml.Serialization;

    [XmlRoot(ElementName = "html")]
    public class Html
    {

        [XmlElement(ElementName = "head")]
        public Head Head { get; set; }

        [XmlElement(ElementName = "body")]
        public Body Body { get; set; }
    }

}
