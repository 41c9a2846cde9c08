/*
 * Maps the osoz-edi dokumenty element, which gathers the document header, counterparties, goods
 * and invoices under one object. Info and Kontrahenci come from the KamsoftOsozEdi2012 namespace,
 * which is why that namespace is imported here.
 */
namespace NexoImporterFakturXML.XMLs.KamsoftXsl
{
    using System.Xml.Serialization;
    using NexoImporterFakturXML.XMLs.KamsoftOsozEdi2012;

    [XmlRoot(ElementName = "dokumenty", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
    public class Dokumenty
    {

        [XmlElement(ElementName = "info", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public Info Info { get; set; }

        [XmlElement(ElementName = "kontrahenci", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public Kontrahenci Kontrahenci { get; set; }

        [XmlElement(ElementName = "towary", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public Towary Towary { get; set; }

        [XmlElement(ElementName = "faktury", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public Faktury Faktury { get; set; }

        [XmlAttribute(AttributeName = "xmlns")]
        public string Xmlns { get; set; }

        /// <summary>
        /// Xsi maps the xmlns:xsi declaration through the reserved xmlns namespace, and
        /// SchemaLocation maps xsi:schemaLocation. Both are kept as raw strings.
        /// </summary>
        [XmlAttribute(AttributeName = "xsi", Namespace = "http://www.w3.org/2000/xmlns/")]
        public string Xsi { get; set; }

        [XmlAttribute(AttributeName = "schemaLocation", Namespace = "http://www.w3.org/2001/XMLSchema-instance")]
        public string SchemaLocation { get; set; }
    }

}
