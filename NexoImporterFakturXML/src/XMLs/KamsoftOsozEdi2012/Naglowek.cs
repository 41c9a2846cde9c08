/*
 * Maps the naglowek invoice header. Every element is kept as the raw string read from XML, and
 * several date, id and amount elements also get a typed companion property marked XmlIgnore. The
 * companion getter parses the string through zenrilor.PreEncjeERP.Funkcje on each read, and the
 * setter writes the value back with ToString. Both properties therefore share one stored value,
 * and only the string one is serialized. Flags such as czy-duplikat, czy-korekta and
 * czy-faktura-elektroniczna, and fields such as nr-faktury and forma-platnosci, have no typed view
 * and are passed on as text.
 */
namespace NexoImporterFakturXML.XMLs.KamsoftOsozEdi2012
{
    [System.Xml.Serialization.XmlRootAttribute(ElementName="naglowek", Namespace="http://www.ks-ewd.pl/osoz-edi")]
    public class Naglowek
    {
        
        /// <summary>
        /// Left as text; no boolean parsing is applied to this flag here.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName="czy-duplikat", Namespace="http://www.ks-ewd.pl/osoz-edi", IsNullable=false)]
        public string Czyduplikat { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(ElementName="data-wystawienia", Namespace="http://www.ks-ewd.pl/osoz-edi", IsNullable=false)]
        public string Datawystawienia { get; set; }

        /// <summary>
        /// XmlIgnore keeps this property out of serialization, so the element is not written twice;
        /// the date itself lives only in Datawystawienia.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public System.Nullable<System.DateTime> DatawystawieniaField
        {
            get
            {
                // Parsed on every read and never cached, so a change to Datawystawienia is seen by
                // the very next get.
                return zenrilor.PreEncjeERP.Funkcje.PobierzDate(this.Datawystawienia);
            }
            set
            {
                // Nullable<DateTime>.ToString returns an empty string for null. Otherwise it uses
                // DateTime.ToString with the current culture's default format, which includes the
                // time. The element is then written in that form rather than in the form it was
                // read.
                this.Datawystawienia = value.ToString();
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(ElementName="data-sprzedazy", Namespace="http://www.ks-ewd.pl/osoz-edi", IsNullable=false)]
        public string Datasprzedazy { get; set; }

        [System.Xml.Serialization.XmlIgnore()]
        public System.Nullable<System.DateTime> DatasprzedazyField
        {
            get
            {
                return zenrilor.PreEncjeERP.Funkcje.PobierzDate(this.Datasprzedazy);
            }
            set
            {
                this.Datasprzedazy = value.ToString();
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(ElementName="id-knt-sprzedawcy", Namespace="http://www.ks-ewd.pl/osoz-edi", IsNullable=false)]
        public string Idkntsprzedawcy { get; set; }

        /// <summary>
        /// Parsed from the text of id-knt-sprzedawcy by PobierzInt each time it is read.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public int? IdkntsprzedawcyField
        {
            get
            {
                return zenrilor.PreEncjeERP.Funkcje.PobierzInt(this.Idkntsprzedawcy);
            }
            set
            {
                // Setting 42 stores "42", and setting null stores "", so the element is then
                // written empty rather than omitted.
                this.Idkntsprzedawcy = value.ToString();
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(ElementName="czy-faktura-elektroniczna", Namespace="http://www.ks-ewd.pl/osoz-edi", IsNullable=false)]
        public string Czyfakturaelektroniczna { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(ElementName="id-knt-nabywcy", Namespace="http://www.ks-ewd.pl/osoz-edi", IsNullable=false)]
        public string Idkntnabywcy { get; set; }

        /// <summary>
        /// Same read-on-get and write-on-set pairing as IdkntsprzedawcyField, applied to
        /// id-knt-nabywcy.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public int? IdkntnabywcyField
        {
            get
            {
                return zenrilor.PreEncjeERP.Funkcje.PobierzInt(this.Idkntnabywcy);
            }
            set
            {
                this.Idkntnabywcy = value.ToString();
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(ElementName="termin-platnosci", Namespace="http://www.ks-ewd.pl/osoz-edi", IsNullable=false)]
        public string Terminplatnosci { get; set; }

        /// <summary>
        /// Third DateTime? view in the header. Setting it follows the same culture-dependent
        /// ToString as DatawystawieniaField.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public System.Nullable<System.DateTime> TerminplatnosciField
        {
            get
            {
                return zenrilor.PreEncjeERP.Funkcje.PobierzDate(this.Terminplatnosci);
            }
            set
            {
                this.Terminplatnosci = value.ToString();
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(ElementName="nr-faktury", Namespace="http://www.ks-ewd.pl/osoz-edi", IsNullable=false)]
        public string Nrfaktury { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(ElementName="typ-faktury", Namespace="http://www.ks-ewd.pl/osoz-edi", IsNullable=false)]
        public string Typfaktury { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(ElementName="id-faktury", Namespace="http://www.ks-ewd.pl/osoz-edi", IsNullable=false)]
        public string Idfaktury { get; set; }

        /// <summary>
        /// Typed view of id-faktury, parsed by PobierzInt on every get.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public int? IdfakturyField
        {
            get
            {
                return zenrilor.PreEncjeERP.Funkcje.PobierzInt(this.Idfaktury);
            }
            set
            {
                this.Idfaktury = value.ToString();
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(ElementName="uwagi", Namespace="http://www.ks-ewd.pl/osoz-edi", IsNullable=false)]
        public string Uwagi { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(ElementName="gid", Namespace="http://www.ks-ewd.pl/osoz-edi", IsNullable=false)]
        public string Gid { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(ElementName="nr-rezerwacji", Namespace="http://www.ks-ewd.pl/osoz-edi", IsNullable=false)]
        public string Nrrezerwacji { get; set; }

        /// <summary>
        /// Net total of the invoice as text; WartoscnettoField below gives its decimal form.
        /// </summary>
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
                // decimal.ToString follows the current culture, so 1234.5m is stored as "1234.5"
                // or "1234,5" depending on the decimal separator of the running thread.
                this.Wartoscnetto = value.ToString();
            }
        }

        /// <summary>
        /// The amount in words is kept as text only and has no typed companion.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName="wartosc-brutto-slownie", Namespace="http://www.ks-ewd.pl/osoz-edi", IsNullable=false)]
        public string Wartoscbruttoslownie { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(ElementName="wartosc-brutto", Namespace="http://www.ks-ewd.pl/osoz-edi", IsNullable=false)]
        public string Wartoscbrutto { get; set; }

        /// <summary>
        /// Read independently of WartoscnettoField and WartoscvatField; nothing here checks that
        /// gross equals net plus VAT.
        /// </summary>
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

        [System.Xml.Serialization.XmlElementAttribute(ElementName="forma-platnosci", Namespace="http://www.ks-ewd.pl/osoz-edi", IsNullable=false)]
        public string Formaplatnosci { get; set; }

        /// <summary>
        /// Unlike the id elements above that have an int? companion, this one stays text.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName="id-hrt-p2", Namespace="http://www.ks-ewd.pl/osoz-edi", IsNullable=false)]
        public string Idhrtp2 { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(ElementName="czy-korekta", Namespace="http://www.ks-ewd.pl/osoz-edi", IsNullable=false)]
        public string Czykorekta { get; set; }

        /// <summary>
        /// The line count stays text, and nothing in this class compares it with the number of
        /// pozycja entries.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName="liczba-poz", Namespace="http://www.ks-ewd.pl/osoz-edi", IsNullable=false)]
        public string Liczbapoz { get; set; }
    }
}
