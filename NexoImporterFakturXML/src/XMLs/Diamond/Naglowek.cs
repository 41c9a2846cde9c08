/*
 * Maps the Naglowek header. KodFormularza is a nested object with attributes and text, and the
 * other children are plain strings.
 */
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.Diamond
{
    [XmlRoot(ElementName = "Naglowek", Namespace = "http://crd.gov.pl/wzor/2021/11/29/11089/")]
    public class Naglowek
    {
        [XmlElement(ElementName = "KodFormularza", Namespace = "http://crd.gov.pl/wzor/2021/11/29/11089/")]
        public KodFormularza? KodFormularza { get; set; }
        [XmlElement(ElementName = "WariantFormularza", Namespace = "http://crd.gov.pl/wzor/2021/11/29/11089/")]
        public string? WariantFormularza { get; set; }
        /// <summary>
        /// DataWytworzeniaFa stays as text. Nothing in this type parses it into a date, so a value
        /// in any format is accepted.
        /// </summary>
        [XmlElement(ElementName = "DataWytworzeniaFa", Namespace = "http://crd.gov.pl/wzor/2021/11/29/11089/")]
        public string? DataWytworzeniaFa { get; set; }
        [XmlElement(ElementName = "SystemInfo", Namespace = "http://crd.gov.pl/wzor/2021/11/29/11089/")]
        public string? SystemInfo { get; set; }
    }
}
