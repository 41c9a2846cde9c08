/*
 * Represents one transaction under TAS. It gathers the header, store, customer, invoice, sale
 * lines, VAT summaries, totals, discounts and payment. XmlSerializer fills the single objects from
 * child elements with matching names, and the three lists from repeated elements.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.Makro
{
    [XmlRoot(ElementName = "NEW_TA")]
    public class NEW_TA
    {

        [XmlElement(ElementName = "HEADER")]
        public HEADER HEADER { get; set; }

        [XmlElement(ElementName = "EXT_STORE")]
        public EXT_STORE EXT_STORE { get; set; }

        [XmlElement(ElementName = "CUSTOMER")]
        public CUSTOMER CUSTOMER { get; set; }

        [XmlElement(ElementName = "INVOICE_ID")]
        public INVOICE_ID INVOICE_ID { get; set; }

        /// <summary>
        /// Each ART_SALE child adds one entry, in document order; there is no wrapper element
        /// around the lines.
        /// </summary>
        [XmlElement(ElementName = "ART_SALE")]
        public List<ART_SALE> ART_SALE { get; set; }

        [XmlElement(ElementName = "VAT")]
        public List<VAT> VAT { get; set; }

        [XmlElement(ElementName = "TOTAL")]
        public TOTAL TOTAL { get; set; }

        [XmlElement(ElementName = "DISC_STAT")]
        public List<DISC_STAT> DISC_STAT { get; set; }

        [XmlElement(ElementName = "MEDIA")]
        public MEDIA MEDIA { get; set; }
    }
}
