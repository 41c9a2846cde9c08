/*
 * Wraps AdresPol so that the address parts are reached through Adres; if the AdresPol element is
 * left out, the property stays null.
 */
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.Diamond
{
    [XmlRoot(ElementName = "Adres", Namespace = "http://crd.gov.pl/wzor/2021/11/29/11089/")]
    public class Adres
    {
        [XmlElement(ElementName = "AdresPol", Namespace = "http://crd.gov.pl/wzor/2021/11/29/11089/")]
        public AdresPol? AdresPol { get; set; }
    }
}
