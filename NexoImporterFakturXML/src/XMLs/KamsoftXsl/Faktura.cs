/*
 * Maps one invoice as three parts: a header, the item lines and a summary. Each part is a single
 * child object that stays null when its element is absent.
 */
namespace NexoImporterFakturXML.XMLs.KamsoftXsl
{
    using System.Xml.Serialization;

    [XmlRoot(ElementName = "faktura", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
    public class Faktura
    {

        [XmlElement(ElementName = "naglowek", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public Naglowek Naglowek { get; set; }

        [XmlElement(ElementName = "pozycje", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public Pozycje Pozycje { get; set; }

        [XmlElement(ElementName = "podsumowanie", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public Podsumowanie Podsumowanie { get; set; }
    }

}
