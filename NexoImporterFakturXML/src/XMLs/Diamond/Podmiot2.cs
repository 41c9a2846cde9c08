/*
 * Maps Podmiot2 with the same shape as Podmiot1, a DaneIdentyfikacyjne block and an Adres. If
 * either child is missing from the XML, its property stays null.
 */
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.Diamond
{
    [XmlRoot(ElementName = "Podmiot2", Namespace = "http://crd.gov.pl/wzor/2021/11/29/11089/")]
    public class Podmiot2
    {
        [XmlElement(ElementName = "DaneIdentyfikacyjne", Namespace = "http://crd.gov.pl/wzor/2021/11/29/11089/")]
        public DaneIdentyfikacyjne? DaneIdentyfikacyjne { get; set; }
        [XmlElement(ElementName = "Adres", Namespace = "http://crd.gov.pl/wzor/2021/11/29/11089/")]
        public Adres? Adres { get; set; }
    }
}
