/*
 * Describes an invoice document as a tree of plain classes that XmlSerializer fills from XML.
 * Faktura is the top element and holds Naglowek, Podmiot1, Podmiot2, Fa and Stopka; Fa in turn
 * holds the item lines, payment data, notes and order references. Every element mapping, root or
 * child, names the same namespace URI, so an element binds only when both its local name and that
 * namespace match. A child element in no namespace, or in another namespace, is skipped and its
 * property stays null. All leaf values are strings taken as written, and repeated elements gather
 * into List properties.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.Streamsoft
{
    /// <summary>
    /// Binds one element's two attributes and its text content together. For example,
    /// &lt;KodFormularza kodSystemowy="A" wersjaSchemy="B"&gt;C&lt;/KodFormularza&gt; gives
    /// KodSystemowy "A", WersjaSchemy "B" and Text "C". Unlike the elements, the attributes carry
    /// no namespace, so they match only when written unprefixed.
    /// </summary>
    [XmlRoot(ElementName = "KodFormularza", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
    public class KodFormularza
    {
        [XmlAttribute(AttributeName = "kodSystemowy")]
        public string? KodSystemowy { get; set; }
        [XmlAttribute(AttributeName = "wersjaSchemy")]
        public string? WersjaSchemy { get; set; }
        [XmlText]
        public string? Text { get; set; }
    }

    /// <summary>
    /// The four header children are independent, so any subset may appear and the rest stay null.
    /// DataWytworzeniaFa is kept as text rather than a DateTime, so its format is not checked here.
    /// </summary>
    [XmlRoot(ElementName = "Naglowek", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
    public class Naglowek
    {
        [XmlElement(ElementName = "KodFormularza", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
        public KodFormularza? KodFormularza { get; set; }
        [XmlElement(ElementName = "WariantFormularza", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
        public string? WariantFormularza { get; set; }
        [XmlElement(ElementName = "DataWytworzeniaFa", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
        public string? DataWytworzeniaFa { get; set; }
        [XmlElement(ElementName = "SystemInfo", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
        public string? SystemInfo { get; set; }
    }

    /// <summary>
    /// DaneIdentyfikacyjne, Adres and DaneKontaktowe are each reused by both Podmiot1 and Podmiot2,
    /// so changing one of these classes changes how both parties are read.
    /// </summary>
    [XmlRoot(ElementName = "DaneIdentyfikacyjne", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
    public class DaneIdentyfikacyjne
    {
        [XmlElement(ElementName = "NIP", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
        public string? NIP { get; set; }
        [XmlElement(ElementName = "Nazwa", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
        public string? Nazwa { get; set; }
    }

    [XmlRoot(ElementName = "Adres", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
    public class Adres
    {
        [XmlElement(ElementName = "KodKraju", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
        public string? KodKraju { get; set; }
        [XmlElement(ElementName = "AdresL1", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
        public string? AdresL1 { get; set; }
        [XmlElement(ElementName = "GLN", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
        public string? GLN { get; set; }
    }

    [XmlRoot(ElementName = "DaneKontaktowe", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
    public class DaneKontaktowe
    {
        [XmlElement(ElementName = "Email", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
        public string? Email { get; set; }
        [XmlElement(ElementName = "Telefon", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
        public string? Telefon { get; set; }
    }

    /// <summary>
    /// Podmiot1 and Podmiot2 are separate classes even though their first three members match. Only
    /// Podmiot2 adds NrKlienta, JST and GV, so those elements are ignored if they appear under
    /// Podmiot1.
    /// </summary>
    [XmlRoot(ElementName = "Podmiot1", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
    public class Podmiot1
    {
        [XmlElement(ElementName = "DaneIdentyfikacyjne", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
        public DaneIdentyfikacyjne? DaneIdentyfikacyjne { get; set; }
        [XmlElement(ElementName = "Adres", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
        public Adres? Adres { get; set; }
        [XmlElement(ElementName = "DaneKontaktowe", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
        public DaneKontaktowe? DaneKontaktowe { get; set; }
    }

    [XmlRoot(ElementName = "Podmiot2", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
    public class Podmiot2
    {
        [XmlElement(ElementName = "DaneIdentyfikacyjne", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
        public DaneIdentyfikacyjne? DaneIdentyfikacyjne { get; set; }
        [XmlElement(ElementName = "Adres", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
        public Adres? Adres { get; set; }
        [XmlElement(ElementName = "DaneKontaktowe", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
        public DaneKontaktowe? DaneKontaktowe { get; set; }
        [XmlElement(ElementName = "NrKlienta", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
        public string? NrKlienta { get; set; }
        /// <summary>
        /// JST and GV are read as text like every other leaf, so whatever values the file puts
        /// there are passed on unchanged.
        /// </summary>
        [XmlElement(ElementName = "JST", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
        public string? JST { get; set; }
        [XmlElement(ElementName = "GV", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
        public string? GV { get; set; }
    }

    [XmlRoot(ElementName = "Zwolnienie", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
    public class Zwolnienie
    {
        [XmlElement(ElementName = "P_19N", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
        public string? P_19N { get; set; }
    }

    [XmlRoot(ElementName = "NoweSrodkiTransportu", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
    public class NoweSrodkiTransportu
    {
        [XmlElement(ElementName = "P_22N", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
        public string? P_22N { get; set; }
    }

    [XmlRoot(ElementName = "PMarzy", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
    public class PMarzy
    {
        [XmlElement(ElementName = "P_PMarzyN", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
        public string? P_PMarzyN { get; set; }
    }

    /// <summary>
    /// Each P_ child is a separate string kept verbatim. Zwolnienie, NoweSrodkiTransportu and
    /// PMarzy each map to a class with just one string member, so any other child inside those
    /// groups is dropped.
    /// </summary>
    [XmlRoot(ElementName = "Adnotacje", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
    public class Adnotacje
    {
        [XmlElement(ElementName = "P_16", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
        public string? P_16 { get; set; }
        [XmlElement(ElementName = "P_17", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
        public string? P_17 { get; set; }
        [XmlElement(ElementName = "P_18", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
        public string? P_18 { get; set; }
        [XmlElement(ElementName = "P_18A", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
        public string? P_18A { get; set; }
        [XmlElement(ElementName = "Zwolnienie", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
        public Zwolnienie? Zwolnienie { get; set; }
        [XmlElement(ElementName = "NoweSrodkiTransportu", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
        public NoweSrodkiTransportu? NoweSrodkiTransportu { get; set; }
        [XmlElement(ElementName = "P_23", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
        public string? P_23 { get; set; }
        [XmlElement(ElementName = "PMarzy", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
        public PMarzy? PMarzy { get; set; }
    }

    [XmlRoot(ElementName = "DodatkowyOpis", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
    public class DodatkowyOpis
    {
        [XmlElement(ElementName = "Klucz", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
        public string? Klucz { get; set; }
        [XmlElement(ElementName = "Wartosc", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
        public string? Wartosc { get; set; }
    }

    /// <summary>
    /// Each FaWiersz element becomes one instance of this class, collected by Fa.FaWiersz in
    /// document order. All eleven members, NrWierszaFa included, stay strings, so comparing them as
    /// text misorders numbers: "10" sorts before "2".
    /// </summary>
    [XmlRoot(ElementName = "FaWiersz", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
    public class FaWiersz
    {
        [XmlElement(ElementName = "NrWierszaFa", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
        public string? NrWierszaFa { get; set; }
        [XmlElement(ElementName = "UU_ID", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
        public string? UU_ID { get; set; }
        [XmlElement(ElementName = "P_7", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
        public string? P_7 { get; set; }
        [XmlElement(ElementName = "Indeks", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
        public string? Indeks { get; set; }
        [XmlElement(ElementName = "GTIN", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
        public string? GTIN { get; set; }
        [XmlElement(ElementName = "CN", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
        public string? CN { get; set; }
        [XmlElement(ElementName = "P_8A", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
        public string? P_8A { get; set; }
        [XmlElement(ElementName = "P_8B", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
        public string? P_8B { get; set; }
        [XmlElement(ElementName = "P_9A", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
        public string? P_9A { get; set; }
        [XmlElement(ElementName = "P_11", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
        public string? P_11 { get; set; }
        [XmlElement(ElementName = "P_12", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
        public string? P_12 { get; set; }
    }

    /// <summary>
    /// Only DoZaplaty is exposed, so any other child of Rozliczenie is ignored when the file is
    /// read.
    /// </summary>
    [XmlRoot(ElementName = "Rozliczenie", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
    public class Rozliczenie
    {
        [XmlElement(ElementName = "DoZaplaty", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
        public string? DoZaplaty { get; set; }
    }

    [XmlRoot(ElementName = "TerminOpis", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
    public class TerminOpis
    {
        [XmlElement(ElementName = "Ilosc", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
        public string? Ilosc { get; set; }
        [XmlElement(ElementName = "Jednostka", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
        public string? Jednostka { get; set; }
        [XmlElement(ElementName = "ZdarzeniePoczatkowe", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
        public string? ZdarzeniePoczatkowe { get; set; }
    }

    /// <summary>
    /// Termin and TerminOpis are read independently. A file may give a fixed Termin, a TerminOpis
    /// built from Ilosc, Jednostka and ZdarzeniePoczatkowe, both or neither, and nothing here
    /// enforces a choice between them.
    /// </summary>
    [XmlRoot(ElementName = "TerminPlatnosci", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
    public class TerminPlatnosci
    {
        [XmlElement(ElementName = "Termin", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
        public string? Termin { get; set; }
        [XmlElement(ElementName = "TerminOpis", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
        public TerminOpis? TerminOpis { get; set; }
    }

    /// <summary>
    /// NrRB and NazwaBanku are plain strings, so an account number keeps whatever spacing or
    /// grouping the file gives it.
    /// </summary>
    [XmlRoot(ElementName = "RachunekBankowy", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
    public class RachunekBankowy
    {
        [XmlElement(ElementName = "NrRB", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
        public string? NrRB { get; set; }
        [XmlElement(ElementName = "NazwaBanku", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
        public string? NazwaBanku { get; set; }
    }

    /// <summary>
    /// Platnosc holds a single TerminPlatnosci and a single RachunekBankowy, so if the file repeats
    /// either element only one instance is bound. PlatnoscInna and OpisPlatnosci are plain text
    /// alongside them.
    /// </summary>
    [XmlRoot(ElementName = "Platnosc", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
    public class Platnosc
    {
        [XmlElement(ElementName = "TerminPlatnosci", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
        public TerminPlatnosci? TerminPlatnosci { get; set; }
        [XmlElement(ElementName = "PlatnoscInna", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
        public string? PlatnoscInna { get; set; }
        [XmlElement(ElementName = "OpisPlatnosci", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
        public string? OpisPlatnosci { get; set; }
        [XmlElement(ElementName = "RachunekBankowy", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
        public RachunekBankowy? RachunekBankowy { get; set; }
    }

    [XmlRoot(ElementName = "Zamowienia", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
    public class Zamowienia
    {
        [XmlElement(ElementName = "DataZamowienia", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
        public string? DataZamowienia { get; set; }
        [XmlElement(ElementName = "NrZamowienia", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
        public string? NrZamowienia { get; set; }
    }

    [XmlRoot(ElementName = "WarunkiTransakcji", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
    public class WarunkiTransakcji
    {
        /// <summary>
        /// A List with a plain XmlElement expects repeated Zamowienia elements directly under
        /// WarunkiTransakcji, with no wrapper element. Each one becomes a list item carrying its
        /// own date and number text.
        /// </summary>
        [XmlElement(ElementName = "Zamowienia", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
        public List<Zamowienia>? Zamowienia { get; set; }
    }

    /// <summary>
    /// Fa mixes single members with three flat lists (WZ, DodatkowyOpis and FaWiersz), and each
    /// list gathers every same-named child in document order. The single members such as P_1, P_2,
    /// P_6, P_13_1, P_14_1 and P_15 stay as text, so none of them is parsed or cross-checked
    /// against the lines.
    /// </summary>
    [XmlRoot(ElementName = "Fa", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
    public class Fa
    {
        [XmlElement(ElementName = "KodWaluty", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
        public string? KodWaluty { get; set; }
        [XmlElement(ElementName = "P_1", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
        public string? P_1 { get; set; }
        [XmlElement(ElementName = "P_1M", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
        public string? P_1M { get; set; }
        [XmlElement(ElementName = "P_2", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
        public string? P_2 { get; set; }
        /// <summary>
        /// Because this is a list of strings, each WZ element contributes its text as one item; two
        /// WZ elements give a two-item list in the order they appear.
        /// </summary>
        [XmlElement(ElementName = "WZ", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
        public List<string>? WZ { get; set; }
        [XmlElement(ElementName = "P_6", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
        public string? P_6 { get; set; }
        [XmlElement(ElementName = "P_13_1", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
        public string? P_13_1 { get; set; }
        [XmlElement(ElementName = "P_14_1", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
        public string? P_14_1 { get; set; }
        [XmlElement(ElementName = "P_15", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
        public string? P_15 { get; set; }
        [XmlElement(ElementName = "Adnotacje", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
        public Adnotacje? Adnotacje { get; set; }
        [XmlElement(ElementName = "RodzajFaktury", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
        public string? RodzajFaktury { get; set; }
        /// <summary>
        /// Each DodatkowyOpis element pairs a Klucz with a Wartosc. Duplicate keys are all kept,
        /// because a List receives them rather than a dictionary.
        /// </summary>
        [XmlElement(ElementName = "DodatkowyOpis", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
        public List<DodatkowyOpis>? DodatkowyOpis { get; set; }
        [XmlElement(ElementName = "FaWiersz", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
        public List<FaWiersz>? FaWiersz { get; set; }
        [XmlElement(ElementName = "Rozliczenie", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
        public Rozliczenie? Rozliczenie { get; set; }
        [XmlElement(ElementName = "Platnosc", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
        public Platnosc? Platnosc { get; set; }
        [XmlElement(ElementName = "WarunkiTransakcji", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
        public WarunkiTransakcji? WarunkiTransakcji { get; set; }
    }

    [XmlRoot(ElementName = "Informacje", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
    public class Informacje
    {
        [XmlElement(ElementName = "StopkaFaktury", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
        public string? StopkaFaktury { get; set; }
    }

    [XmlRoot(ElementName = "Rejestry", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
    public class Rejestry
    {
        [XmlElement(ElementName = "KRS", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
        public string? KRS { get; set; }
        [XmlElement(ElementName = "REGON", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
        public string? REGON { get; set; }
        [XmlElement(ElementName = "BDO", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
        public string? BDO { get; set; }
    }

    /// <summary>
    /// Stopka groups one Informacje, holding a single StopkaFaktury string, and one Rejestry,
    /// holding KRS, REGON and BDO, all as text.
    /// </summary>
    [XmlRoot(ElementName = "Stopka", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
    public class Stopka
    {
        [XmlElement(ElementName = "Informacje", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
        public Informacje? Informacje { get; set; }
        [XmlElement(ElementName = "Rejestry", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
        public Rejestry? Rejestry { get; set; }
    }

    /// <summary>
    /// When typeof(Faktura) is passed to XmlSerializer, this XmlRoot sets the expected top element.
    /// The root must be named Faktura in the shared namespace; otherwise Deserialize throws
    /// InvalidOperationException instead of returning an empty object.
    /// </summary>
    [XmlRoot(ElementName = "Faktura", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
    public class Faktura
    {
        [XmlElement(ElementName = "Naglowek", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
        public Naglowek? Naglowek { get; set; }
        [XmlElement(ElementName = "Podmiot1", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
        public Podmiot1? Podmiot1 { get; set; }
        [XmlElement(ElementName = "Podmiot2", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
        public Podmiot2? Podmiot2 { get; set; }
        [XmlElement(ElementName = "Fa", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
        public Fa? Fa { get; set; }
        [XmlElement(ElementName = "Stopka", Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/")]
        public Stopka? Stopka { get; set; }
        [XmlAttribute(AttributeName = "xmlns")]
        public string? Xmlns { get; set; }
    }
}
