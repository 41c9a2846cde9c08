/*
 * Groups the KEY_CUSTOMER and CARD_HOLDER sub-elements of a transaction's CUSTOMER element; either
 * object stays null if its element is missing.
 */
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.Makro
{
    [XmlRoot(ElementName = "CUSTOMER")]
    public class CUSTOMER
    {

        [XmlElement(ElementName = "KEY_CUSTOMER")]
        public KEY_CUSTOMER KEY_CUSTOMER { get; set; }

        [XmlElement(ElementName = "CARD_HOLDER")]
        public CARD_HOLDER CARD_HOLDER { get; set; }
    }
}
