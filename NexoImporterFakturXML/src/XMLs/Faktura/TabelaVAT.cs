/*
 * Binds the VAT summary as a list of rate rows. Their net, VAT and gross amounts stay raw strings
 * with no decimal companions, so callers parse them themselves.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.Faktura
{

    [XmlRoot(ElementName = "Stawka_VAT")]
    public class Stawka_VAT
    {
        [XmlElement(ElementName = "Typ")]
        public string Typ { get; set; }
        [XmlElement(ElementName = "Netto")]
        public string Netto { get; set; }
        [XmlElement(ElementName = "VAT")]
        public string VAT { get; set; }
        [XmlElement(ElementName = "Brutto")]
        public string Brutto { get; set; }
    }

    [XmlRoot(ElementName = "Tabela_VAT")]
    public class Tabela_VAT
    {
        [XmlElement(ElementName = "Stawka_VAT")]
        public List<Stawka_VAT> Stawka_VAT { get; set; }
    }

}
