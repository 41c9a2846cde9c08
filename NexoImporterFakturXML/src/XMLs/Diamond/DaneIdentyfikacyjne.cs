/*
 * Holds NIP and PelnaNazwa as raw text. Podmiot1 and Podmiot2 both use this one type, so a change
 * here changes what both parties deserialize.
 */
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.Diamond
{
    [XmlRoot(ElementName = "DaneIdentyfikacyjne", Namespace = "http://crd.gov.pl/wzor/2021/11/29/11089/")]
    public class DaneIdentyfikacyjne
    {
        [XmlElement(ElementName = "NIP", Namespace = "http://crd.gov.pl/wzor/2021/11/29/11089/")]
        public string? NIP { get; set; }
        [XmlElement(ElementName = "PelnaNazwa", Namespace = "http://crd.gov.pl/wzor/2021/11/29/11089/")]
        public string? PelnaNazwa { get; set; }
    }
}
