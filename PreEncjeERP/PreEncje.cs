// Biblioteka modeli producenta (zenrilor.PreEncjeERP) - napisana na podstawie wywołań w NexoHelper i NexoImporterFakturXML.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace zenrilor.PreEncjeERP
{
    /// <summary>
    /// Dokument pośredni (przed zapisem w ERP) - to, co konwertery wczytują z plików i co NexoHelper zapisuje w Subiekcie
    /// </summary>
    public class PreDokument
    {
        /// <summary>
        /// Nullable, so a document whose type was not recognised stays null. Several enum names
        /// share one value (FS, Faktura, FVZ and HM_FakturaSprzedazy all equal FA), so any of them
        /// stores the same number and ToString on it may return any of those names.
        /// </summary>
        public ETypDokumentu_HandloMag? TypDokumentu { get; set; }
        public int? Numer { get; set; }
        /// <summary>
        /// PodajNumer reads this first and falls back to NumerZewnetrzny only when this is null or
        /// whitespace.
        /// </summary>
        public string NumerPelny { get; set; }
        public string NumerZewnetrzny { get; set; }
        public string NumerZewnetrzny2 { get; set; }
        public string Kategoria { get; set; }
        public string Podtytul { get; set; }
        public string Uwagi { get; set; }
        public string InformacjeDodatkowe { get; set; }
        public string Magazyn { get; set; }
        public string MagazynDo { get; set; }
        public string StatusDokumentuWERP { get; set; }

        /// <summary>
        /// Not nullable, so a document built without a date holds DateTime.MinValue rather than
        /// null.
        /// </summary>
        public DateTime DataUtworzenia { get; set; }
        public DateTime? DataDostawy { get; set; }
        public DateTime? DataOtrzymania { get; set; }
        public DateTime? TerminPlatnosci { get; set; }
        public DateTime? TerminRealizacji { get; set; }
        public string KSeF_ID { get; set; }
        public DateTime? KSeF_Data { get; set; }

        public string Waluta { get; set; }
        public decimal? WalutaKurs { get; set; }
        public string RodzajPlatnosci { get; set; }
        /// <summary>
        /// The four totals are plain decimals that start at 0, so "not given" and "zero" look the
        /// same here.
        /// </summary>
        public decimal WartoscNetto { get; set; }
        public decimal WartoscBrutto { get; set; }
        public decimal WartoscPoRabacieNetto { get; set; }
        public decimal WartoscPoRabacieBrutto { get; set; }
        /// <summary>
        /// Nullable flags and amounts keep "not given" (null) apart from an explicit false or 0.
        /// </summary>
        public decimal? WartoscWplacona { get; set; }
        public bool? LiczonyOdNetto { get; set; }
        public bool? MetodaKasowa { get; set; }
        public bool? PodzielonaPlatnosc { get; set; }
        public ERodzajTransakcjiVAT? RodzajTransakcjiVAT { get; set; }
        /// <summary>
        /// Not nullable, so it defaults to BrakProceduryMarzy (0); its numbers match
        /// EMarginProcedureType position by position, which is what lets the value be cast between
        /// the two enums.
        /// </summary>
        public ERodzajProceduryMarzy RodzajProceduryMarzy { get; set; }
        public string PanstwoKonsumenta { get; set; }
        public string PanstwoRozpoczeciaWysylki { get; set; }

        /// <summary>
        /// The transport service is described by the following flat fields, not by a PrePozycja.
        /// </summary>
        public bool? UslugaTransportu { get; set; }
        public string UslugaTransportuStawkaVat { get; set; }
        public string UslugaTransportuUwagi { get; set; }
        public decimal? UslugaTransportuCenaNetto { get; set; }
        public decimal? UslugaTransportuCenaBrutto { get; set; }

        public PreKlient Klient { get; set; }
        public PreKlient Odbiorca { get; set; }
        public PreKlient PlatnikDane { get; set; }
        /// <summary>Symbol albo NIP płatnika</summary>
        public string Platnik { get; set; }
        public PreAdres AdresDostawy { get; set; }

        /// <summary>
        /// Starts as an empty list, so converters can Add positions without a null check.
        /// </summary>
        public List<PrePozycja> Produkty { get; set; } = new List<PrePozycja>();

        /// <summary>
        /// Numer dokumentu do komunikatów i numeru zewnętrznego: pełny, a gdy go brak - zewnętrzny
        /// </summary>
        [XmlIgnore]
        public string PodajNumer
        {
            // Whitespace counts as empty: NumerPelny " " with NumerZewnetrzny "ZZ/1" gives "ZZ/1",
            // and with both empty the result is "" rather than null. XmlIgnore keeps this computed
            // value out of the serialized XML.
            get { return Funkcje.PobierzNumerDokumentu(NumerPelny, NumerZewnetrzny); }
        }
    }

    /// <summary>
    /// Pozycja dokumentu pośredniego
    /// </summary>
    public class PrePozycja
    {
        /// <summary>
        /// Starts as a new PreTowar, so code can set pozycja.Towar.Symbol straight away.
        /// </summary>
        public PreTowar Towar { get; set; } = new PreTowar();
        public decimal Ilosc { get; set; }
        public string JM { get; set; }
        /// <summary>
        /// A numeric rate, next to VatSymbol for the rate's symbol; PreTowar.Vat holds only a
        /// symbol.
        /// </summary>
        public decimal? Vat { get; set; }
        public string VatSymbol { get; set; }
        /// <summary>
        /// Net and gross unit prices before and after discount are kept separately and may be null
        /// independently.
        /// </summary>
        public decimal? CenaNettoPrzedRabatem { get; set; }
        public decimal? CenaNettoPoRabacie { get; set; }
        public decimal? CenaBruttoPrzedRabatem { get; set; }
        public decimal? CenaBruttoPoRabacie { get; set; }
        /// <summary>
        /// Values of the whole position (price times quantity), with and without discount; nothing
        /// here computes them from the unit prices.
        /// </summary>
        public decimal? WartoscCalejPozycjiNetto { get; set; }
        public decimal? WartoscCalejPozycjiNettoZRabatem { get; set; }
        public decimal? WartoscCalejPozycjiBrutto { get; set; }
        public decimal? WartoscCalejPozycjiBruttoZRabatem { get; set; }
        public string KodDostawy { get; set; }
        public decimal? KosztDlaMarzyJednostkowy { get; set; }
        public string OpisPozycji { get; set; }
        public bool UslugaJednorazowa { get; set; }
        public string UslugaJednorazowaNazwa { get; set; }
        public string UslugaJednorazowaOpis { get; set; }
    }

    /// <summary>
    /// Towar (asortyment) pozycji dokumentu pośredniego
    /// </summary>
    public class PreTowar
    {
        public string Symbol { get; set; }
        public string Nazwa { get; set; }
        public string Opis { get; set; }
        public string OpisPelny { get; set; }
        public string Uwagi { get; set; }
        public string JM { get; set; }
        public string KodKreskowy { get; set; }
        public string PKWiU { get; set; }
        public string KodCN { get; set; }
        public string KodGTU { get; set; }
        /// <summary>Symbol stawki VAT</summary>
        public string Vat { get; set; }
        public string SymbolDostawcy { get; set; }
        public string SymbolProducenta { get; set; }
        public string NazwaDostawcy { get; set; }
        public string NazwaProducenta { get; set; }
        public string PoleWlasne { get; set; }
        public string PoleIdentyfikacyjne { get; set; }
        public string SymboleSkladnikow { get; set; }
        public string AdresWWW { get; set; }
        public decimal? CenaKartotekowaNetto { get; set; }
        public decimal CenaNetto { get; set; }
        public decimal CenaBrutto { get; set; }
        public decimal Waga { get; set; }
        public decimal Dlugosc { get; set; }
        public decimal Szerokosc { get; set; }
        public decimal Wysokosc { get; set; }
        public ERodzajTowaru Rodzaj { get; set; }

        /// <summary>
        /// Dodaje cenę z pliku: cena brutto trafia do CenaBrutto, pozostałe do CenaNetto (pierwsza z nich jest też ceną kartotekową)
        /// </summary>
        /// <param name="cena">Cena tekstem, tak jak w pliku</param>
        /// <param name="rodzaj">Rodzaj ceny</param>
        public void DodajCeneTowaru(string cena, ERodzajCenyTowaru rodzaj = ERodzajCenyTowaru.Nexo)
        {
            // PobierzDecimal accepts a comma or a dot and drops spaces, so "1 234,50" gives
            // 1234.50 and "1.234,50" gives the same value.
            decimal? wartosc = Funkcje.PobierzDecimal(cena);
            if (wartosc == null)
            {
                // Empty or unparsable text changes nothing, so a price set earlier stays in place.
                return;
            }

            // Only Brutto and DetalicznaBrutto count as gross; every other kind, including the
            // default Nexo, Netto, PO_RABACIE and Podawana, is stored as net.
            if (rodzaj == ERodzajCenyTowaru.Brutto || rodzaj == ERodzajCenyTowaru.DetalicznaBrutto)
            {
                CenaBrutto = wartosc.Value;
            }
            else
            {
                CenaNetto = wartosc.Value;
                // The catalogue price is set only by the first net price. Calling with "10" Netto
                // and then "8" PO_RABACIE leaves CenaNetto 8 and CenaKartotekowaNetto 10.
                CenaKartotekowaNetto = CenaKartotekowaNetto ?? wartosc;
            }
        }
    }

    /// <summary>
    /// Kontrahent dokumentu pośredniego
    /// </summary>
    public class PreKlient
    {
        public string Symbol { get; set; }
        public string Nazwa { get; set; }
        public string NazwaPelna { get; set; }
        public string NIP { get; set; }
        public string NIPUE { get; set; }
        public string REGON { get; set; }
        public string Email { get; set; }
        public string Telefon { get; set; }
        public string NrRachunku { get; set; }
        public string OsobaImie { get; set; }
        public string OsobaNazwisko { get; set; }
        public string OsobaPESEL { get; set; }
        public string IdentyfikatorWewnetrzny { get; set; }
        /// <summary>
        /// Defaults to Firma (0) when the source does not set it.
        /// </summary>
        public EPreKlientTyp Typ { get; set; }
        public PreAdres AdresGlowny { get; set; }

        /// <summary>NIP bez separatorów i bez przedrostka kraju</summary>
        [XmlIgnore]
        public string NipCzysty
        {
            get
            {
                // Keeps only letters and digits, then drops a leading two-letter country prefix.
                // "PL 111-222-33-44" becomes "PL1112223344" and then "1112223344". A null NIP
                // gives "", and a value of two characters or fewer is kept whole.
                string nip = new string((NIP ?? "").Where(char.IsLetterOrDigit).ToArray());
                return nip.Length > 2 && char.IsLetter(nip[0]) && char.IsLetter(nip[1]) ? nip.Substring(2) : nip;
            }
        }
    }

    /// <summary>
    /// Adres dokumentu pośredniego
    /// </summary>
    public class PreAdres
    {
        public string Nazwa { get; set; }
        public string Ulica { get; set; }
        public string Kod { get; set; }
        public string Miasto { get; set; }
        public string Panstwo { get; set; }
        public string Powiat { get; set; }
        public string Wojewodztwo { get; set; }
        public string Telefon { get; set; }

        /// <summary>Czy w adresie nie podano żadnego pola</summary>
        public bool CzyPusty()
        {
            // True only when all eight fields are null or whitespace, so a new PreAdres() counts
            // as empty.
            return new[] { Nazwa, Ulica, Kod, Miasto, Panstwo, Powiat, Wojewodztwo, Telefon }.All(Funkcje.CzyPusty);
        }
    }
}
