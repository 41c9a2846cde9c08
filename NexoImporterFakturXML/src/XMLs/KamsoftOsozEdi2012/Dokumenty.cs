/*
 * Maps the root dokumenty element of the osoz-edi namespace for XmlSerializer. Deserializing the
 * root fills the whole document graph in one pass: one info block, a contractor list, a goods list
 * and an invoice list, each read into its own class.
 */
namespace NexoImporterFakturXML.XMLs.KamsoftOsozEdi2012
{
    [System.Xml.Serialization.XmlRootAttribute(ElementName="dokumenty", Namespace="http://www.ks-ewd.pl/osoz-edi")]
    public class Dokumenty
    {
        
        /// <summary>
        /// With IsNullable=false, a null value makes the serializer leave this element out instead
        /// of writing it with xsi:nil.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName="info", Namespace="http://www.ks-ewd.pl/osoz-edi", IsNullable=false)]
        public Info Info { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(ElementName="kontrahenci", Namespace="http://www.ks-ewd.pl/osoz-edi", IsNullable=false)]
        public Kontrahenci Kontrahenci { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(ElementName="towary", Namespace="http://www.ks-ewd.pl/osoz-edi", IsNullable=false)]
        public Towary Towary { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(ElementName="faktury", Namespace="http://www.ks-ewd.pl/osoz-edi", IsNullable=false)]
        public Faktury Faktury { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="xmlns")]
        public string Xmlns { get; set; }
    }
}
