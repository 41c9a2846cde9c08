// Zastępnik (stand-in) SDK InsERT nexo Sfera - nie jest kodem InsERT; w pamięci, tylko to, czego używa program.
// Dane domyślne: wpisy słowników, które ma każda nowa firma w nexo.
using InsERT.Moria.ModelDanych;
using InsERT.Moria.Sfera;

namespace InsERT.Moria.DaneDomyslne
{
    public interface IRodzajeKontaktuDaneDomyslne
    {
        RodzajKontaktu Email { get; }
        RodzajKontaktu Telefon { get; }
    }

    public interface IStatusyDokumentowDaneDomyslne
    {
        StatusDokumentu Sprzedaz_WydanoWykonano { get; }
        StatusDokumentu Sprzedaz_RezerwowaneDostawy { get; }
        StatusDokumentu Sprzedaz_CzesciowaRezerwacjaDostawy { get; }
        StatusDokumentu Sprzedaz_OdlozoneWykonanie { get; }
        StatusDokumentu Sprzedaz_BezWydania { get; }
        StatusDokumentu Zakup_PrzyjetoOdebrano { get; }
        StatusDokumentu Zakup_OdlozoneOdebranie { get; }
        StatusDokumentu Zakup_BezPrzyjecia { get; }
        StatusDokumentu Przychod_PrzyjetyTowar { get; }
        StatusDokumentu Przychod_Odlozony { get; }
        StatusDokumentu Przychod_Uniewazniony { get; }
        StatusDokumentu Rozchod_WydanyTowar { get; }
        StatusDokumentu Rozchod_RezerwowaneDostawy { get; }
        StatusDokumentu Rozchod_CzesciowaRezerwacjaDostawy { get; }
        StatusDokumentu Rozchod_Odlozony { get; }
        StatusDokumentu Rozchod_Uniewazniony { get; }
        StatusDokumentu ZamowienieOdKlienta_BezRezerwacji { get; }
        StatusDokumentu ZamowienieOdKlienta_RezerwacjaDostawy { get; }
        StatusDokumentu ZamowienieOdKlienta_CzesciowaRezerwacjaDostawy { get; }
        StatusDokumentu ZamowienieOdKlienta_RezerwacjaStanu { get; }
        StatusDokumentu ZamowienieOdKlienta_Zamkniete { get; }
        StatusDokumentu ZamowienieOdKlienta_Anulowane { get; }
    }

    internal sealed class RodzajeKontaktuDaneDomyslne : IRodzajeKontaktuDaneDomyslne
    {
        private readonly BazaFirmy baza;

        internal RodzajeKontaktuDaneDomyslne(BazaFirmy baza)
        {
            this.baza = baza;
        }

        public RodzajKontaktu Email => baza.RodzajeKontaktu[nameof(Email)];
        public RodzajKontaktu Telefon => baza.RodzajeKontaktu[nameof(Telefon)];
    }

    internal sealed class StatusyDokumentowDaneDomyslne : IStatusyDokumentowDaneDomyslne
    {
        private readonly BazaFirmy baza;

        internal StatusyDokumentowDaneDomyslne(BazaFirmy baza)
        {
            this.baza = baza;
        }

        public StatusDokumentu Sprzedaz_WydanoWykonano => baza.Statusy[nameof(Sprzedaz_WydanoWykonano)];
        public StatusDokumentu Sprzedaz_RezerwowaneDostawy => baza.Statusy[nameof(Sprzedaz_RezerwowaneDostawy)];
        public StatusDokumentu Sprzedaz_CzesciowaRezerwacjaDostawy => baza.Statusy[nameof(Sprzedaz_CzesciowaRezerwacjaDostawy)];
        public StatusDokumentu Sprzedaz_OdlozoneWykonanie => baza.Statusy[nameof(Sprzedaz_OdlozoneWykonanie)];
        public StatusDokumentu Sprzedaz_BezWydania => baza.Statusy[nameof(Sprzedaz_BezWydania)];
        public StatusDokumentu Zakup_PrzyjetoOdebrano => baza.Statusy[nameof(Zakup_PrzyjetoOdebrano)];
        public StatusDokumentu Zakup_OdlozoneOdebranie => baza.Statusy[nameof(Zakup_OdlozoneOdebranie)];
        public StatusDokumentu Zakup_BezPrzyjecia => baza.Statusy[nameof(Zakup_BezPrzyjecia)];
        public StatusDokumentu Przychod_PrzyjetyTowar => baza.Statusy[nameof(Przychod_PrzyjetyTowar)];
        public StatusDokumentu Przychod_Odlozony => baza.Statusy[nameof(Przychod_Odlozony)];
        public StatusDokumentu Przychod_Uniewazniony => baza.Statusy[nameof(Przychod_Uniewazniony)];
        public StatusDokumentu Rozchod_WydanyTowar => baza.Statusy[nameof(Rozchod_WydanyTowar)];
        public StatusDokumentu Rozchod_RezerwowaneDostawy => baza.Statusy[nameof(Rozchod_RezerwowaneDostawy)];
        public StatusDokumentu Rozchod_CzesciowaRezerwacjaDostawy => baza.Statusy[nameof(Rozchod_CzesciowaRezerwacjaDostawy)];
        public StatusDokumentu Rozchod_Odlozony => baza.Statusy[nameof(Rozchod_Odlozony)];
        public StatusDokumentu Rozchod_Uniewazniony => baza.Statusy[nameof(Rozchod_Uniewazniony)];
        public StatusDokumentu ZamowienieOdKlienta_BezRezerwacji => baza.Statusy[nameof(ZamowienieOdKlienta_BezRezerwacji)];
        public StatusDokumentu ZamowienieOdKlienta_RezerwacjaDostawy => baza.Statusy[nameof(ZamowienieOdKlienta_RezerwacjaDostawy)];
        public StatusDokumentu ZamowienieOdKlienta_CzesciowaRezerwacjaDostawy => baza.Statusy[nameof(ZamowienieOdKlienta_CzesciowaRezerwacjaDostawy)];
        public StatusDokumentu ZamowienieOdKlienta_RezerwacjaStanu => baza.Statusy[nameof(ZamowienieOdKlienta_RezerwacjaStanu)];
        public StatusDokumentu ZamowienieOdKlienta_Zamkniete => baza.Statusy[nameof(ZamowienieOdKlienta_Zamkniete)];
        public StatusDokumentu ZamowienieOdKlienta_Anulowane => baza.Statusy[nameof(ZamowienieOdKlienta_Anulowane)];
    }

    public class KonfiguracjeDaneDomyslne
    {
        private readonly BazaFirmy baza;

        internal KonfiguracjeDaneDomyslne(BazaFirmy baza)
        {
            this.baza = baza;
        }

        public Konfiguracja FakturaVAT => baza.Konfiguracje[nameof(FakturaVAT)];
        public Konfiguracja FakturaVATMarza => baza.Konfiguracje[nameof(FakturaVATMarza)];
        public Konfiguracja FakturaVATZaliczkowa => baza.Konfiguracje[nameof(FakturaVATZaliczkowa)];
        public Konfiguracja FakturaUproszczona => baza.Konfiguracje[nameof(FakturaUproszczona)];
        public Konfiguracja FakturaProForma => baza.Konfiguracje[nameof(FakturaProForma)];
        public Konfiguracja Paragon => baza.Konfiguracje[nameof(Paragon)];
        public Konfiguracja ParagonImienny => baza.Konfiguracje[nameof(ParagonImienny)];
        public Konfiguracja FakturaZakupuVAT => baza.Konfiguracje[nameof(FakturaZakupuVAT)];
        public Konfiguracja FakturaZakupuRR => baza.Konfiguracje[nameof(FakturaZakupuRR)];
        public Konfiguracja PrzyjecieZewnetrzne => baza.Konfiguracje[nameof(PrzyjecieZewnetrzne)];
        public Konfiguracja PrzyjecieZewnetrzneZVAT => baza.Konfiguracje[nameof(PrzyjecieZewnetrzneZVAT)];
        public Konfiguracja WydanieZewnetrzne => baza.Konfiguracje[nameof(WydanieZewnetrzne)];
        public Konfiguracja WydanieZewnetrzneZVAT => baza.Konfiguracje[nameof(WydanieZewnetrzneZVAT)];
        public Konfiguracja PrzychodWewnetrzny => baza.Konfiguracje[nameof(PrzychodWewnetrzny)];
        public Konfiguracja RozchodWewnetrzny => baza.Konfiguracje[nameof(RozchodWewnetrzny)];
        public Konfiguracja ZamowienieDoDostawcy => baza.Konfiguracje[nameof(ZamowienieDoDostawcy)];
        public Konfiguracja ZamowienieOdKlienta => baza.Konfiguracje[nameof(ZamowienieOdKlienta)];
    }

    public class TransakcjeHandloweDaneDomyslne
    {
        private readonly BazaFirmy baza;

        internal TransakcjeHandloweDaneDomyslne(BazaFirmy baza)
        {
            this.baza = baza;
        }

        public TransakcjaHandlowa SprzedazKrajowa => baza.Transakcje[nameof(SprzedazKrajowa)];
        public TransakcjaHandlowa ZakupKrajowy => baza.Transakcje[nameof(ZakupKrajowy)];
        public TransakcjaHandlowa EksportTowarow => baza.Transakcje[nameof(EksportTowarow)];
        public TransakcjaHandlowa ImportTowarow => baza.Transakcje[nameof(ImportTowarow)];
        public TransakcjaHandlowa ImportUslugPodatnikiemUslugobiorca => baza.Transakcje[nameof(ImportUslugPodatnikiemUslugobiorca)];
        public TransakcjaHandlowa SwiadczenieUslugPozaTerytoriumKraju => baza.Transakcje[nameof(SwiadczenieUslugPozaTerytoriumKraju)];
        public TransakcjaHandlowa OdwrotneObciazenieSprzedaz => baza.Transakcje[nameof(OdwrotneObciazenieSprzedaz)];
        public TransakcjaHandlowa OdwrotneObciazenieZakup => baza.Transakcje[nameof(OdwrotneObciazenieZakup)];
        public TransakcjaHandlowa WewnatrzwspolnotowaDostawaTowarow => baza.Transakcje[nameof(WewnatrzwspolnotowaDostawaTowarow)];
        public TransakcjaHandlowa WewnatrzwspolnotoweNabycieTowarow => baza.Transakcje[nameof(WewnatrzwspolnotoweNabycieTowarow)];
        public TransakcjaHandlowa WewnatrzWspolnotowaSprzedazTowarowNaOdlegloscPonizejLimitu => baza.Transakcje[nameof(WewnatrzWspolnotowaSprzedazTowarowNaOdlegloscPonizejLimitu)];
        public TransakcjaHandlowa WewnatrzWspolnotowaSprzedazTowarowNaOdlegloscWProcedurzeUproszczonej => baza.Transakcje[nameof(WewnatrzWspolnotowaSprzedazTowarowNaOdlegloscWProcedurzeUproszczonej)];
        public TransakcjaHandlowa TransakcjaTrojstronnaDostawa => baza.Transakcje[nameof(TransakcjaTrojstronnaDostawa)];
        public TransakcjaHandlowa TransakcjaTrojstronnaNabycie => baza.Transakcje[nameof(TransakcjaTrojstronnaNabycie)];
    }

    public class RodzajeAsortymentuDaneDomyslne
    {
        private readonly BazaFirmy baza;

        internal RodzajeAsortymentuDaneDomyslne(BazaFirmy baza)
        {
            this.baza = baza;
        }

        public RodzajAsortymentu Towar => baza.RodzajeAsortymentu[nameof(Towar)];
        public RodzajAsortymentu Usluga => baza.RodzajeAsortymentu[nameof(Usluga)];
        public RodzajAsortymentu Komplet => baza.RodzajeAsortymentu[nameof(Komplet)];
        public RodzajAsortymentu Opakowanie => baza.RodzajeAsortymentu[nameof(Opakowanie)];
        public RodzajAsortymentu Oplata => baza.RodzajeAsortymentu[nameof(Oplata)];
    }

    public class SzablonyAsortymentuDaneDomyslne
    {
        private readonly BazaFirmy baza;

        internal SzablonyAsortymentuDaneDomyslne(BazaFirmy baza)
        {
            this.baza = baza;
        }

        public SzablonAsortymentu Towar => baza.Szablony[nameof(Towar)];
        public SzablonAsortymentu Usluga => baza.Szablony[nameof(Usluga)];
        public SzablonAsortymentu Komplet => baza.Szablony[nameof(Komplet)];
        public SzablonAsortymentu Opakowanie => baza.Szablony[nameof(Opakowanie)];
        public SzablonAsortymentu Oplata => baza.Szablony[nameof(Oplata)];
    }

    public class PanstwaDaneDomyslne
    {
        private readonly BazaFirmy baza;

        internal PanstwaDaneDomyslne(BazaFirmy baza)
        {
            this.baza = baza;
        }

        public Panstwo PL => baza.Panstwa.Find(p => p.KodPanstwaUE == nameof(PL));
    }

    public class FormyPlatnosciDaneDomyslne
    {
        private readonly BazaFirmy baza;

        internal FormyPlatnosciDaneDomyslne(BazaFirmy baza)
        {
            this.baza = baza;
        }

        public FormaPlatnosci Przelew => baza.Przelew;
    }
}
