/*
 * Mirrors a PreDokument XML with every date and number held as text, so files written with any
 * date or number format still deserialize. Only the bool? flags are typed, and XmlSerializer
 * parses those itself. The root carries header fields, three party blocks that share the Klient
 * type, a delivery address of the AdresGlowny type, and the lines under Produkty. Each PrePozycja
 * line holds its own Towar block next to its quantity, prices and values. Turning the text into
 * typed values is left to the code that consumes these objects.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.PreDokumentStr
{
    /// <summary>
    /// Plik PreDokument zapisany tekstem (daty i liczby w dowolnym formacie), czytany, gdy nie da się go wczytać wprost jako zenrilor.PreEncjeERP.PreDokument
    /// </summary>
    [XmlRoot(ElementName = "PreDokument")]
    public class PreDokument
    {
        /// <summary>
        /// The document type is kept as raw text instead of an enum, so an unexpected value does
        /// not stop deserialization.
        /// </summary>
        [XmlElement(ElementName = "TypDokumentu")]
        public string TypDokumentu { get; set; }
        [XmlElement(ElementName = "Numer")]
        public string Numer { get; set; }
        [XmlElement(ElementName = "NumerPelny")]
        public string NumerPelny { get; set; }
        [XmlElement(ElementName = "NumerZewnetrzny")]
        public string NumerZewnetrzny { get; set; }
        [XmlElement(ElementName = "NumerZewnetrzny2")]
        public string NumerZewnetrzny2 { get; set; }
        [XmlElement(ElementName = "Kategoria")]
        public string Kategoria { get; set; }
        [XmlElement(ElementName = "Podtytul")]
        public string Podtytul { get; set; }
        [XmlElement(ElementName = "Uwagi")]
        public string Uwagi { get; set; }
        [XmlElement(ElementName = "InformacjeDodatkowe")]
        public string InformacjeDodatkowe { get; set; }
        [XmlElement(ElementName = "Magazyn")]
        public string Magazyn { get; set; }
        [XmlElement(ElementName = "MagazynDo")]
        public string MagazynDo { get; set; }
        [XmlElement(ElementName = "StatusDokumentuWERP")]
        public string StatusDokumentuWERP { get; set; }
        /// <summary>
        /// The dates from DataUtworzenia to KSeF_Data stay strings. With DateTime properties,
        /// XmlSerializer would accept only the XML Schema date-time form, and text in a local
        /// format such as day.month.year would make the whole read fail.
        /// </summary>
        [XmlElement(ElementName = "DataUtworzenia")]
        public string DataUtworzenia { get; set; }
        [XmlElement(ElementName = "DataDostawy")]
        public string DataDostawy { get; set; }
        [XmlElement(ElementName = "DataOtrzymania")]
        public string DataOtrzymania { get; set; }
        [XmlElement(ElementName = "TerminPlatnosci")]
        public string TerminPlatnosci { get; set; }
        [XmlElement(ElementName = "TerminRealizacji")]
        public string TerminRealizacji { get; set; }
        [XmlElement(ElementName = "KSeF_ID")]
        public string KSeF_ID { get; set; }
        [XmlElement(ElementName = "KSeF_Data")]
        public string KSeF_Data { get; set; }
        [XmlElement(ElementName = "Waluta")]
        public string Waluta { get; set; }
        [XmlElement(ElementName = "RodzajPlatnosci")]
        public string RodzajPlatnosci { get; set; }
        /// <summary>
        /// Document totals are text as well, so a value written with a comma separator or with
        /// spaces between thousands is kept exactly as read, and the consumer decides how to parse
        /// it.
        /// </summary>
        [XmlElement(ElementName = "WartoscNetto")]
        public string WartoscNetto { get; set; }
        [XmlElement(ElementName = "WartoscBrutto")]
        public string WartoscBrutto { get; set; }
        [XmlElement(ElementName = "WartoscPoRabacieNetto")]
        public string WartoscPoRabacieNetto { get; set; }
        [XmlElement(ElementName = "WartoscPoRabacieBrutto")]
        public string WartoscPoRabacieBrutto { get; set; }
        [XmlElement(ElementName = "WartoscWplacona")]
        public string WartoscWplacona { get; set; }
        /// <summary>
        /// Unlike the surrounding fields, these flags are typed. A missing element leaves null,
        /// while XmlSerializer accepts only true, false, 1 or 0, and any other text in the element
        /// fails the whole deserialization.
        /// </summary>
        [XmlElement(ElementName = "LiczonyOdNetto")]
        public bool? LiczonyOdNetto { get; set; }
        [XmlElement(ElementName = "MetodaKasowa")]
        public bool? MetodaKasowa { get; set; }
        [XmlElement(ElementName = "PodzielonaPlatnosc")]
        public bool? PodzielonaPlatnosc { get; set; }
        [XmlElement(ElementName = "RodzajTransakcjiVAT")]
        public string RodzajTransakcjiVAT { get; set; }
        [XmlElement(ElementName = "RodzajProceduryMarzy")]
        public string RodzajProceduryMarzy { get; set; }
        [XmlElement(ElementName = "PanstwoKonsumenta")]
        public string PanstwoKonsumenta { get; set; }
        [XmlElement(ElementName = "PanstwoRozpoczeciaWysylki")]
        public string PanstwoRozpoczeciaWysylki { get; set; }
        /// <summary>
        /// UslugaTransportu is another typed flag, while its rate, notes and the two prices that
        /// follow stay text like the rest.
        /// </summary>
        [XmlElement(ElementName = "UslugaTransportu")]
        public bool? UslugaTransportu { get; set; }
        [XmlElement(ElementName = "UslugaTransportuStawkaVat")]
        public string UslugaTransportuStawkaVat { get; set; }
        [XmlElement(ElementName = "UslugaTransportuUwagi")]
        public string UslugaTransportuUwagi { get; set; }
        [XmlElement(ElementName = "UslugaTransportuCenaNetto")]
        public string UslugaTransportuCenaNetto { get; set; }
        [XmlElement(ElementName = "UslugaTransportuCenaBrutto")]
        public string UslugaTransportuCenaBrutto { get; set; }
        /// <summary>
        /// Klient, Odbiorca and Platnik share the Klient type, so each of the three blocks carries
        /// the same set of fields and its own main address. Any block absent from the file stays
        /// null.
        /// </summary>
        [XmlElement(ElementName = "Klient")]
        public Klient Klient { get; set; }
        [XmlElement(ElementName = "Odbiorca")]
        public Klient Odbiorca { get; set; }
        [XmlElement(ElementName = "Platnik")]
        public Klient Platnik { get; set; }
        /// <summary>
        /// The delivery address reuses AdresGlowny, the same type as a party's main address, so
        /// both are read with identical element names.
        /// </summary>
        [XmlElement(ElementName = "AdresDostawy")]
        public AdresGlowny AdresDostawy { get; set; }
        /// <summary>
        /// Produkty is a wrapper element, and the lines themselves are the repeated PrePozycja
        /// elements inside it.
        /// </summary>
        [XmlElement(ElementName = "Produkty")]
        public Produkty Produkty { get; set; }
    }

    /// <summary>
    /// Every field is text, so identifiers such as NIP, REGON or OsobaPESEL are taken exactly as
    /// written, with no check of length or digits here.
    /// </summary>
    [XmlRoot(ElementName = "Klient")]
    public class Klient
    {
        [XmlElement(ElementName = "Symbol")]
        public string Symbol { get; set; }
        [XmlElement(ElementName = "Nazwa")]
        public string Nazwa { get; set; }
        [XmlElement(ElementName = "NazwaPelna")]
        public string NazwaPelna { get; set; }
        [XmlElement(ElementName = "NIP")]
        public string NIP { get; set; }
        [XmlElement(ElementName = "NIPUE")]
        public string NIPUE { get; set; }
        [XmlElement(ElementName = "REGON")]
        public string REGON { get; set; }
        [XmlElement(ElementName = "Email")]
        public string Email { get; set; }
        [XmlElement(ElementName = "Telefon")]
        public string Telefon { get; set; }
        [XmlElement(ElementName = "NrRachunku")]
        public string NrRachunku { get; set; }
        [XmlElement(ElementName = "OsobaImie")]
        public string OsobaImie { get; set; }
        [XmlElement(ElementName = "OsobaNazwisko")]
        public string OsobaNazwisko { get; set; }
        [XmlElement(ElementName = "OsobaPESEL")]
        public string OsobaPESEL { get; set; }
        [XmlElement(ElementName = "IdentyfikatorWewnetrzny")]
        public string IdentyfikatorWewnetrzny { get; set; }
        [XmlElement(ElementName = "Typ")]
        public string Typ { get; set; }
        /// <summary>
        /// This nested address block uses the element names listed in AdresGlowny, the same as
        /// AdresDostawy.
        /// </summary>
        [XmlElement(ElementName = "AdresGlowny")]
        public AdresGlowny AdresGlowny { get; set; }
    }

    /// <summary>
    /// This address type is used both as a party's AdresGlowny and as the document's AdresDostawy.
    /// It carries its own Telefon, separate from Klient.Telefon.
    /// </summary>
    [XmlRoot(ElementName = "AdresGlowny")]
    public class AdresGlowny
    {
        [XmlElement(ElementName = "Nazwa")]
        public string Nazwa { get; set; }
        [XmlElement(ElementName = "Ulica")]
        public string Ulica { get; set; }
        [XmlElement(ElementName = "Kod")]
        public string Kod { get; set; }
        [XmlElement(ElementName = "Miasto")]
        public string Miasto { get; set; }
        [XmlElement(ElementName = "Panstwo")]
        public string Panstwo { get; set; }
        [XmlElement(ElementName = "Powiat")]
        public string Powiat { get; set; }
        [XmlElement(ElementName = "Wojewodztwo")]
        public string Wojewodztwo { get; set; }
        [XmlElement(ElementName = "Telefon")]
        public string Telefon { get; set; }
    }

    /// <summary>
    /// The list items map to the class Pozycja, whose XmlRoot name PrePozycja matches the element,
    /// although only the XmlElement name here decides what is read.
    /// </summary>
    [XmlRoot(ElementName = "Produkty")]
    public class Produkty
    {
        [XmlElement(ElementName = "PrePozycja")]
        public List<Pozycja> PrePozycja { get; set; }
    }

    /// <summary>
    /// Each price and value field, from CenaNettoPrzedRabatem to WartoscCalejPozycjiBruttoZRabatem,
    /// stays text, so no rounding or culture-specific parsing happens while reading, and the
    /// consumer has to parse them.
    /// </summary>
    [XmlRoot(ElementName = "PrePozycja")]
    public class Pozycja
    {
        /// <summary>
        /// Each line carries its own full Towar block instead of a reference, so an article
        /// repeated on several lines is read once per line.
        /// </summary>
        [XmlElement(ElementName = "Towar")]
        public Towar Towar { get; set; }
        [XmlElement(ElementName = "Ilosc")]
        public string Ilosc { get; set; }
        /// <summary>
        /// The line's JM is kept apart from Towar.JM, so the file can give the line a unit
        /// different from the article's own.
        /// </summary>
        [XmlElement(ElementName = "JM")]
        public string JM { get; set; }
        [XmlElement(ElementName = "Vat")]
        public string Vat { get; set; }
        [XmlElement(ElementName = "VatSymbol")]
        public string VatSymbol { get; set; }
        [XmlElement(ElementName = "CenaNettoPrzedRabatem")]
        public string CenaNettoPrzedRabatem { get; set; }
        [XmlElement(ElementName = "CenaNettoPoRabacie")]
        public string CenaNettoPoRabacie { get; set; }
        [XmlElement(ElementName = "CenaBruttoPrzedRabatem")]
        public string CenaBruttoPrzedRabatem { get; set; }
        [XmlElement(ElementName = "CenaBruttoPoRabacie")]
        public string CenaBruttoPoRabacie { get; set; }
        [XmlElement(ElementName = "WartoscCalejPozycjiNetto")]
        public string WartoscCalejPozycjiNetto { get; set; }
        [XmlElement(ElementName = "WartoscCalejPozycjiNettoZRabatem")]
        public string WartoscCalejPozycjiNettoZRabatem { get; set; }
        [XmlElement(ElementName = "WartoscCalejPozycjiBrutto")]
        public string WartoscCalejPozycjiBrutto { get; set; }
        [XmlElement(ElementName = "WartoscCalejPozycjiBruttoZRabatem")]
        public string WartoscCalejPozycjiBruttoZRabatem { get; set; }
        [XmlElement(ElementName = "KodDostawy")]
        public string KodDostawy { get; set; }
        [XmlElement(ElementName = "KosztDlaMarzyJednostkowy")]
        public string KosztDlaMarzyJednostkowy { get; set; }
        [XmlElement(ElementName = "OpisPozycji")]
        public string OpisPozycji { get; set; }
    }

    /// <summary>
    /// All fields are text, including the numeric-looking ones from CenaKartotekowaNetto to
    /// Wysokosc. SymboleSkladnikow is one string rather than a list of elements, so any inner
    /// separation of symbols is left to the reader.
    /// </summary>
    [XmlRoot(ElementName = "Towar")]
    public class Towar
    {
        [XmlElement(ElementName = "Symbol")]
        public string Symbol { get; set; }
        [XmlElement(ElementName = "Nazwa")]
        public string Nazwa { get; set; }
        [XmlElement(ElementName = "Opis")]
        public string Opis { get; set; }
        [XmlElement(ElementName = "OpisPelny")]
        public string OpisPelny { get; set; }
        [XmlElement(ElementName = "Uwagi")]
        public string Uwagi { get; set; }
        [XmlElement(ElementName = "JM")]
        public string JM { get; set; }
        [XmlElement(ElementName = "KodKreskowy")]
        public string KodKreskowy { get; set; }
        [XmlElement(ElementName = "PKWiU")]
        public string PKWiU { get; set; }
        [XmlElement(ElementName = "KodCN")]
        public string KodCN { get; set; }
        [XmlElement(ElementName = "KodGTU")]
        public string KodGTU { get; set; }
        [XmlElement(ElementName = "Vat")]
        public string Vat { get; set; }
        [XmlElement(ElementName = "SymbolDostawcy")]
        public string SymbolDostawcy { get; set; }
        [XmlElement(ElementName = "SymbolProducenta")]
        public string SymbolProducenta { get; set; }
        [XmlElement(ElementName = "NazwaDostawcy")]
        public string NazwaDostawcy { get; set; }
        [XmlElement(ElementName = "NazwaProducenta")]
        public string NazwaProducenta { get; set; }
        [XmlElement(ElementName = "PoleWlasne")]
        public string PoleWlasne { get; set; }
        [XmlElement(ElementName = "PoleIdentyfikacyjne")]
        public string PoleIdentyfikacyjne { get; set; }
        [XmlElement(ElementName = "SymboleSkladnikow")]
        public string SymboleSkladnikow { get; set; }
        [XmlElement(ElementName = "AdresWWW")]
        public string AdresWWW { get; set; }
        [XmlElement(ElementName = "CenaKartotekowaNetto")]
        public string CenaKartotekowaNetto { get; set; }
        [XmlElement(ElementName = "CenaNetto")]
        public string CenaNetto { get; set; }
        [XmlElement(ElementName = "CenaBrutto")]
        public string CenaBrutto { get; set; }
        [XmlElement(ElementName = "Waga")]
        public string Waga { get; set; }
        [XmlElement(ElementName = "Dlugosc")]
        public string Dlugosc { get; set; }
        [XmlElement(ElementName = "Szerokosc")]
        public string Szerokosc { get; set; }
        [XmlElement(ElementName = "Wysokosc")]
        public string Wysokosc { get; set; }
        [XmlElement(ElementName = "Rodzaj")]
        public string Rodzaj { get; set; }
    }
}
