/*
 * Maps invoice line items: pozycje gathers one pozycja per invoice line, and each line keeps every
 * XML element as a raw string. The ids, prices, quantity, VAT rate and amounts also get XmlIgnore
 * companions of type int? or decimal?. These parse the string through zenrilor.PreEncjeERP.Funkcje
 * on each get and write it back with ToString on set, so the string stays the single stored value
 * and the only serialized form. Elements such as seria, data-waznosci, kod-kreskowy, upust, pkwiu
 * and kod-cn have no typed view and stay text.
 */
namespace NexoImporterFakturXML.XMLs.KamsoftOsozEdi2012
{
    [System.Xml.Serialization.XmlRootAttribute(ElementName="pozycja", Namespace="http://www.ks-ewd.pl/osoz-edi")]
    public class Pozycja
    {
        
        /// <summary>
        /// Only this id gets an int? view; nr-poz-faktury below stays text.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName="id-poz-faktury", Namespace="http://www.ks-ewd.pl/osoz-edi", IsNullable=false)]
        public string Idpozfaktury { get; set; }

        [System.Xml.Serialization.XmlIgnore()]
        public int? IdpozfakturyField
        {
            get
            {
                // Parsed on every read with no caching, so an edit to Idpozfaktury is seen by the
                // next get.
                return zenrilor.PreEncjeERP.Funkcje.PobierzInt(this.Idpozfaktury);
            }
            set
            {
                // int?.ToString writes "" for null, so clearing the id leaves an empty
                // id-poz-faktury element instead of removing it. With IsNullable=false, only a
                // null string makes the serializer omit the element.
                this.Idpozfaktury = value.ToString();
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(ElementName="nr-poz-faktury", Namespace="http://www.ks-ewd.pl/osoz-edi", IsNullable=false)]
        public string Nrpozfaktury { get; set; }

        /// <summary>
        /// Same element name as in Towar, and parsed the same way by PobierzInt in IdtowaruField.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName="id-towaru", Namespace="http://www.ks-ewd.pl/osoz-edi", IsNullable=false)]
        public string Idtowaru { get; set; }

        [System.Xml.Serialization.XmlIgnore()]
        public int? IdtowaruField
        {
            get
            {
                return zenrilor.PreEncjeERP.Funkcje.PobierzInt(this.Idtowaru);
            }
            set
            {
                this.Idtowaru = value.ToString();
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(ElementName="rodzaj-ceny", Namespace="http://www.ks-ewd.pl/osoz-edi", IsNullable=false)]
        public string Rodzajceny { get; set; }

        /// <summary>
        /// cena-netto-bu and cena-netto are parsed independently, and no relation between them is
        /// enforced here.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName="cena-netto-bu", Namespace="http://www.ks-ewd.pl/osoz-edi", IsNullable=false)]
        public string Cenanettobu { get; set; }

        [System.Xml.Serialization.XmlIgnore()]
        public decimal? CenanettobuField
        {
            get
            {
                return zenrilor.PreEncjeERP.Funkcje.PobierzDecimal(this.Cenanettobu);
            }
            set
            {
                // decimal.ToString follows the current culture, so 9.99m is stored as "9.99" or
                // "9,99" depending on the thread's decimal separator.
                this.Cenanettobu = value.ToString();
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(ElementName="cena-netto", Namespace="http://www.ks-ewd.pl/osoz-edi", IsNullable=false)]
        public string Cenanetto { get; set; }

        [System.Xml.Serialization.XmlIgnore()]
        public decimal? CenanettoField
        {
            get
            {
                return zenrilor.PreEncjeERP.Funkcje.PobierzDecimal(this.Cenanetto);
            }
            set
            {
                this.Cenanetto = value.ToString();
            }
        }

        /// <summary>
        /// Same independent pairing as the net prices, this time for cena-brutto-bu and
        /// cena-brutto.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName="cena-brutto-bu", Namespace="http://www.ks-ewd.pl/osoz-edi", IsNullable=false)]
        public string Cenabruttobu { get; set; }

        [System.Xml.Serialization.XmlIgnore()]
        public decimal? CenabruttobuField
        {
            get
            {
                return zenrilor.PreEncjeERP.Funkcje.PobierzDecimal(this.Cenabruttobu);
            }
            set
            {
                this.Cenabruttobu = value.ToString();
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(ElementName="cena-brutto", Namespace="http://www.ks-ewd.pl/osoz-edi", IsNullable=false)]
        public string Cenabrutto { get; set; }

        [System.Xml.Serialization.XmlIgnore()]
        public decimal? CenabruttoField
        {
            get
            {
                return zenrilor.PreEncjeERP.Funkcje.PobierzDecimal(this.Cenabrutto);
            }
            set
            {
                this.Cenabrutto = value.ToString();
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(ElementName="ilosc", Namespace="http://www.ks-ewd.pl/osoz-edi", IsNullable=false)]
        public string Ilosc { get; set; }

        /// <summary>
        /// The typed view is decimal?, not int?, so fractional quantities fit the type.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public decimal? IloscField
        {
            get
            {
                return zenrilor.PreEncjeERP.Funkcje.PobierzDecimal(this.Ilosc);
            }
            set
            {
                this.Ilosc = value.ToString();
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(ElementName="jednostka-miary", Namespace="http://www.ks-ewd.pl/osoz-edi", IsNullable=false)]
        public string Jednostkamiary { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(ElementName="stawka-vat", Namespace="http://www.ks-ewd.pl/osoz-edi", IsNullable=false)]
        public string Stawkavat { get; set; }

        /// <summary>
        /// The rate is a decimal? here, while Podsumowanie's Stawka keeps its rate as a string.
        /// Whatever text the element holds is passed to PobierzDecimal unchanged.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public decimal? StawkavatField
        {
            get
            {
                return zenrilor.PreEncjeERP.Funkcje.PobierzDecimal(this.Stawkavat);
            }
            set
            {
                this.Stawkavat = value.ToString();
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(ElementName="wartosc-vat", Namespace="http://www.ks-ewd.pl/osoz-edi", IsNullable=false)]
        public string Wartoscvat { get; set; }

        [System.Xml.Serialization.XmlIgnore()]
        public decimal? WartoscvatField
        {
            get
            {
                return zenrilor.PreEncjeERP.Funkcje.PobierzDecimal(this.Wartoscvat);
            }
            set
            {
                this.Wartoscvat = value.ToString();
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(ElementName="wartosc-vat-bu", Namespace="http://www.ks-ewd.pl/osoz-edi", IsNullable=false)]
        public string Wartoscvatbu { get; set; }

        /// <summary>
        /// Like the price pairs, wartosc-vat-bu is parsed separately from wartosc-vat above.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public decimal? WartoscvatbuField
        {
            get
            {
                return zenrilor.PreEncjeERP.Funkcje.PobierzDecimal(this.Wartoscvatbu);
            }
            set
            {
                this.Wartoscvatbu = value.ToString();
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(ElementName="wartosc-netto", Namespace="http://www.ks-ewd.pl/osoz-edi", IsNullable=false)]
        public string Wartoscnetto { get; set; }

        [System.Xml.Serialization.XmlIgnore()]
        public decimal? WartoscnettoField
        {
            get
            {
                return zenrilor.PreEncjeERP.Funkcje.PobierzDecimal(this.Wartoscnetto);
            }
            set
            {
                this.Wartoscnetto = value.ToString();
            }
        }

        /// <summary>
        /// Nothing here checks that wartosc-brutto equals wartosc-netto plus wartosc-vat, because
        /// each is parsed on its own.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName="wartosc-brutto", Namespace="http://www.ks-ewd.pl/osoz-edi", IsNullable=false)]
        public string Wartoscbrutto { get; set; }

        [System.Xml.Serialization.XmlIgnore()]
        public decimal? WartoscbruttoField
        {
            get
            {
                return zenrilor.PreEncjeERP.Funkcje.PobierzDecimal(this.Wartoscbrutto);
            }
            set
            {
                this.Wartoscbrutto = value.ToString();
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(ElementName="cena-detal-brutto", Namespace="http://www.ks-ewd.pl/osoz-edi", IsNullable=false)]
        public string Cenadetalbrutto { get; set; }

        /// <summary>
        /// Another decimal? view, with the same culture-dependent write on set as the other
        /// amounts.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public decimal? CenadetalbruttoField
        {
            get
            {
                return zenrilor.PreEncjeERP.Funkcje.PobierzDecimal(this.Cenadetalbrutto);
            }
            set
            {
                this.Cenadetalbrutto = value.ToString();
            }
        }

        /// <summary>
        /// This date stays text, unlike the header dates in Naglowek, which have DateTime? views.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName="data-waznosci", Namespace="http://www.ks-ewd.pl/osoz-edi", IsNullable=false)]
        public string Datawaznosci { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(ElementName="seria", Namespace="http://www.ks-ewd.pl/osoz-edi", IsNullable=false)]
        public string Seria { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(ElementName="kod-kreskowy", Namespace="http://www.ks-ewd.pl/osoz-edi", IsNullable=false)]
        public string Kodkreskowy { get; set; }

        /// <summary>
        /// upust and upust-kwota stay text, with no decimal view for either.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName="upust", Namespace="http://www.ks-ewd.pl/osoz-edi", IsNullable=false)]
        public string Upust { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(ElementName="upust-kwota", Namespace="http://www.ks-ewd.pl/osoz-edi", IsNullable=false)]
        public string Upustkwota { get; set; }

        /// <summary>
        /// From wytworca-nazwa down to nr-zezwolenia-import, every element is plain text with no
        /// typed companion.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName="wytworca-nazwa", Namespace="http://www.ks-ewd.pl/osoz-edi", IsNullable=false)]
        public string Wytworcanazwa { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(ElementName="wytworca-kraj", Namespace="http://www.ks-ewd.pl/osoz-edi", IsNullable=false)]
        public string Wytworcakraj { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(ElementName="pkwiu", Namespace="http://www.ks-ewd.pl/osoz-edi", IsNullable=false)]
        public string Pkwiu { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(ElementName="kod-cn", Namespace="http://www.ks-ewd.pl/osoz-edi", IsNullable=false)]
        public string Kodcn { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(ElementName="nr-zezwolenia-import", Namespace="http://www.ks-ewd.pl/osoz-edi", IsNullable=false)]
        public string Nrzezwoleniaimport { get; set; }
    }
    [System.Xml.Serialization.XmlRootAttribute(ElementName="pozycje", Namespace="http://www.ks-ewd.pl/osoz-edi")]
    public class Pozycje
    {
        
        /// <summary>
        /// Each pozycja child of pozycje becomes one list entry, in document order, with no extra
        /// wrapper.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName="pozycja", Namespace="http://www.ks-ewd.pl/osoz-edi", IsNullable=false)]
        public System.Collections.Generic.List<Pozycja> Pozycja { get; set; }
    }
}
