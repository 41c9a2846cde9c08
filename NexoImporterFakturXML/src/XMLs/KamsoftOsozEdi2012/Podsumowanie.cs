/*
 * Maps the invoice summary: podsumowanie holds a stawki list, and each stawka carries one VAT-rate
 * line with its rate, VAT, net and gross amounts and a description. All of these are kept as raw
 * strings with no typed companions.
 */
namespace NexoImporterFakturXML.XMLs.KamsoftOsozEdi2012
{
    [System.Xml.Serialization.XmlRootAttribute(ElementName="stawka", Namespace="http://www.ks-ewd.pl/osoz-edi")]
    public class Stawka
    {
        
        /// <summary>
        /// Unlike Pozycja.Stawkavat, this rate has no decimal view, so it is returned exactly as
        /// written in the file.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName="stawka-vat", Namespace="http://www.ks-ewd.pl/osoz-edi", IsNullable=false)]
        public string Stawkavat { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(ElementName="wartosc-vat", Namespace="http://www.ks-ewd.pl/osoz-edi", IsNullable=false)]
        public string Wartoscvat { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(ElementName="wartosc-netto", Namespace="http://www.ks-ewd.pl/osoz-edi", IsNullable=false)]
        public string Wartoscnetto { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(ElementName="wartosc-brutto", Namespace="http://www.ks-ewd.pl/osoz-edi", IsNullable=false)]
        public string Wartoscbrutto { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(ElementName="opis", Namespace="http://www.ks-ewd.pl/osoz-edi", IsNullable=false)]
        public string Opis { get; set; }
    }
    [System.Xml.Serialization.XmlRootAttribute(ElementName="stawki", Namespace="http://www.ks-ewd.pl/osoz-edi")]
    public class Stawki
    {
        
        /// <summary>
        /// Each stawka child becomes one entry in document order. Nothing here checks that the
        /// entries add up to the header totals in Naglowek.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName="stawka", Namespace="http://www.ks-ewd.pl/osoz-edi", IsNullable=false)]
        public System.Collections.Generic.List<Stawka> Stawka { get; set; }
    }
    [System.Xml.Serialization.XmlRootAttribute(ElementName="podsumowanie", Namespace="http://www.ks-ewd.pl/osoz-edi")]
    public class Podsumowanie
    {
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName="stawki", Namespace="http://www.ks-ewd.pl/osoz-edi", IsNullable=false)]
        public Stawki Stawki { get; set; }
    }
}
