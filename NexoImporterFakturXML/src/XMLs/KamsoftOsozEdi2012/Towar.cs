/*
 * Maps the goods catalogue: towary gathers one towar per product. Each towar keeps its XML
 * elements as strings and adds int? views for both ids and a decimal? view for the VAT rate. The
 * typed views parse through zenrilor.PreEncjeERP.Funkcje on each get and write back with ToString
 * on set. XmlIgnore keeps them out of serialization, so only the string form is written.
 */
namespace NexoImporterFakturXML.XMLs.KamsoftOsozEdi2012
{
    [System.Xml.Serialization.XmlRootAttribute(ElementName="towar", Namespace="http://www.ks-ewd.pl/osoz-edi")]
    public class Towar
    {
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName="id-towaru", Namespace="http://www.ks-ewd.pl/osoz-edi", IsNullable=false)]
        public string Idtowaru { get; set; }

        [System.Xml.Serialization.XmlIgnore()]
        public int? IdtowaruField
        {
            get
            {
                // Parsed on every get, so the value always reflects the current text of id-towaru.
                return zenrilor.PreEncjeERP.Funkcje.PobierzInt(this.Idtowaru);
            }
            set
            {
                this.Idtowaru = value.ToString();
            }
        }

        /// <summary>
        /// A second id carried alongside id-towaru. The two are parsed separately, and nothing here
        /// checks that they agree.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName="id-towaru-ks", Namespace="http://www.ks-ewd.pl/osoz-edi", IsNullable=false)]
        public string Idtowaruks { get; set; }

        [System.Xml.Serialization.XmlIgnore()]
        public int? IdtowaruksField
        {
            get
            {
                return zenrilor.PreEncjeERP.Funkcje.PobierzInt(this.Idtowaruks);
            }
            set
            {
                // Setting null stores "" through Nullable.ToString, so the element is still
                // written, but empty.
                this.Idtowaruks = value.ToString();
            }
        }

        /// <summary>
        /// nazwa through opakowanie are kept only as text.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName="nazwa", Namespace="http://www.ks-ewd.pl/osoz-edi", IsNullable=false)]
        public string Nazwa { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(ElementName="postac", Namespace="http://www.ks-ewd.pl/osoz-edi", IsNullable=false)]
        public string Postac { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(ElementName="dawka", Namespace="http://www.ks-ewd.pl/osoz-edi", IsNullable=false)]
        public string Dawka { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(ElementName="opakowanie", Namespace="http://www.ks-ewd.pl/osoz-edi", IsNullable=false)]
        public string Opakowanie { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(ElementName="stawka-vat", Namespace="http://www.ks-ewd.pl/osoz-edi", IsNullable=false)]
        public string Stawkavat { get; set; }

        [System.Xml.Serialization.XmlIgnore()]
        public decimal? StawkavatField
        {
            get
            {
                return zenrilor.PreEncjeERP.Funkcje.PobierzDecimal(this.Stawkavat);
            }
            set
            {
                // decimal.ToString uses the current culture, so 8m is stored as "8" and 5.5m as
                // "5.5" or "5,5" depending on the decimal separator.
                this.Stawkavat = value.ToString();
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(ElementName="pkwiu", Namespace="http://www.ks-ewd.pl/osoz-edi", IsNullable=false)]
        public string Pkwiu { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(ElementName="podmiot-odpowiedzialny-nazwa", Namespace="http://www.ks-ewd.pl/osoz-edi", IsNullable=false)]
        public string Podmiotodpowiedzialnynazwa { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(ElementName="podmiot-odpowiedzialny-kraj", Namespace="http://www.ks-ewd.pl/osoz-edi", IsNullable=false)]
        public string Podmiotodpowiedzialnykraj { get; set; }

        /// <summary>
        /// temperatura is kept as text, so any unit or range written inside it is returned
        /// unchanged.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName="temperatura", Namespace="http://www.ks-ewd.pl/osoz-edi", IsNullable=false)]
        public string Temperatura { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(ElementName="kod-cn", Namespace="http://www.ks-ewd.pl/osoz-edi", IsNullable=false)]
        public string Kodcn { get; set; }
    }
    [System.Xml.Serialization.XmlRootAttribute(ElementName="towary", Namespace="http://www.ks-ewd.pl/osoz-edi")]
    public class Towary
    {
        
        /// <summary>
        /// Each towar child of towary becomes one entry in document order.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName="towar", Namespace="http://www.ks-ewd.pl/osoz-edi", IsNullable=false)]
        public System.Collections.Generic.List<Towar> Towar { get; set; }
    }
}
