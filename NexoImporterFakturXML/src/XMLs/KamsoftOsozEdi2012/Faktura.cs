/*
 * Maps one faktura element as a header, line items and a summary, and maps faktury as the
 * container that collects them. A document can carry several invoices, each reached through
 * Dokumenty.Faktury.Faktura.
 */
namespace NexoImporterFakturXML.XMLs.KamsoftOsozEdi2012
{
    using System.Xml.Serialization;

    [XmlRoot(ElementName="faktura", Namespace="http://www.ks-ewd.pl/osoz-edi")]
    public class Faktura
    {
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName="naglowek", Namespace="http://www.ks-ewd.pl/osoz-edi", IsNullable=false)]
        public Naglowek Naglowek { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(ElementName="pozycje", Namespace="http://www.ks-ewd.pl/osoz-edi", IsNullable=false)]
        public Pozycje Pozycje { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(ElementName="podsumowanie", Namespace="http://www.ks-ewd.pl/osoz-edi", IsNullable=false)]
        public Podsumowanie Podsumowanie { get; set; }
    }
    [System.Xml.Serialization.XmlRootAttribute(ElementName="faktury", Namespace="http://www.ks-ewd.pl/osoz-edi")]
    public class Faktury
    {
        
        /// <summary>
        /// The attribute sits on a list with no wrapper element, so each faktura child of faktury
        /// becomes one entry, in document order.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName="faktura", Namespace="http://www.ks-ewd.pl/osoz-edi", IsNullable=false)]
        public System.Collections.Generic.List<Faktura> Faktura { get; set; }
    }
}
