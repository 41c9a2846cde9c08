/*
 * Maps one VAT summary entry, and NEW_TA gathers each VAT element into a list. All four values,
 * including the amounts, stay strings with no parsed decimal views.
 */
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.Makro
{
    [XmlRoot(ElementName = "VAT")]
    public class VAT
    {

        [XmlElement(ElementName = "szVatPrintCode")]
        public string SzVatPrintCode { get; set; }

        [XmlElement(ElementName = "dVatValue")]
        public string DVatValue { get; set; }

        [XmlElement(ElementName = "dVatTotalSale")]
        public string DVatTotalSale { get; set; }

        [XmlElement(ElementName = "dTotalSale")]
        public string DTotalSale { get; set; }
    }
}
