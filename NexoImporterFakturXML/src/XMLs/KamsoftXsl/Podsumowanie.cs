/*
 * Maps an invoice summary, which here only wraps the stawki section holding the Stawka list.
 */
namespace NexoImporterFakturXML.XMLs.KamsoftXsl
{
    using System.Xml.Serialization;

    [XmlRoot(ElementName = "podsumowanie", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
    public class Podsumowanie
    {

        [XmlElement(ElementName = "stawki", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public Stawki Stawki { get; set; }
    }

}
