/*
 * Maps an italic element whose single bound child is a bold B element.
 */
namespace NexoImporterFakturXML.XMLs.KamsoftXsl
{
    using System.Xml.Serialization;

    [XmlRoot(ElementName = "i")]
    public class I
    {

        [XmlElement(ElementName = "b")]
        public B B { get; set; }
    }

}
