/*
 * Maps an XML invoice export, rooted at a dokumenty element, onto plain classes that XmlSerializer
 * fills by reflection. Kamsoft is the root type and holds an info block, a list of parties, a list
 * of goods and a list of invoices. Each invoice nests a header, its line items and a per-VAT-rate
 * summary. Every element is bound to one and the same namespace, so input in another namespace or
 * none does not bind: a wrong root makes Deserialize throw, while a wrong child is skipped and its
 * property stays null or at its default. Nothing here checks values or links records beyond what
 * the serializer itself does.
 */
using System;
using System.Collections.Generic;

namespace NexoImporterFakturXML.XMLs.Kamsoft
{
    /// <summary>
    /// The class name System hides the System namespace for code inside this namespace, which is
    /// why every attribute spells out global::System.Xml.Serialization; a plain System.Xml here
    /// would resolve against this class and fail to compile. Its XmlRoot only matters when System
    /// is serialized on its own; nested under info, the element name comes from the XmlElement on
    /// Info.System.
    /// </summary>
    [global::System.Xml.Serialization.XmlRoot(ElementName = "system", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
    public class System
    {
        [global::System.Xml.Serialization.XmlElement(ElementName = "symbol", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Symbol { get; set; }

        [global::System.Xml.Serialization.XmlElement(ElementName = "nazwa", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Nazwa { get; set; }

        [global::System.Xml.Serialization.XmlElement(ElementName = "producent", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Producent { get; set; }

        [global::System.Xml.Serialization.XmlElement(ElementName = "email", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Email { get; set; }
    }

    /// <summary>
    /// All values here stay as raw strings, with the system block as the only nested object.
    /// </summary>
    [global::System.Xml.Serialization.XmlRoot(ElementName = "info", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
    public class Info
    {
        [global::System.Xml.Serialization.XmlElement(ElementName = "wersja", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Wersja { get; set; }

        [global::System.Xml.Serialization.XmlElement(ElementName = "copyright", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Copyright { get; set; }

        /// <summary>
        /// The property type System is this namespace's class, not the framework namespace, because
        /// the nearer declaration wins name lookup.
        /// </summary>
        [global::System.Xml.Serialization.XmlElement(ElementName = "system", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public System System { get; set; }
    }

    /// <summary>
    /// Naglowek has three id-knt-* elements, but nothing in these classes links them to id-knt
    /// here, so matching an invoice header to its parties is left to the caller.
    /// </summary>
    [global::System.Xml.Serialization.XmlRoot(ElementName = "kontrahent", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
    public class Kontrahent
    {
        [global::System.Xml.Serialization.XmlElement(ElementName = "id-knt", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Idknt { get; set; }

        [global::System.Xml.Serialization.XmlElement(ElementName = "nazwa", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Nazwa { get; set; }

        [global::System.Xml.Serialization.XmlElement(ElementName = "nip", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Nip { get; set; }

        [global::System.Xml.Serialization.XmlElement(ElementName = "ulica", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Ulica { get; set; }

        [global::System.Xml.Serialization.XmlElement(ElementName = "kod-pocztowy", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Kodpocztowy { get; set; }

        [global::System.Xml.Serialization.XmlElement(ElementName = "miejscowosc", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Miejscowosc { get; set; }
    }

    [global::System.Xml.Serialization.XmlRoot(ElementName = "kontrahenci", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
    public class Kontrahenci
    {
        /// <summary>
        /// Because the list uses XmlElement rather than XmlArray, each kontrahent element sits
        /// directly inside kontrahenci with no extra wrapper, the kontrahenci element being this
        /// class itself; towary, pozycje, stawki and faktury follow the same pattern.
        /// </summary>
        [global::System.Xml.Serialization.XmlElement(ElementName = "kontrahent", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public List<Kontrahent> Kontrahent { get; set; }
    }

    [global::System.Xml.Serialization.XmlRoot(ElementName = "towar", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
    public class Towar
    {
        [global::System.Xml.Serialization.XmlElement(ElementName = "id-towaru", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Idtowaru { get; set; }

        [global::System.Xml.Serialization.XmlElement(ElementName = "nazwa", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Nazwa { get; set; }

        /// <summary>
        /// stawka-vat is kept as text, so a rate is not turned into a number here.
        /// </summary>
        [global::System.Xml.Serialization.XmlElement(ElementName = "stawka-vat", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Stawkavat { get; set; }
    }

    [global::System.Xml.Serialization.XmlRoot(ElementName = "towary", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
    public class Towary
    {
        [global::System.Xml.Serialization.XmlElement(ElementName = "towar", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public List<Towar> Towar { get; set; }
    }

    /// <summary>
    /// Dates bind to DateTime and totals to decimal, which XmlSerializer converts with
    /// culture-independent XML rules, whereas counts and flags such as liczba-poz and czy-korekta
    /// stay as unparsed strings.
    /// </summary>
    [global::System.Xml.Serialization.XmlRoot(ElementName = "naglowek", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
    public class Naglowek
    {
        /// <summary>
        /// An absent date element leaves DateTime.MinValue; one that is present but empty or in a
        /// form the serializer rejects makes the whole deserialize fail with an
        /// InvalidOperationException rather than yielding a default.
        /// </summary>
        [global::System.Xml.Serialization.XmlElement(ElementName = "data-wystawienia", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public DateTime Datawystawienia { get; set; }

        [global::System.Xml.Serialization.XmlElement(ElementName = "data-sprzedazy", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public DateTime Datasprzedazy { get; set; }

        [global::System.Xml.Serialization.XmlElement(ElementName = "id-knt-sprzedawcy", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Idkntsprzedawcy { get; set; }

        [global::System.Xml.Serialization.XmlElement(ElementName = "id-knt-platnika", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Idkntplatnika { get; set; }

        [global::System.Xml.Serialization.XmlElement(ElementName = "id-knt-odbiorcy", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Idkntodbiorcy { get; set; }

        [global::System.Xml.Serialization.XmlElement(ElementName = "termin-platnosci", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public DateTime Terminplatnosci { get; set; }

        [global::System.Xml.Serialization.XmlElement(ElementName = "nr-faktury", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Nrfaktury { get; set; }

        [global::System.Xml.Serialization.XmlElement(ElementName = "typ-faktury", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Typfaktury { get; set; }

        [global::System.Xml.Serialization.XmlElement(ElementName = "id-faktury", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Idfaktury { get; set; }

        /// <summary>
        /// Decimals are read in XML form with a dot separator: 123.45 gives 123.45m, while a comma
        /// form such as 123,45 fails the whole deserialize; an absent element leaves 0.
        /// </summary>
        [global::System.Xml.Serialization.XmlElement(ElementName = "wartosc-netto", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public decimal Wartoscnetto { get; set; }

        [global::System.Xml.Serialization.XmlElement(ElementName = "wartosc-brutto", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public decimal Wartoscbrutto { get; set; }

        [global::System.Xml.Serialization.XmlElement(ElementName = "wartosc-vat", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public decimal Wartoscvat { get; set; }

        /// <summary>
        /// Being text, liczba-poz is never checked against the number of pozycja elements; a caller
        /// needing the count must parse it or count Pozycje.Pozycja.
        /// </summary>
        [global::System.Xml.Serialization.XmlElement(ElementName = "liczba-poz", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Liczbapoz { get; set; }

        [global::System.Xml.Serialization.XmlElement(ElementName = "czy-korekta", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Czykorekta { get; set; }

        [global::System.Xml.Serialization.XmlElement(ElementName = "rodzaj-faktury", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Rodzajfaktury { get; set; }
    }

    [global::System.Xml.Serialization.XmlRoot(ElementName = "pozycja", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
    public class Pozycja
    {
        /// <summary>
        /// Both position numbers bind to int, so a non-integer or empty value makes deserialization
        /// throw, while a missing element leaves 0.
        /// </summary>
        [global::System.Xml.Serialization.XmlElement(ElementName = "id-poz-faktury", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public int Idpozfaktury { get; set; }

        [global::System.Xml.Serialization.XmlElement(ElementName = "nr-poz-faktury", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public int Nrpozfaktury { get; set; }

        /// <summary>
        /// Same element name as Towar.Idtowaru, but these classes do not join the two, so finding a
        /// line's goods record is the caller's work.
        /// </summary>
        [global::System.Xml.Serialization.XmlElement(ElementName = "id-towaru", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Idtowaru { get; set; }

        /// <summary>
        /// Prices, values and ilosc are each taken as written and never recomputed: cena-netto 2.50
        /// with ilosc 4 yields whatever wartosc-netto the file states, not necessarily 10.00.
        /// </summary>
        [global::System.Xml.Serialization.XmlElement(ElementName = "cena-netto", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public decimal Cenanetto { get; set; }

        [global::System.Xml.Serialization.XmlElement(ElementName = "wartosc-netto", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public decimal Wartoscnetto { get; set; }

        [global::System.Xml.Serialization.XmlElement(ElementName = "cena-brutto", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public decimal Cenabrutto { get; set; }

        [global::System.Xml.Serialization.XmlElement(ElementName = "wartosc-brutto", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public decimal Wartoscbrutto { get; set; }

        [global::System.Xml.Serialization.XmlElement(ElementName = "rodzaj-ceny", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Rodzajceny { get; set; }

        [global::System.Xml.Serialization.XmlElement(ElementName = "ilosc", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public decimal Ilosc { get; set; }

        [global::System.Xml.Serialization.XmlElement(ElementName = "stawka-vat", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Stawkavat { get; set; }

        [global::System.Xml.Serialization.XmlElement(ElementName = "kod-kreskowy", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Kodkreskowy { get; set; }

        [global::System.Xml.Serialization.XmlElement(ElementName = "jednostka-miary", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Jednostkamiary { get; set; }
    }

    [global::System.Xml.Serialization.XmlRoot(ElementName = "pozycje", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
    public class Pozycje
    {
        [global::System.Xml.Serialization.XmlElement(ElementName = "pozycja", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public List<Pozycja> Pozycja { get; set; }
    }

    [global::System.Xml.Serialization.XmlRoot(ElementName = "stawka", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
    public class Stawka
    {
        [global::System.Xml.Serialization.XmlElement(ElementName = "stawka-vat", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Stawkavat { get; set; }

        /// <summary>
        /// Unlike the decimal amounts in Naglowek and Pozycja, these three amounts are strings, so
        /// they keep the file's exact text and a malformed amount here does not stop
        /// deserialization; a caller summing them must parse them itself.
        /// </summary>
        [global::System.Xml.Serialization.XmlElement(ElementName = "wartosc-vat", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Wartoscvat { get; set; }

        [global::System.Xml.Serialization.XmlElement(ElementName = "wartosc-netto", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Wartoscnetto { get; set; }

        [global::System.Xml.Serialization.XmlElement(ElementName = "wartosc-brutto", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Wartoscbrutto { get; set; }
    }

    [global::System.Xml.Serialization.XmlRoot(ElementName = "stawki", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
    public class Stawki
    {
        [global::System.Xml.Serialization.XmlElement(ElementName = "stawka", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public List<Stawka> Stawka { get; set; }
    }

    [global::System.Xml.Serialization.XmlRoot(ElementName = "podsumowanie", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
    public class Podsumowanie
    {
        /// <summary>
        /// Only stawki is mapped, so the per-rate rows are reached as Podsumowanie.Stawki.Stawka.
        /// </summary>
        [global::System.Xml.Serialization.XmlElement(ElementName = "stawki", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public Stawki Stawki { get; set; }
    }

    /// <summary>
    /// Header, items and summary are each a single child; a missing one leaves its property null,
    /// so consumers must check before dereferencing.
    /// </summary>
    [global::System.Xml.Serialization.XmlRoot(ElementName = "faktura", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
    public class Faktura
    {
        [global::System.Xml.Serialization.XmlElement(ElementName = "naglowek", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public Naglowek Naglowek { get; set; }

        [global::System.Xml.Serialization.XmlElement(ElementName = "pozycje", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public Pozycje Pozycje { get; set; }

        [global::System.Xml.Serialization.XmlElement(ElementName = "podsumowanie", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public Podsumowanie Podsumowanie { get; set; }
    }

    [global::System.Xml.Serialization.XmlRoot(ElementName = "faktury", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
    public class Faktury
    {
        [global::System.Xml.Serialization.XmlElement(ElementName = "faktura", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public List<Faktura> Faktura { get; set; }
    }

    /// <summary>
    /// The root type handed to XmlSerializer; the input's root element must be dokumenty in exactly
    /// this namespace or Deserialize throws.
    /// </summary>
    [global::System.Xml.Serialization.XmlRoot(ElementName = "dokumenty", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
    public class Kamsoft
    {
        [global::System.Xml.Serialization.XmlElement(ElementName = "info", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public Info Info { get; set; }

        [global::System.Xml.Serialization.XmlElement(ElementName = "kontrahenci", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public Kontrahenci Kontrahenci { get; set; }

        [global::System.Xml.Serialization.XmlElement(ElementName = "towary", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public Towary Towary { get; set; }

        [global::System.Xml.Serialization.XmlElement(ElementName = "faktury", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public Faktury Faktury { get; set; }

        /// <summary>
        /// xmlns and xsi are bound as ordinary string attributes, the second in the reserved xmlns
        /// namespace so it lines up with an xmlns:xsi declaration; they only carry text and play no
        /// part in which namespace elements are matched against, which the element attributes fix.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttribute(AttributeName = "xmlns")]
        public string Xmlns { get; set; }

        [global::System.Xml.Serialization.XmlAttribute(AttributeName = "xsi", Namespace = "http://www.w3.org/2000/xmlns/")]
        public string Xsi { get; set; }

        /// <summary>
        /// xsi:schemaLocation is kept as text only; XmlSerializer neither loads nor validates
        /// against the schema it names.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttribute(AttributeName = "schemaLocation", Namespace = "http://www.w3.org/2001/XMLSchema-instance")]
        public string SchemaLocation { get; set; }
    }

}
