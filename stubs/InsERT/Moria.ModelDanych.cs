// Zastępnik (stand-in) SDK InsERT nexo Sfera - nie jest kodem InsERT; w pamięci, tylko to, czego używa program.
// Encje bazy firmy. Jak w nexo nowe encje mają puste ("") teksty i niepuste obiekty zagnieżdżone.
using System;
using System.Collections.Generic;
using System.Linq;
using InsERT.Moria.Sfera;
using InsERT.Mox.EntityFrameworkSupport;

namespace InsERT.Moria.ModelDanych
{
    #region Podmioty

    public class Podmiot : Encja
    {
        internal bool Firmowy;

        public Podmiot()
        {
            Aktualny = new PodmiotHistoria { PodmiotDlaKtoregoHistoria = this };
        }

        public int Id { get; internal set; }
        public bool Aktywny { get; internal set; } = true;
        public Sygnatura Sygnatura { get; } = new Sygnatura();
        public string NazwaSkrocona { get; set; } = "";
        public string NIP { get; set; } = "";
        public string NIPUE { get; set; } = "";
        public bool PodatnikUE { get; set; }
        public Panstwo PanstwoRejestracji { get; set; }
        public bool MozliwoscNegocjacjiCeny { get; set; }
        public bool ZezwalajNaKredytKupiecki { get; set; }
        public Osoba Osoba { get; } = new Osoba();
        public Firma Firma { get; } = new Firma();
        public PodmiotHistoria Aktualny { get; internal set; }
        public Podmiot PodmiotNadrzedny { get; internal set; }
        public ICollection<PowiazaniePodmiotow> PodmiotyPodrzedne { get; } = new List<PowiazaniePodmiotow>();
        public AdresPodmiotu AdresPodstawowy { get; set; }
        public ICollection<Kontakt> Kontakty { get; } = new List<Kontakt>();
        public ICollection<RachunekBankowy> Rachunki { get; } = new List<RachunekBankowy>();

        /// <summary>NIP w zapisie z kreskami (XXX-XXX-XX-XX), gdy ma 10 cyfr</summary>
        public string NIPSformatowany
        {
            get
            {
                string cyfry = new string((NIP ?? "").Where(char.IsDigit).ToArray());
                if (cyfry.Length != 10 || cyfry.Length != (NIP ?? "").Replace("-", "").Replace(" ", "").Length)
                {
                    return NIP ?? "";
                }
                return cyfry.Substring(0, 3) + "-" + cyfry.Substring(3, 3) + "-" + cyfry.Substring(6, 2) + "-" + cyfry.Substring(8, 2);
            }
        }

        public bool JestFirma()
        {
            return Firmowy;
        }

        public bool JestOsoba()
        {
            return !Firmowy;
        }

        /// <summary>Pełna nazwa podmiotu: z adresu, z firmy albo imię i nazwisko osoby, a bez nich nazwa skrócona</summary>
        internal string PelnaNazwa()
        {
            if (!string.IsNullOrWhiteSpace(AdresPodstawowy?.Nazwa))
            {
                return AdresPodstawowy.Nazwa.Trim();
            }
            string nazwa = Firmowy ? (Firma.Nazwa ?? "").Trim() : ((Osoba.Imie ?? "") + " " + (Osoba.Nazwisko ?? "")).Trim();
            return nazwa != "" ? nazwa : (NazwaSkrocona ?? "").Trim();
        }
    }

    public class Osoba
    {
        public string Imie { get; set; } = "";
        public string Nazwisko { get; set; } = "";
        public string PESEL { get; set; } = "";
    }

    public class Firma
    {
        public string Nazwa { get; set; } = "";
    }

    /// <summary>Stan danych podmiotu z chwili zapisu (dokument zapamiętuje płatnika takim, jaki był)</summary>
    public class PodmiotHistoria
    {
        public string Nazwa { get; internal set; } = "";
        public Podmiot PodmiotDlaKtoregoHistoria { get; internal set; }
    }

    /// <summary>Powiązanie podmiotu z podmiotem podrzędnym (odbiorcą, oddziałem)</summary>
    public class PowiazaniePodmiotow
    {
        internal object Rodzaj;

        public Podmiot PodmiotPodrzedny { get; internal set; }
        public string IdentyfikatorWewnetrzny { get; set; } = "";
        public bool PodrzednyJestPlatnikiem { get; set; }
    }

    public class AdresPodmiotu
    {
        public string Nazwa { get; set; } = "";
        public Panstwo Panstwo { get; set; }
        public AdresSzczegoly Szczegoly { get; set; } = new AdresSzczegoly();
    }

    public class AdresSzczegoly
    {
        public string Ulica { get; set; } = "";
        public string NrDomu { get; set; } = "";
        public string NrLokalu { get; set; } = "";
        public string KodPocztowy { get; set; } = "";
        public string Miejscowosc { get; set; } = "";
    }

    public class Kontakt
    {
        public RodzajKontaktu Rodzaj { get; set; }
        public string Wartosc { get; set; } = "";
        public bool Podstawowy { get; set; }
    }

    public class RodzajKontaktu
    {
        public string Nazwa { get; internal set; } = "";
    }

    public class RachunekBankowy
    {
        public string Numer { get; set; } = "";
        public string Nazwa { get; set; } = "";
        public KodSWIFT KodSWIFT { get; set; }

        public string NumerBezSeparatorow
        {
            get { return (Numer ?? "").Replace(" ", "").Replace("-", ""); }
        }
    }

    public class KodSWIFT : Encja
    {
        public int Id { get; internal set; }
        public string Kod { get; set; } = "";
        public string NazwaBanku { get; set; } = "";
    }

    /// <summary>Symbol podmiotu albo numer dokumentu</summary>
    public class Sygnatura
    {
        private int numer;

        /// <summary>Sprawdza, czy numer można nadać (dla dokumentu: czy nie jest zajęty w jego serii)</summary>
        internal Func<int, bool> CzyNumerWolny;

        /// <summary>Numer w serii; nexo nie przyjmuje numeru już zajętego i zostawia wtedy poprzedni</summary>
        public int Numer
        {
            get { return numer; }
            set
            {
                if (value > 0 && CzyNumerWolny != null && !CzyNumerWolny(value))
                {
                    return;
                }
                numer = value;
            }
        }

        public string PelnaSygnatura { get; set; } = "";
    }

    #endregion

    #region Asortyment

    public class Asortyment : Encja
    {
        public Asortyment()
        {
            PodstawowaJednostkaMiaryAsortymentu = new JednostkaMiaryAsortymentu();
            JednostkiMiar.Add(PodstawowaJednostkaMiaryAsortymentu);
        }

        public int Id { get; internal set; }
        public string Symbol { get; set; } = "";
        public string Nazwa { get; set; } = "";
        public string Opis { get; set; } = "";
        public string Uwagi { get; set; } = "";
        public bool IsInRecycleBin { get; internal set; }
        public RodzajAsortymentu Rodzaj { get; set; }
        public StawkaVat StawkaVatSprzedaz { get; set; }
        public StawkaVat StawkaVatKupno { get; set; }
        public decimal CenaEwidencyjna { get; set; }
        public string PKWiU { get; set; } = "";
        public string KodCN { get; set; } = "";
        /// <summary>Grupy GTU jako flagi bitowe (GTU_01 = 1, GTU_02 = 2, GTU_03 = 4, ...)</summary>
        public int? GrupaAsortymentuJpkVat { get; set; }
        public PolaWlasneAsortymentu PolaWlasne { get; } = new PolaWlasneAsortymentu();
        public ICollection<DaneAsortymentuDlaPodmiotu> DaneAsortymentuDlaPodmiotow { get; } = new List<DaneAsortymentuDlaPodmiotu>();
        public JednostkaMiaryAsortymentu PodstawowaJednostkaMiaryAsortymentu { get; internal set; }
        public ICollection<JednostkaMiaryAsortymentu> JednostkiMiar { get; } = new List<JednostkaMiaryAsortymentu>();

        /// <summary>Producent asortymentu (spośród danych asortymentu dla podmiotów) albo null</summary>
        public DaneAsortymentuDlaPodmiotu Producent()
        {
            return DaneAsortymentuDlaPodmiotow.FirstOrDefault(d => d.JestProducentem);
        }
    }

    public class PolaWlasneAsortymentu
    {
        public string PoleWlasne1 { get; set; } = "";
        public string PoleWlasne2 { get; set; } = "";
        public string PoleWlasne3 { get; set; } = "";
        public string PoleWlasne4 { get; set; } = "";
        public string PoleWlasne5 { get; set; } = "";
        public string PoleWlasne6 { get; set; } = "";
        public string PoleWlasne7 { get; set; } = "";
        public string PoleWlasne8 { get; set; } = "";
    }

    /// <summary>Dane asortymentu u dostawcy albo producenta (symbol u niego)</summary>
    public class DaneAsortymentuDlaPodmiotu
    {
        internal bool JestProducentem { get; set; }

        public Podmiot Podmiot { get; internal set; }
        public string Symbol { get; internal set; } = "";
    }

    public class RodzajAsortymentu
    {
        internal string Nazwa = "";
        internal bool Usluga;

        public bool CzyUsluga()
        {
            return Usluga;
        }
    }

    public class SzablonAsortymentu
    {
        internal string Nazwa = "";
        internal RodzajAsortymentu Rodzaj;
        internal StawkaVat StawkaVat;
        internal JednostkaMiary JednostkaMiary;
    }

    public class JednostkaMiary : Encja
    {
        public int Id { get; internal set; }
        public string Symbol { get; set; } = "";
        public string Nazwa { get; set; } = "";
        /// <summary>Liczba miejsc po przecinku ilości</summary>
        public int Precyzja { get; set; }
        public ICollection<AliasJednostkiMiary> Aliasy { get; } = new List<AliasJednostkiMiary>();
    }

    public class AliasJednostkiMiary
    {
        public string Alias { get; internal set; } = "";
    }

    public class JednostkaMiaryAsortymentu
    {
        public JednostkaMiary JednostkaMiary { get; internal set; } = new JednostkaMiary();
        public int? Precyzja { get; internal set; } = 0;
        public KodKreskowy PodstawowyKodKreskowy { get; set; } = new KodKreskowy();
        public ICollection<KodKreskowy> KodyKreskowe { get; } = new List<KodKreskowy>();
        public decimal Masa { get; set; }
        public decimal RozmiarWysokosc { get; set; }
        public decimal RozmiarSzerokosc { get; set; }
        public decimal RozmiarDlugosc { get; set; }
    }

    public class KodKreskowy
    {
        public string Kod { get; set; } = "";
    }

    #endregion

    #region Słowniki

    public class StawkaVat
    {
        public int Id { get; internal set; }
        public string Symbol { get; internal set; } = "";
        public string Nazwa { get; internal set; } = "";
        /// <summary>Stawka jako ułamek (0,23 dla 23%)</summary>
        public decimal Stawka { get; internal set; }
    }

    public class Panstwo
    {
        public int Id { get; internal set; }
        public string Nazwa { get; internal set; } = "";
        public string KodPanstwaUE { get; internal set; } = "";
        public bool CzlonekUE { get; internal set; }
    }

    public class Waluta
    {
        public int Id { get; internal set; }
        public string Symbol { get; internal set; } = "";
        public int PrecyzjaCeny { get; internal set; }
    }

    public class KursWaluty
    {
        public decimal Kurs { get; set; } = 1m;
    }

    public class FormaPlatnosci
    {
        public int Id { get; internal set; }
        public string Nazwa { get; internal set; } = "";
        public bool Aktywna { get; internal set; } = true;
        /// <summary>Termin płatności w dniach</summary>
        public int? TerminPlatnosci { get; internal set; }
        public TypPlatnosci TypPlatnosci { get; } = new TypPlatnosci();
    }

    public class TypPlatnosci
    {
        public bool Gotowkowy { get; internal set; }
        public bool Odroczony { get; internal set; }
        public bool Cesyjny { get; internal set; }
    }

    public class TransakcjaHandlowa
    {
        internal string Nazwa = "";

        public int Id { get; internal set; }
    }

    public class KategoriaDokumentu
    {
        public string Nazwa { get; internal set; } = "";
    }

    public class RodzajProceduryMarzy
    {
        public int Id { get; internal set; }
        public string Nazwa { get; internal set; } = "";
    }

    public class SposobDostawy
    {
        public string Nazwa { get; internal set; } = "";
        public string Operator { get; internal set; } = "";
    }

    public class StatusDokumentu
    {
        internal string Nazwa = "";
    }

    /// <summary>Konfiguracja dokumentu: jego symbol w numerze i zasady (podmiot, ceny netto albo brutto)</summary>
    public class Konfiguracja
    {
        internal int Id;
        internal string Nazwa = "";
        internal string Symbol = "";
        internal RodzajDokumentu Rodzaj;
        internal bool WymagaPodmiotu;
        internal bool LiczonyOdBrutto;
    }

    internal enum RodzajDokumentu
    {
        Sprzedaz,
        Zakup,
        ZamowienieOdKlienta,
        ZamowienieDoDostawcy,
        Przychod,
        Rozchod
    }

    public class Magazyn
    {
        public int Id { get; internal set; }
        public string Symbol { get; internal set; } = "";
        internal string Nazwa = "";
    }

    public class JednostkaOrganizacyjna
    {
        public int Id { get; internal set; }
        public string Symbol { get; internal set; } = "";
        internal string Nazwa = "";
        public ICollection<Magazyn> Magazyny { get; } = new List<Magazyn>();
    }

    public class Centrala : JednostkaOrganizacyjna
    {
    }

    public class Oddzial : JednostkaOrganizacyjna
    {
    }

    #endregion

    #region Dokumenty

    public class Dokument : Encja
    {
        private static readonly Guid PrzeliczanieOdNetto = new Guid("1A2B199C-38D5-4E2D-94AC-9D9F63D2CD12");
        private static readonly Guid PrzeliczanieOdBrutto = new Guid("7995085B-2B24-4020-8607-6085D018B509");

        internal Konfiguracja Konfiguracja;
        internal Podmiot Sprzedawca;
        internal Podmiot Odbiorca;
        internal string NumerKSeF = "";
        internal readonly List<PlatnoscDokumentu> Platnosci = new List<PlatnoscDokumentu>();
        private readonly List<PozycjaDokumentu> pozycje = new List<PozycjaDokumentu>();

        public int Id { get; internal set; }
        public Sygnatura NumerWewnetrzny { get; } = new Sygnatura();
        public string NumerZewnetrzny { get; set; } = "";
        public DateTime DataWprowadzenia { get; set; }
        public DateTime DataWydaniaWystawienia { get; set; }
        public DateTime DataSprzedazy { get; set; }
        public DateTime? DataMagazynowa { get; set; }
        public DateTime? TerminRealizacji { get; set; }
        public DateTime? DataWystawieniaNadanaPrzezKSEF { get; set; }
        public Podmiot Podmiot { get; set; }
        public PodmiotHistoria Platnik { get; set; }
        public string IdentyfikatorKontrahenta { get; set; } = "";
        public Magazyn Magazyn { get; set; }
        public JednostkaOrganizacyjna MiejsceWprowadzenia { get; set; }
        public StatusDokumentu StatusDokumentu { get; set; }
        public int StatusFiskalizacji { get; set; }
        public Waluta Waluta { get; set; }
        public KursWaluty KursWalutyDokumentu { get; } = new KursWaluty();
        public KursWaluty KursWalutyVat { get; } = new KursWaluty();
        public WartoscDokumentu Wartosc { get; } = new WartoscDokumentu();
        public decimal KwotaDoZaplaty { get; private set; }
        public FormaPlatnosci FormaPlatnosci { get; internal set; }
        public bool MetodaKasowa { get; set; }
        public bool WymagaPodzielonejPlatnosci { get; set; }
        public TransakcjaHandlowa TransakcjaHandlowa { get; set; }
        public InformacjaTransakcjiWSTO InformacjaTransakcjiWSTO { get; } = new InformacjaTransakcjiWSTO();
        public RodzajProceduryMarzy RodzajProceduryMarzy { get; set; }
        public KategoriaDokumentu KategoriaDokumentu { get; set; }
        public SposobDostawy SposobDostawy { get; set; }
        public string NumerPrzesylki { get; set; } = "";
        public byte MiejsceDostawyTyp { get; set; }
        public AdresHistoria MiejsceDostawy { get; set; }
        public string Podtytul { get; set; } = "";
        public string Uwagi { get; set; } = "";
        /// <summary>Sposób przeliczania pozycji: od netto albo od brutto</summary>
        public Guid OperacjePrzeliczaniaPozycji { get; set; }

        public int? PodmiotId
        {
            get { return Podmiot?.Id; }
        }

        public int? MagazynId
        {
            get { return Magazyn?.Id; }
        }

        public int? TransakcjaHandlowaId
        {
            get { return TransakcjaHandlowa?.Id; }
        }

        public IEnumerable<PozycjaDokumentu> Pozycje
        {
            get { return pozycje; }
        }

        public void PodmiotNabywca(Podmiot podmiot)
        {
            Podmiot = podmiot;
            Platnik = podmiot?.Aktualny;
        }

        public void PodmiotSprzedawca(Podmiot podmiot)
        {
            Podmiot = podmiot;
            Sprzedawca = podmiot;
            Platnik = podmiot?.Aktualny;
        }

        public Podmiot PodmiotSprzedawca()
        {
            return Sprzedawca;
        }

        public void PodmiotOdbiorca(Podmiot podmiot)
        {
            Odbiorca = podmiot;
        }

        public bool CzyPosiadaPlatnika()
        {
            return Konfiguracja.Rodzaj != RodzajDokumentu.Przychod && Konfiguracja.Rodzaj != RodzajDokumentu.Rozchod;
        }

        public bool MozliwaMetodaKasowaVAT()
        {
            return Konfiguracja.Rodzaj == RodzajDokumentu.Sprzedaz || Konfiguracja.Rodzaj == RodzajDokumentu.Zakup;
        }

        public bool DozwolonyDlaPlatnosciPodzielonej()
        {
            return Konfiguracja.Rodzaj == RodzajDokumentu.Sprzedaz || Konfiguracja.Rodzaj == RodzajDokumentu.Zakup;
        }

        internal bool LiczonyOdBrutto
        {
            get
            {
                if (OperacjePrzeliczaniaPozycji == PrzeliczanieOdNetto)
                {
                    return false;
                }
                if (OperacjePrzeliczaniaPozycji == PrzeliczanieOdBrutto)
                {
                    return true;
                }
                return Konfiguracja != null && Konfiguracja.LiczonyOdBrutto;
            }
        }

        internal int PrecyzjaCeny
        {
            get { return Waluta?.PrecyzjaCeny ?? 2; }
        }

        internal void DodajPozycje(PozycjaDokumentu pozycja)
        {
            pozycja.Dokument = this;
            pozycje.Add(pozycja);
            pozycja.Przelicz();
        }

        /// <summary>Przelicza pozycje i sumy dokumentu</summary>
        internal void Przelicz()
        {
            foreach (PozycjaDokumentu pozycja in pozycje)
            {
                pozycja.Przelicz();
            }
            Wartosc.NettoPoRabacie = pozycje.Sum(p => p.Wartosc.NettoPoRabacie);
            Wartosc.BruttoPoRabacie = pozycje.Sum(p => p.Wartosc.BruttoPoRabacie);
            Wartosc.VatPoRabacie = Wartosc.BruttoPoRabacie - Wartosc.NettoPoRabacie;
            KwotaDoZaplaty = Wartosc.BruttoPoRabacie;
        }
    }

    public class DokumentHandlowy : Dokument
    {
        public AspektZaliczki AspektZaliczki { get; } = new AspektZaliczki();
    }

    /// <summary>Dokument sprzedaży</summary>
    public class DokumentDS : DokumentHandlowy
    {
    }

    /// <summary>Dokument zakupu</summary>
    public class DokumentDZ : DokumentHandlowy
    {
    }

    /// <summary>Zamówienie od klienta</summary>
    public class DokumentZK : DokumentHandlowy
    {
    }

    public class AspektZaliczki
    {
        public decimal Zaliczka { get; set; }
        public Guid FunkcjaRozdzielajacaZaliczke { get; set; }
    }

    public class WartoscDokumentu
    {
        public decimal NettoPoRabacie { get; internal set; }
        public decimal VatPoRabacie { get; internal set; }
        public decimal BruttoPoRabacie { get; internal set; }
    }

    public class InformacjaTransakcjiWSTO
    {
        public Panstwo PanstwoRozpoczeciaWysylki { get; set; }
        public Panstwo PanstwoKonsumenta { get; set; }
        public string DodatkoweInformacje { get; set; } = "";
    }

    public class AdresHistoria
    {
        public string Nazwa { get; set; } = "";
        public string Linia1 { get; set; } = "";
        public string Linia2 { get; set; } = "";
        public string Linia3 { get; set; } = "";
        public Panstwo Panstwo { get; set; }
    }

    public class PlatnoscDokumentu
    {
        internal FormaPlatnosci FormaPlatnosci;

        public DateTime Termin { get; set; }
        public decimal KwotaDokumentu { get; set; }
        public KursWaluty KursWalutyDokumentu { get; } = new KursWaluty();
    }

    /// <summary>Dostawa (partia) przypisana pozycji: kod dostawy i ilość</summary>
    internal sealed class DostawaPozycji
    {
        internal string KodDostawy = "";
        internal string OpisDostawy = "";
        internal DateTime? TerminWaznosci;
        internal decimal Ilosc;
    }

    public class AsortymentWybrany
    {
        public Asortyment Asortyment { get; internal set; }
        public string Symbol { get; internal set; } = "";
        public string Nazwa { get; internal set; } = "";
        public string KodCN { get; internal set; } = "";
        public string PKWiU { get; internal set; } = "";
    }

    /// <summary>
    /// Pozycja dokumentu. Jak w nexo, zmiana ceny, wartości, ilości, stawki albo rodzaju rabatu od razu przelicza pozostałe kwoty:
    /// pozycja pamięta cenę przed rabatem (w podstawie dokumentu: netto albo brutto) i rabat (procent albo kwotę, wg rodzaju rabatu).
    /// </summary>
    public class PozycjaDokumentu : Encja
    {
        internal Dokument Dokument;
        internal List<DostawaPozycji> Dostawy = new List<DostawaPozycji>();
        internal decimal Zaliczka;
        private decimal cenaPrzed;
        private decimal rabat;
        private decimal ilosc;
        private StawkaVat stawkaVat;

        public PozycjaDokumentu()
        {
            Cena = new CenaPozycji(this);
            Wartosc = new WartoscPozycji(this);
        }

        public CenaPozycji Cena { get; }
        public WartoscPozycji Wartosc { get; }
        public AsortymentWybrany AsortymentWybrany { get; } = new AsortymentWybrany();
        public RodzajAsortymentu RodzajAsortymentu { get; internal set; }
        public JednostkaMiaryAsortymentu JednostkaMiaryAs { get; internal set; }
        public Magazyn Magazyn { get; set; }
        public string Opis { get; set; } = "";
        public decimal KosztDlaMarzy { get; set; }
        public decimal KosztDlaMarzyJednostkowy { get; set; }
        public bool KosztDlaMarzyModyfikowanyRecznie { get; set; }

        public decimal Ilosc
        {
            get { return ilosc; }
            set
            {
                ilosc = value;
                Przelicz();
            }
        }

        public StawkaVat StawkaVat
        {
            get { return stawkaVat; }
            set
            {
                stawkaVat = value;
                Przelicz();
            }
        }

        public int? MagazynId
        {
            get { return Magazyn?.Id; }
        }

        /// <summary>Jednostka, w której asortyment jest na stanie magazynu (podstawowa)</summary>
        public JednostkaMiaryAsortymentu JednostkaMagazynowa()
        {
            return AsortymentWybrany.Asortyment?.PodstawowaJednostkaMiaryAsortymentu ?? JednostkaMiaryAs;
        }

        private bool OdBrutto
        {
            get { return Dokument != null && Dokument.LiczonyOdBrutto; }
        }

        private decimal Mnoznik
        {
            get { return 1m + (stawkaVat?.Stawka ?? 0m); }
        }

        private decimal Zaokraglij(decimal kwota)
        {
            return Math.Round(kwota, Dokument?.PrecyzjaCeny ?? 2, MidpointRounding.AwayFromZero);
        }

        /// <summary>Cena przed rabatem przy wejściu (cena ewidencyjna asortymentu, netto)</summary>
        internal void UstawCenePoczatkowa(decimal cenaNetto)
        {
            cenaPrzed = OdBrutto ? cenaNetto * Mnoznik : cenaNetto;
            rabat = 0;
            Przelicz();
        }

        /// <summary>
        /// Podana kwota (cena albo wartość, netto albo brutto, przed albo po rabacie) ustala cenę przed rabatem albo rabat
        /// </summary>
        internal void UstawKwote(bool brutto, bool poRabacie, bool wartosc, decimal kwota)
        {
            decimal wPodstawie = brutto == OdBrutto ? kwota : (brutto ? kwota / Mnoznik : kwota * Mnoznik);
            decimal cena = wartosc && ilosc != 0 ? wPodstawie / ilosc : wPodstawie;
            if (!poRabacie)
            {
                cenaPrzed = cena;
            }
            else
            {
                if (cenaPrzed == 0)
                {
                    cenaPrzed = cena;
                }
                rabat = Rabat(Cena.RodzajRabatu, cena);
            }
            Przelicz();
        }

        /// <summary>Zmiana rodzaju rabatu zachowuje cenę po rabacie</summary>
        internal void ZmienRodzajRabatu(int poprzedni, int nowy)
        {
            rabat = Rabat(nowy, CenaPoRabacie(poprzedni));
            Przelicz();
        }

        private decimal Rabat(int rodzajRabatu, decimal cenaPo)
        {
            switch (rodzajRabatu)
            {
                case TRodzajRabatu.KwotowyOdCeny:
                    return cenaPrzed - cenaPo;
                case TRodzajRabatu.KwotowyOdWartosci:
                    return (cenaPrzed - cenaPo) * ilosc;
                default:
                    return cenaPrzed != 0 ? 1m - cenaPo / cenaPrzed : 0m;
            }
        }

        private decimal CenaPoRabacie(int rodzajRabatu)
        {
            switch (rodzajRabatu)
            {
                case TRodzajRabatu.KwotowyOdCeny:
                    return cenaPrzed - rabat;
                case TRodzajRabatu.KwotowyOdWartosci:
                    return ilosc != 0 ? cenaPrzed - rabat / ilosc : cenaPrzed;
                default:
                    return cenaPrzed * (1m - rabat);
            }
        }

        /// <summary>Wylicza ceny i wartości z ilości, ceny przed rabatem, rabatu i stawki VAT</summary>
        internal void Przelicz()
        {
            decimal cPrzed = Zaokraglij(cenaPrzed);
            decimal wPrzed = Zaokraglij(cenaPrzed * ilosc);
            decimal cPo, wPo;
            switch (Cena.RodzajRabatu)
            {
                case TRodzajRabatu.ProcentowyOdWartosci:
                    wPo = Zaokraglij(wPrzed * (1m - rabat));
                    cPo = ilosc != 0 ? Zaokraglij(wPo / ilosc) : cPrzed;
                    break;
                case TRodzajRabatu.KwotowyOdWartosci:
                    wPo = Zaokraglij(wPrzed - rabat);
                    cPo = ilosc != 0 ? Zaokraglij(wPo / ilosc) : cPrzed;
                    break;
                default:
                    cPo = Zaokraglij(CenaPoRabacie(Cena.RodzajRabatu));
                    wPo = Zaokraglij(cPo * ilosc);
                    break;
            }

            decimal[] podstawa = { cPrzed, cPo, wPrzed, wPo };
            decimal[] druga = podstawa.Select(k => Zaokraglij(OdBrutto ? k / Mnoznik : k * Mnoznik)).ToArray();
            decimal[] netto = OdBrutto ? druga : podstawa;
            decimal[] brutto = OdBrutto ? podstawa : druga;
            Cena.Ustaw(netto[0], netto[1], brutto[0], brutto[1]);
            Wartosc.Ustaw(netto[2], netto[3], brutto[2], brutto[3]);
        }
    }

    /// <summary>Cena jednostkowa pozycji; podanie jednej z cen przelicza pozostałe</summary>
    public class CenaPozycji
    {
        private readonly PozycjaDokumentu pozycja;
        private int rodzajRabatu = TRodzajRabatu.ProcentowyOdCeny;
        private decimal nettoPrzed, nettoPo, bruttoPrzed, bruttoPo;

        internal CenaPozycji(PozycjaDokumentu pozycja)
        {
            this.pozycja = pozycja;
        }

        /// <summary>Rodzaj rabatu, wartość z TRodzajRabatu</summary>
        public int RodzajRabatu
        {
            get { return rodzajRabatu; }
            set
            {
                int poprzedni = rodzajRabatu;
                rodzajRabatu = value;
                pozycja.ZmienRodzajRabatu(poprzedni, value);
            }
        }

        public decimal NettoPrzedRabatem
        {
            get { return nettoPrzed; }
            set { pozycja.UstawKwote(false, false, false, value); }
        }

        public decimal NettoPoRabacie
        {
            get { return nettoPo; }
            set { pozycja.UstawKwote(false, true, false, value); }
        }

        public decimal BruttoPrzedRabatem
        {
            get { return bruttoPrzed; }
            set { pozycja.UstawKwote(true, false, false, value); }
        }

        public decimal BruttoPoRabacie
        {
            get { return bruttoPo; }
            set { pozycja.UstawKwote(true, true, false, value); }
        }

        internal void Ustaw(decimal nettoPrzedRabatem, decimal nettoPoRabacie, decimal bruttoPrzedRabatem, decimal bruttoPoRabacie)
        {
            nettoPrzed = nettoPrzedRabatem;
            nettoPo = nettoPoRabacie;
            bruttoPrzed = bruttoPrzedRabatem;
            bruttoPo = bruttoPoRabacie;
        }
    }

    /// <summary>Wartość pozycji (cena razy ilość); podanie jednej z wartości przelicza ceny</summary>
    public class WartoscPozycji
    {
        private readonly PozycjaDokumentu pozycja;
        private decimal nettoPrzed, nettoPo, bruttoPrzed, bruttoPo;

        internal WartoscPozycji(PozycjaDokumentu pozycja)
        {
            this.pozycja = pozycja;
        }

        public decimal NettoPrzedRabatem
        {
            get { return nettoPrzed; }
            set { pozycja.UstawKwote(false, false, true, value); }
        }

        public decimal NettoPoRabacie
        {
            get { return nettoPo; }
            set { pozycja.UstawKwote(false, true, true, value); }
        }

        public decimal BruttoPrzedRabatem
        {
            get { return bruttoPrzed; }
            set { pozycja.UstawKwote(true, false, true, value); }
        }

        public decimal BruttoPoRabacie
        {
            get { return bruttoPo; }
            set { pozycja.UstawKwote(true, true, true, value); }
        }

        internal void Ustaw(decimal nettoPrzedRabatem, decimal nettoPoRabacie, decimal bruttoPrzedRabatem, decimal bruttoPoRabacie)
        {
            nettoPrzed = nettoPrzedRabatem;
            nettoPo = nettoPoRabacie;
            bruttoPrzed = bruttoPrzedRabatem;
            bruttoPo = bruttoPoRabacie;
        }
    }

    #endregion
}
