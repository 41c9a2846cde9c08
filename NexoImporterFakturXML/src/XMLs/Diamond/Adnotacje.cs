/*
 * Maps the Adnotacje element of the Diamond format onto string properties that XmlSerializer
 * fills. Each element is bound in the same namespace as its parent, so an element with the same
 * local name in another namespace, or in none, does not match and its property stays null.
 */
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.Diamond
{
    [XmlRoot(ElementName = "Adnotacje", Namespace = "http://crd.gov.pl/wzor/2021/11/29/11089/")]
    public class Adnotacje
    {
        /// <summary>
        /// Each value is the element's text with no parsing, so an absent element gives null and an
        /// empty element gives an empty string.
        /// </summary>
        [XmlElement(ElementName = "P_16", Namespace = "http://crd.gov.pl/wzor/2021/11/29/11089/")]
        public string? P_16 { get; set; }
        [XmlElement(ElementName = "P_17", Namespace = "http://crd.gov.pl/wzor/2021/11/29/11089/")]
        public string? P_17 { get; set; }
        [XmlElement(ElementName = "P_18", Namespace = "http://crd.gov.pl/wzor/2021/11/29/11089/")]
        public string? P_18 { get; set; }
        [XmlElement(ElementName = "P_18A", Namespace = "http://crd.gov.pl/wzor/2021/11/29/11089/")]
        public string? P_18A { get; set; }
        [XmlElement(ElementName = "P_19", Namespace = "http://crd.gov.pl/wzor/2021/11/29/11089/")]
        public string? P_19 { get; set; }
        [XmlElement(ElementName = "P_22", Namespace = "http://crd.gov.pl/wzor/2021/11/29/11089/")]
        public string? P_22 { get; set; }
        [XmlElement(ElementName = "P_23", Namespace = "http://crd.gov.pl/wzor/2021/11/29/11089/")]
        public string? P_23 { get; set; }
        [XmlElement(ElementName = "P_PMarzy", Namespace = "http://crd.gov.pl/wzor/2021/11/29/11089/")]
        public string? P_PMarzy { get; set; }
    }
}
