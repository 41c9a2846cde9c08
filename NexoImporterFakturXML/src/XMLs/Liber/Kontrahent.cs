/*
 * Describes a kontrahent element as text fields plus nested Adres, Kontakt and Bank objects.
 * XmlSerializer fills each nested object from the child element of the same name, and a missing
 * child leaves its property null.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.Liber
{
    [XmlRoot(ElementName = "kontrahent")]
    public class Kontrahent
    {

        [XmlElement(ElementName = "nazwa")]
        public string Nazwa { get; set; }

        [XmlElement(ElementName = "nip")]
        public string Nip { get; set; }

        [XmlElement(ElementName = "regon")]
        public string Regon { get; set; }

        [XmlElement(ElementName = "pesel")]
        public string Pesel { get; set; }

        /// <summary>
        /// There is no wrapper element, so each adres child of kontrahent becomes one list entry,
        /// in document order.
        /// </summary>
        [XmlElement(ElementName = "adres")]
        public List<Adres> Adres { get; set; }

        [XmlElement(ElementName = "kontakt")]
        public Kontakt Kontakt { get; set; }

        [XmlElement(ElementName = "bank")]
        public Bank Bank { get; set; }
    }
}
