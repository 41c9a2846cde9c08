/*
 * Maps one DISC_STAT entry, and NEW_TA collects every such element into a list. dAmount is kept as
 * a string with no parsed view, unlike the amounts in TOTAL.
 */
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.Makro
{
    [XmlRoot(ElementName = "DISC_STAT")]
    public class DISC_STAT
    {

        [XmlElement(ElementName = "szDiscountID")]
        public string SzDiscountID { get; set; }

        [XmlElement(ElementName = "szDiscountName")]
        public string SzDiscountName { get; set; }

        [XmlElement(ElementName = "dAmount")]
        public string DAmount { get; set; }

        [XmlElement(ElementName = "szTaxRuleName")]
        public string SzTaxRuleName { get; set; }
    }
}
