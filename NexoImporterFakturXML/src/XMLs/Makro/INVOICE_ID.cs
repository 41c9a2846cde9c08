/*
 * Keeps the two identifiers from an INVOICE_ID element, szInvoiceID and szInvoiceIDPDF, as
 * separate strings exactly as the XML gives them.
 */
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.Makro
{
    [XmlRoot(ElementName = "INVOICE_ID")]
    public class INVOICE_ID
    {

        [XmlElement(ElementName = "szInvoiceID")]
        public string SzInvoiceID { get; set; }

        [XmlElement(ElementName = "szInvoiceIDPDF")]
        public string SzInvoiceIDPDF { get; set; }
    }
}
