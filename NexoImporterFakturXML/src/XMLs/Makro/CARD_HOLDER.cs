/*
 * Maps the CARD_HOLDER element nested under CUSTOMER: an identifier plus first and last name. Each
 * is taken verbatim from its child element and left null when absent.
 */
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.Makro
{
    [XmlRoot(ElementName = "CARD_HOLDER")]
    public class CARD_HOLDER
    {

        [XmlElement(ElementName = "szCardholderID")]
        public string SzCardholderID { get; set; }

        [XmlElement(ElementName = "szCardholderPartyPersonFirstName")]
        public string SzCardholderPartyPersonFirstName { get; set; }

        [XmlElement(ElementName = "szCardholderPartyPersonLastName")]
        public string SzCardholderPartyPersonLastName { get; set; }
    }
}
