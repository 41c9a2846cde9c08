/*
 * Root of the Faktura format, binding the header, line items, payments, VAT table, discounts and
 * related documents, each to one child element.
 */
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.Faktura
{
    [XmlRoot(ElementName = "Faktura")]
    public class Faktura
    {
        /// <summary>
        /// Element names keep their Polish letters, as in Nagłówek and Płatności, and must match
        /// the XML exactly, even though property names drop them.
        /// </summary>
        [XmlElement(ElementName = "Nagłówek")]
        public Nagłówek Naglowek { get; set; }
        [XmlElement(ElementName = "Pozycje")]
        public Pozycje Pozycje { get; set; }
        [XmlElement(ElementName = "Płatności")]
        public Platnosci Platnosci { get; set; }
        [XmlElement(ElementName = "Tabela_VAT")]
        public Tabela_VAT Tabela_VAT { get; set; }
        [XmlElement(ElementName = "Rabaty")]
        public Rabaty Rabaty { get; set; }
        [XmlElement(ElementName = "Dokumenty_zwiazane")]
        public Dokumenty_zwiazane Dokumenty_zwiazane { get; set; }
    }

}
