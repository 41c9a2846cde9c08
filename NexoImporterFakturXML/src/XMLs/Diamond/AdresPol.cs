/*
 * Holds the parts of an AdresPol address as raw strings, which XmlSerializer fills when it reads a
 * Diamond document through Adres.
 */
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.Diamond
{
    [XmlRoot(ElementName = "AdresPol", Namespace = "http://crd.gov.pl/wzor/2021/11/29/11089/")]
    public class AdresPol
    {
        /// <summary>
        /// The text is kept exactly as it appears, with no check on KodKraju or KodPocztowy, and
        /// any missing element leaves its property null.
        /// </summary>
        [XmlElement(ElementName = "KodKraju", Namespace = "http://crd.gov.pl/wzor/2021/11/29/11089/")]
        public string? KodKraju { get; set; }
        [XmlElement(ElementName = "Ulica", Namespace = "http://crd.gov.pl/wzor/2021/11/29/11089/")]
        public string? Ulica { get; set; }
        [XmlElement(ElementName = "NrDomu", Namespace = "http://crd.gov.pl/wzor/2021/11/29/11089/")]
        public string? NrDomu { get; set; }
        [XmlElement(ElementName = "Miejscowosc", Namespace = "http://crd.gov.pl/wzor/2021/11/29/11089/")]
        public string? Miejscowosc { get; set; }
        [XmlElement(ElementName = "KodPocztowy", Namespace = "http://crd.gov.pl/wzor/2021/11/29/11089/")]
        public string? KodPocztowy { get; set; }
    }
}
