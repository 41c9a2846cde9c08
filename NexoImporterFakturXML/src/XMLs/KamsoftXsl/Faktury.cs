/*
 * Maps the invoices section: every faktura child in the osoz-edi namespace is added to the Faktura
 * list in the order it appears.
 */
namespace NexoImporterFakturXML.XMLs.KamsoftXsl
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    [XmlRoot(ElementName = "faktury", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
    public class Faktury
    {

        [XmlElement(ElementName = "faktura", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public List<Faktura> Faktura { get; set; }
    }

}
