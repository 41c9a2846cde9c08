/*
 * Maps XML onto plain classes for XmlSerializer. Output binds to the XSLT output element. The
 * other types, all in the osoz-edi namespace, cover file metadata, counterparties with bank
 * accounts, goods, an invoice header, invoice lines and per-rate VAT totals. Nested properties and
 * List members build the object tree as the reader descends. Most values stay raw strings, but the
 * DateTime and decimal members of Naglowek and Pozycja are converted by the serializer itself, so
 * a malformed value there fails the whole deserialization instead of leaving one field empty.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.KamsoftXsl
{
    /// <summary>
    /// Binds to an element named output in the XSLT namespace and reads its settings from plain
    /// attributes, which carry no namespace. An element with the same local name in any other
    /// namespace does not match.
    /// </summary>
    [XmlRoot(ElementName = "output", Namespace = "http://www.w3.org/1999/XSL/Transform")]
    public class Output
    {
        /// <summary>
        /// Kept as the raw attribute text; an absent attribute leaves the property null.
        /// </summary>
        [XmlAttribute(AttributeName = "encoding")]
        public string Encoding { get; set; }

        [XmlAttribute(AttributeName = "indent")]
        public string Indent { get; set; }

        [XmlAttribute(AttributeName = "method")]
        public string Method { get; set; }
    }

    /// <summary>
    /// Every osoz-edi element must carry that exact namespace URI. An element in no namespace or
    /// another one is skipped as unknown, and its property stays null.
    /// </summary>
    [XmlRoot(ElementName = "info", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
    public class Info
    {

        [XmlElement(ElementName = "wersja", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Wersja { get; set; }

        [XmlElement(ElementName = "copyright", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Copyright { get; set; }

        /// <summary>
        /// The creation date stays a string, unlike the DateTime dates in Naglowek, so any text is
        /// accepted and nothing is converted on read.
        /// </summary>
        [XmlElement(ElementName = "data-utworzenia", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Datautworzenia { get; set; }

        [XmlElement(ElementName = "komentarz", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Komentarz { get; set; }
    }

    /// <summary>
    /// Identity, address and phone are all read as text, so leading zeros or spaces in nip, regon
    /// or kod-pocztowy survive unchanged.
    /// </summary>
    [XmlRoot(ElementName = "kontrahent", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
    public class Kontrahent
    {

        [XmlElement(ElementName = "id-knt", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Idknt { get; set; }

        [XmlElement(ElementName = "nazwa", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Nazwa { get; set; }

        [XmlElement(ElementName = "nip", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Nip { get; set; }

        [XmlElement(ElementName = "regon", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Regon { get; set; }

        [XmlElement(ElementName = "ulica", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Ulica { get; set; }

        [XmlElement(ElementName = "nr-domu", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Nrdomu { get; set; }

        [XmlElement(ElementName = "kod-pocztowy", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Kodpocztowy { get; set; }

        [XmlElement(ElementName = "miejscowosc", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Miejscowosc { get; set; }

        [XmlElement(ElementName = "kraj", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Kraj { get; set; }

        [XmlElement(ElementName = "telefon", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Telefon { get; set; }

        /// <summary>
        /// Because konta is its own type, the account sits two levels down (kontrahent, then konta,
        /// then konto). Reaching a bank number means checking Konta and then Konto for null, since
        /// either element may be absent.
        /// </summary>
        [XmlElement(ElementName = "konta", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public Konta Konta { get; set; }
    }

    [XmlRoot(ElementName = "konto", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
    public class Konto
    {

        [XmlElement(ElementName = "bank-nazwa", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Banknazwa { get; set; }

        [XmlElement(ElementName = "bank-nr-konta", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Banknrkonta { get; set; }
    }

    /// <summary>
    /// Binds one konto element; the type has no collection to hold more than one.
    /// </summary>
    [XmlRoot(ElementName = "konta", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
    public class Konta
    {

        [XmlElement(ElementName = "konto", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public Konto Konto { get; set; }
    }

    /// <summary>
    /// The List is marked XmlElement, so kontrahent elements are read as direct repeated children
    /// of kontrahenci, with no extra container element between them.
    /// </summary>
    [XmlRoot(ElementName = "kontrahenci", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
    public class Kontrahenci
    {

        [XmlElement(ElementName = "kontrahent", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public List<Kontrahent> Kontrahent { get; set; }
    }

    /// <summary>
    /// stawka-vat stays a string here and in Pozycja and Stawka, so a rate written as non-numeric
    /// text is still accepted.
    /// </summary>
    [XmlRoot(ElementName = "towar", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
    public class Towar
    {

        [XmlElement(ElementName = "id-towaru", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Idtowaru { get; set; }

        [XmlElement(ElementName = "nazwa", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Nazwa { get; set; }

        [XmlElement(ElementName = "stawka-vat", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Stawkavat { get; set; }

        [XmlElement(ElementName = "pkwiu", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Pkwiu { get; set; }
    }

    /// <summary>
    /// Same flattened-list pattern as Kontrahenci: towar elements repeat directly inside towary.
    /// </summary>
    [XmlRoot(ElementName = "towary", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
    public class Towary
    {
        [XmlElement(ElementName = "towar", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public List<Towar> Towar { get; set; }
    }

    /// <summary>
    /// XmlSerializer parses the DateTime and decimal members by XML Schema rules, not the machine's
    /// culture. A decimal needs a period, so "123.45" reads as 123.45m while "123,45" or an empty
    /// element throws. A missing element leaves DateTime.MinValue or 0m, which cannot be told apart
    /// from a real value.
    /// </summary>
    [XmlRoot(ElementName = "naglowek", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
    public class Naglowek
    {

        [XmlElement(ElementName = "data-wystawienia", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public DateTime Datawystawienia { get; set; }

        [XmlElement(ElementName = "data-sprzedazy", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public DateTime Datasprzedazy { get; set; }

        [XmlElement(ElementName = "id-knt-sprzedawcy", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Idkntsprzedawcy { get; set; }

        [XmlElement(ElementName = "id-knt-nabywcy", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Idkntnabywcy { get; set; }

        [XmlElement(ElementName = "id-knt-odbiorcy", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Idkntodbiorcy { get; set; }

        [XmlElement(ElementName = "id-knt-platnika", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Idkntplatnika { get; set; }

        [XmlElement(ElementName = "termin-platnosci", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public DateTime Terminplatnosci { get; set; }

        [XmlElement(ElementName = "nr-faktury", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Nrfaktury { get; set; }

        [XmlElement(ElementName = "typ-faktury", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Typfaktury { get; set; }

        [XmlElement(ElementName = "rodzaj-faktury", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Rodzajfaktury { get; set; }

        [XmlElement(ElementName = "tytul-faktury", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Tytulfaktury { get; set; }

        [XmlElement(ElementName = "id-faktury", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Idfaktury { get; set; }

        [XmlElement(ElementName = "uwagi", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Uwagi { get; set; }

        [XmlElement(ElementName = "czy-korekta", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Czykorekta { get; set; }

        [XmlElement(ElementName = "czy-przecena", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Czyprzecena { get; set; }

        /// <summary>
        /// These three totals are decimals, but the -pln totals below are strings, so only these
        /// are format-checked on read.
        /// </summary>
        [XmlElement(ElementName = "wartosc-netto", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public decimal Wartoscnetto { get; set; }

        [XmlElement(ElementName = "wartosc-brutto", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public decimal Wartoscbrutto { get; set; }

        [XmlElement(ElementName = "wartosc-vat", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public decimal Wartoscvat { get; set; }

        [XmlElement(ElementName = "forma-platnosci", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Formaplatnosci { get; set; }

        [XmlElement(ElementName = "liczba-poz", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Liczbapoz { get; set; }

        /// <summary>
        /// data-dostawy is a string, unlike data-wystawienia and data-sprzedazy, so an empty or
        /// free-form delivery date never stops the read.
        /// </summary>
        [XmlElement(ElementName = "data-dostawy", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Datadostawy { get; set; }

        /// <summary>
        /// waluta and waluta-kurs stay text, and nothing here converts between currency and PLN;
        /// the -pln fields are taken as given.
        /// </summary>
        [XmlElement(ElementName = "waluta", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Waluta { get; set; }

        [XmlElement(ElementName = "waluta-kurs", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Walutakurs { get; set; }

        [XmlElement(ElementName = "wartosc-brutto-pln", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Wartoscbruttopln { get; set; }

        [XmlElement(ElementName = "wartosc-netto-pln", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Wartoscnettopln { get; set; }

        [XmlElement(ElementName = "wartosc-vat-pln", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Wartoscvatpln { get; set; }
    }

    /// <summary>
    /// Pozycja and Towar share the id-towaru element but no object reference, so pairing a line
    /// with its product needs a lookup by that string.
    /// </summary>
    [XmlRoot(ElementName = "pozycja", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
    public class Pozycja
    {

        [XmlElement(ElementName = "id-poz-faktury", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Idpozfaktury { get; set; }

        [XmlElement(ElementName = "nr-poz-faktury", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Nrpozfaktury { get; set; }

        [XmlElement(ElementName = "id-towaru", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Idtowaru { get; set; }

        /// <summary>
        /// These six prices, and ilosc, must each be a period-separated decimal if present; an
        /// absent one reads as 0m.
        /// </summary>
        [XmlElement(ElementName = "cena-netto-bu", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public decimal Cenanettobu { get; set; }

        [XmlElement(ElementName = "cena-netto", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public decimal Cenanetto { get; set; }

        [XmlElement(ElementName = "wartosc-netto", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public decimal Wartoscnetto { get; set; }

        [XmlElement(ElementName = "cena-brutto-bu", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public decimal Cenabruttobu { get; set; }

        [XmlElement(ElementName = "cena-brutto", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public decimal Cenabrutto { get; set; }

        [XmlElement(ElementName = "wartosc-brutto", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public decimal Wartoscbrutto { get; set; }

        [XmlElement(ElementName = "rodzaj-ceny", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Rodzajceny { get; set; }

        [XmlElement(ElementName = "ilosc", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public decimal Ilosc { get; set; }

        [XmlElement(ElementName = "jednostka-miary", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Jednostkamiary { get; set; }

        [XmlElement(ElementName = "stawka-vat", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Stawkavat { get; set; }

        /// <summary>
        /// wartosc-vat is a string here, though the net and gross values are decimals, so summing
        /// VAT over lines needs its own parsing.
        /// </summary>
        [XmlElement(ElementName = "wartosc-vat", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Wartoscvat { get; set; }

        [XmlElement(ElementName = "data-waznosci", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Datawaznosci { get; set; }

        [XmlElement(ElementName = "seria", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Seria { get; set; }

        [XmlElement(ElementName = "kod-kreskowy", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Kodkreskowy { get; set; }

        [XmlElement(ElementName = "upust", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Upust { get; set; }

        [XmlElement(ElementName = "pkwiu", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Pkwiu { get; set; }
    }

    [XmlRoot(ElementName = "pozycje", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
    public class Pozycje
    {

        /// <summary>
        /// pozycja elements repeat directly under pozycje, and the List keeps them in document
        /// order.
        /// </summary>
        [XmlElement(ElementName = "pozycja", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public List<Pozycja> Pozycja { get; set; }
    }

    /// <summary>
    /// Every amount here is a string, including the -pln copies, so none of Naglowek's decimal
    /// checks apply.
    /// </summary>
    [XmlRoot(ElementName = "stawka", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
    public class Stawka
    {

        [XmlElement(ElementName = "stawka-vat", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Stawkavat { get; set; }

        [XmlElement(ElementName = "wartosc-vat", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Wartoscvat { get; set; }

        [XmlElement(ElementName = "wartosc-vat-pln", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Wartoscvatpln { get; set; }

        [XmlElement(ElementName = "wartosc-netto", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Wartoscnetto { get; set; }

        [XmlElement(ElementName = "wartosc-netto-pln", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Wartoscnettopln { get; set; }

        [XmlElement(ElementName = "wartosc-brutto", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Wartoscbrutto { get; set; }

        [XmlElement(ElementName = "wartosc-brutto-pln", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Wartoscbruttopln { get; set; }
    }
}
