/*
 * Holds the PAYMENT element under MEDIA: lMediaNmbr and szPayDesc, both kept as strings with no
 * conversion.
 */
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.Makro
{
    [XmlRoot(ElementName = "PAYMENT")]
    public class PAYMENT
    {

        [XmlElement(ElementName = "lMediaNmbr")]
        public string LMediaNmbr { get; set; }

        [XmlElement(ElementName = "szPayDesc")]
        public string SzPayDesc { get; set; }
    }
}
