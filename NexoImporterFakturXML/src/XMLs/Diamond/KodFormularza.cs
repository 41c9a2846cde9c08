/*
 * Maps KodFormularza, whose two attributes and whose text content end up in three separate
 * properties.
 */
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.Diamond
{
    [XmlRoot(ElementName = "KodFormularza", Namespace = "http://crd.gov.pl/wzor/2021/11/29/11089/")]
    public class KodFormularza
    {
        /// <summary>
        /// The attributes carry no namespace, so they match only unprefixed attributes; the
        /// element's text goes to Text.
        /// </summary>
        [XmlAttribute(AttributeName = "kodSystemowy")]
        public string? KodSystemowy { get; set; }
        [XmlAttribute(AttributeName = "wersjaSchemy")]
        public string? WersjaSchemy { get; set; }
        [XmlText]
        public string? Text { get; set; }
    }
}
