/*
 * Maps the MEDIA element: the paid amount dTaPaid as unparsed text, plus a single nested PAYMENT
 * object.
 */
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.Makro
{
    [XmlRoot(ElementName = "MEDIA")]
    public class MEDIA
    {

        [XmlElement(ElementName = "dTaPaid")]
        public string DTaPaid { get; set; }

        [XmlElement(ElementName = "PAYMENT")]
        public PAYMENT PAYMENT { get; set; }
    }
}
