/*
 * Maps the tel1, tel2 and fax children of a kontakt element to strings exactly as they appear in
 * the XML, leaving any missing one null.
 */
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.Liber
{
    [XmlRoot(ElementName = "kontakt")]
    public class Kontakt
    {

        [XmlElement(ElementName = "tel1")]
        public string Tel1 { get; set; }

        [XmlElement(ElementName = "tel2")]
        public string Tel2 { get; set; }

        [XmlElement(ElementName = "fax")]
        public string Fax { get; set; }
    }
}
