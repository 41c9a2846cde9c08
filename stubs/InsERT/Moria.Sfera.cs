// Zastępnik (stand-in) SDK InsERT nexo Sfera - nie jest kodem InsERT; w pamięci, tylko to, czego używa program.
// Zamiast serwera SQL: jedna baza firmy w pamięci procesu na każdą nazwę bazy; nowa baza ma to, co nowa firma w nexo.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using InsERT.Moria.API;
using InsERT.Moria.Asortymenty;
using InsERT.Moria.Bank;
using InsERT.Moria.Dokumenty.Logistyka;
using InsERT.Moria.Kasa;
using InsERT.Moria.Klienci;
using InsERT.Moria.ModelDanych;
using InsERT.Moria.ModelOrganizacyjny;
using InsERT.Moria.Slowniki;
using InsERT.Moria.Waluty;
using InsERT.Mox.BazaDanych;
using InsERT.Mox.Product;

namespace InsERT.Moria.Sfera
{
    /// <summary>
    /// Parametry połączenia z bazą firmy
    /// </summary>
    public class DanePolaczenia
    {
        internal string Serwer = "";
        internal string Baza = "";
        internal bool AutentykacjaWindows;
        internal string Uzytkownik = "";
        internal string Haslo = "";

        public static DanePolaczenia Jawne(string serwer, string baza, bool autentykacjaWindows, string uzytkownik, string haslo)
        {
            return new DanePolaczenia
            {
                Serwer = serwer ?? "",
                Baza = baza ?? "",
                AutentykacjaWindows = autentykacjaWindows,
                Uzytkownik = uzytkownik ?? "",
                Haslo = haslo ?? ""
            };
        }

        /// <summary>Zapisuje parametry do pliku startowego (wiersze klucz=wartość)</summary>
        public void ZapiszDoTestowegoPlikuStartowego(string sciezka)
        {
            File.WriteAllLines(sciezka, new[]
            {
                "Serwer=" + Serwer,
                "Baza=" + Baza,
                "AutentykacjaWindows=" + AutentykacjaWindows.ToString(CultureInfo.InvariantCulture),
                "Uzytkownik=" + Uzytkownik,
                "Haslo=" + Haslo
            });
        }

        public static DanePolaczenia WczytajZTestowegoPlikuStartowego(string sciezka)
        {
            Dictionary<string, string> wartosci = File.ReadAllLines(sciezka)
                .Select(w => w.Split(new[] { '=' }, 2))
                .Where(w => w.Length == 2)
                .ToDictionary(w => w[0].Trim(), w => w[1]);

            string baza;
            if (!wartosci.TryGetValue("Baza", out baza) || string.IsNullOrWhiteSpace(baza))
            {
                throw new InvalidDataException("Plik startowy \"" + sciezka + "\" nie podaje bazy danych");
            }

            string wartosc;
            return Jawne(
                wartosci.TryGetValue("Serwer", out wartosc) ? wartosc : "",
                baza,
                wartosci.TryGetValue("AutentykacjaWindows", out wartosc) && bool.Parse(wartosc),
                wartosci.TryGetValue("Uzytkownik", out wartosc) ? wartosc : "",
                wartosci.TryGetValue("Haslo", out wartosc) ? wartosc : "");
        }
    }

    /// <summary>
    /// Otwiera połączenie Sfery z bazą firmy
    /// </summary>
    public class MenedzerPolaczen
    {
        public bool DostepDoUI { get; set; }

        public Uchwyt Polacz(DanePolaczenia danePolaczenia, ProductId produkt)
        {
            if (danePolaczenia == null)
            {
                throw new ArgumentNullException(nameof(danePolaczenia));
            }
            if (string.IsNullOrWhiteSpace(danePolaczenia.Baza))
            {
                throw new ArgumentException("Nie podano bazy danych firmy");
            }
            // The server, the Windows authentication flag, the user name, the password and the
            // product are ignored here. The handle gets the in-memory firm stored under the
            // database name, and a name not seen before gets a freshly set-up firm. Sfera instead
            // connects to the named SQL Server with those credentials and cannot open a database
            // that does not exist there.
            return new Uchwyt(BazaFirmy.Podaj(danePolaczenia.Baza.Trim()));
        }
    }

    /// <summary>
    /// Sesja Sfery: logowanie operatora i obiekty (menedżery) bazy firmy
    /// </summary>
    public class Uchwyt : IDisposable
    {
        private static readonly Dictionary<Type, Func<BazaFirmy, object>> Obiekty = new Dictionary<Type, Func<BazaFirmy, object>>
        {
            { typeof(IPodmioty), b => new Podmioty(b) },
            { typeof(IRodzajeKontaktu), b => new RodzajeKontaktu(b) },
            { typeof(IAsortymenty), b => new Asortymenty.Asortymenty(b) },
            { typeof(IJednostkiMiar), b => new JednostkiMiar(b) },
            { typeof(IRodzajeAsortymentu), b => new RodzajeAsortymentu(b) },
            { typeof(ISzablonyAsortymentu), b => new SzablonyAsortymentu(b) },
            { typeof(IStawkiVat), b => new StawkiVat(b) },
            { typeof(IPanstwa), b => new Panstwa(b) },
            { typeof(ISposobyDostaw), b => new SposobyDostaw(b) },
            { typeof(IKategorieDokumentow), b => new KategorieDokumentow(b) },
            { typeof(IRodzajeProceduryMarzy), b => new RodzajeProceduryMarzy(b) },
            { typeof(ITransakcjeHandlowe), b => new TransakcjeHandlowe(b) },
            { typeof(IFormyPlatnosci), b => new FormyPlatnosci(b) },
            { typeof(IWaluty), b => new Waluty.Waluty(b) },
            { typeof(IKodySWIFT), b => new KodySWIFT(b) },
            { typeof(ICentrale), b => new Centrale(b) },
            { typeof(IOddzialy), b => new Oddzialy(b) },
            { typeof(IMagazyny), b => new Magazyny(b) },
            { typeof(IKonfiguracje), b => new Konfiguracje(b) },
            { typeof(IStatusyDokumentow), b => new StatusyDokumentow(b) },
            { typeof(IDokumentySprzedazy), b => new DokumentySprzedazy(b) },
            { typeof(IDokumentyZakupu), b => new DokumentyZakupu(b) },
            { typeof(IZamowieniaOdKlientow), b => new ZamowieniaOdKlientow(b) },
            { typeof(IZamowieniaDoDostawcow), b => new ZamowieniaDoDostawcow(b) },
            { typeof(IPrzyjeciaZewnetrzne), b => new PrzyjeciaZewnetrzne(b) },
            { typeof(IWydaniaZewnetrzne), b => new WydaniaZewnetrzne(b) },
            { typeof(IPrzychodyWewnetrzne), b => new PrzychodyWewnetrzne(b) },
            { typeof(IRozchodyWewnetrzne), b => new RozchodyWewnetrzne(b) },
            { typeof(IFabrykaFunkcjiRozdzielajacychZaliczkeNaPozycje), b => new FabrykaFunkcjiRozdzielajacychZaliczke() }
        };

        private readonly BazaFirmy baza;
        private readonly PolaczenieBazy polaczenie;
        private string operatorZalogowany;
        private bool zamkniety;

        internal Uchwyt(BazaFirmy baza)
        {
            this.baza = baza;
            polaczenie = new PolaczenieBazy(baza.Nazwa);
        }

        /// <summary>Czy operator o tym loginie ma takie hasło (puste hasło: "" albo null)</summary>
        public bool SprawdzHaslo(string login, string haslo)
        {
            SprawdzOtwarty();
            return baza.SprawdzHaslo(login, haslo ?? "");
        }

        public void ZalogujOperatora(string login, string haslo)
        {
            if (!SprawdzHaslo(login, haslo))
            {
                throw new UnauthorizedAccessException("Nieprawidłowa nazwa lub hasło operatora \"" + login + "\"");
            }
            operatorZalogowany = login;
        }

        /// <summary>Obiekt Sfery (menedżer) danego typu; wymaga zalogowanego operatora</summary>
        public T PodajObiektTypu<T>()
        {
            SprawdzOtwarty();
            if (operatorZalogowany == null)
            {
                throw new InvalidOperationException("Przed pobraniem obiektów Sfery należy zalogować operatora");
            }

            Func<BazaFirmy, object> fabryka;
            // Only the manager interfaces listed in Obiekty can be obtained in this stub, and any
            // other type throws NotSupportedException, whereas Sfera provides objects for many
            // more interfaces.
            if (!Obiekty.TryGetValue(typeof(T), out fabryka))
            {
                throw new NotSupportedException("Sfera nie udostępnia obiektu typu " + typeof(T).FullName);
            }
            return (T)fabryka(baza);
        }

        public PolaczenieBazy PodajPolaczenie()
        {
            SprawdzOtwarty();
            return polaczenie;
        }

        public void Dispose()
        {
            zamkniety = true;
            operatorZalogowany = null;
        }

        private void SprawdzOtwarty()
        {
            if (zamkniety)
            {
                throw new ObjectDisposedException(nameof(Uchwyt));
            }
        }
    }

    /// <summary>
    /// Rodzaje rabatu pozycji (wartości pola Cena.RodzajRabatu)
    /// </summary>
    public static class TRodzajRabatu
    {
        public const int KwotowyOdCeny = 1;
        public const int ProcentowyOdCeny = 2;
        public const int KwotowyOdWartosci = 3;
        public const int ProcentowyOdWartosci = 4;
    }

    /// <summary>
    /// Baza firmy w pamięci: listy encji, dane domyślne i operatorzy
    /// </summary>
    internal sealed class BazaFirmy
    {
        private static readonly Dictionary<string, BazaFirmy> Bazy = new Dictionary<string, BazaFirmy>(StringComparer.OrdinalIgnoreCase);

        internal readonly string Nazwa;
        /// <summary>
        /// The only operator in this stub is Szef with an empty password, so any other login or
        /// password fails. Sfera checks logins against the operators defined in the firm's
        /// database.
        /// </summary>
        private readonly Dictionary<string, string> operatorzy = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase) { { "Szef", "" } };
        private readonly Dictionary<Type, int> ostatnieId = new Dictionary<Type, int>();

        internal readonly List<Podmiot> Podmioty = new List<Podmiot>();
        internal readonly List<Asortyment> Asortymenty = new List<Asortyment>();
        internal readonly List<JednostkaMiary> JednostkiMiar = new List<JednostkaMiary>();
        internal readonly List<StawkaVat> StawkiVat = new List<StawkaVat>();
        internal readonly List<Panstwo> Panstwa = new List<Panstwo>();
        internal readonly List<Waluta> Waluty = new List<Waluta>();
        internal readonly List<FormaPlatnosci> FormyPlatnosci = new List<FormaPlatnosci>();
        internal readonly List<KodSWIFT> KodySWIFT = new List<KodSWIFT>();
        internal readonly List<Magazyn> Magazyny = new List<Magazyn>();
        internal readonly List<Centrala> Centrale = new List<Centrala>();
        internal readonly List<Oddzial> Oddzialy = new List<Oddzial>();
        internal readonly List<KategoriaDokumentu> KategorieDokumentow = new List<KategoriaDokumentu>();
        internal readonly List<SposobDostawy> SposobyDostaw = new List<SposobDostawy>();
        internal readonly List<RodzajProceduryMarzy> RodzajeProceduryMarzy = new List<RodzajProceduryMarzy>();
        internal readonly List<DokumentDS> DokumentySprzedazy = new List<DokumentDS>();
        internal readonly List<DokumentDZ> DokumentyZakupu = new List<DokumentDZ>();
        internal readonly List<DokumentZK> ZamowieniaOdKlientow = new List<DokumentZK>();
        internal readonly List<Dokument> ZamowieniaDoDostawcow = new List<Dokument>();
        internal readonly List<Dokument> PrzyjeciaZewnetrzne = new List<Dokument>();
        internal readonly List<Dokument> WydaniaZewnetrzne = new List<Dokument>();
        internal readonly List<Dokument> PrzychodyWewnetrzne = new List<Dokument>();
        internal readonly List<Dokument> RozchodyWewnetrzne = new List<Dokument>();

        internal readonly Dictionary<string, Konfiguracja> Konfiguracje = new Dictionary<string, Konfiguracja>();
        internal readonly Dictionary<string, StatusDokumentu> Statusy = new Dictionary<string, StatusDokumentu>();
        internal readonly Dictionary<string, TransakcjaHandlowa> Transakcje = new Dictionary<string, TransakcjaHandlowa>();
        internal readonly Dictionary<string, RodzajAsortymentu> RodzajeAsortymentu = new Dictionary<string, RodzajAsortymentu>();
        internal readonly Dictionary<string, SzablonAsortymentu> Szablony = new Dictionary<string, SzablonAsortymentu>();
        internal readonly Dictionary<string, RodzajKontaktu> RodzajeKontaktu = new Dictionary<string, RodzajKontaktu>();
        internal Podmiot MojaFirma;

        private BazaFirmy(string nazwa)
        {
            Nazwa = nazwa;
            ZalozFirme();
        }

        /// <summary>Baza firmy o tej nazwie; przy pierwszym połączeniu zakładana jak nowa firma w nexo</summary>
        internal static BazaFirmy Podaj(string nazwa)
        {
            lock (Bazy)
            {
                BazaFirmy baza;
                if (!Bazy.TryGetValue(nazwa, out baza))
                {
                    baza = new BazaFirmy(nazwa);
                    Bazy.Add(nazwa, baza);
                }
                return baza;
            }
        }

        internal bool SprawdzHaslo(string login, string haslo)
        {
            string poprawne;
            return login != null && operatorzy.TryGetValue(login.Trim(), out poprawne) && poprawne == haslo;
        }

        internal int NoweId(Type rodzajEncji)
        {
            int id;
            ostatnieId.TryGetValue(rodzajEncji, out id);
            ostatnieId[rodzajEncji] = ++id;
            return id;
        }

        internal IEnumerable<Dokument> WszystkieDokumenty()
        {
            return DokumentySprzedazy.Cast<Dokument>().Concat(DokumentyZakupu).Concat(ZamowieniaOdKlientow).Concat(ZamowieniaDoDostawcow)
                .Concat(PrzyjeciaZewnetrzne).Concat(WydaniaZewnetrzne).Concat(PrzychodyWewnetrzne).Concat(RozchodyWewnetrzne);
        }

        internal StawkaVat StawkaPodstawowa
        {
            get { return StawkiVat.First(s => s.Symbol == "23"); }
        }

        internal FormaPlatnosci Przelew
        {
            get { return FormyPlatnosci.First(f => f.Nazwa == "Przelew"); }
        }

        private void ZalozFirme()
        {
            foreach (var s in new[] { Tuple.Create("23", "23%", 0.23m), Tuple.Create("8", "8%", 0.08m), Tuple.Create("5", "5%", 0.05m),
                Tuple.Create("0", "0%", 0m), Tuple.Create("zw", "zwolniona", 0m) })
            {
                StawkiVat.Add(new StawkaVat { Id = NoweId(typeof(StawkaVat)), Symbol = s.Item1, Nazwa = s.Item2, Stawka = s.Item3 });
            }

            foreach (var p in new[] { "Polska:PL", "Austria:AT", "Belgia:BE", "Bułgaria:BG", "Chorwacja:HR", "Cypr:CY", "Czechy:CZ", "Dania:DK",
                "Estonia:EE", "Finlandia:FI", "Francja:FR", "Grecja:EL", "Hiszpania:ES", "Holandia:NL", "Irlandia:IE", "Litwa:LT", "Luksemburg:LU",
                "Łotwa:LV", "Malta:MT", "Niemcy:DE", "Portugalia:PT", "Rumunia:RO", "Słowacja:SK", "Słowenia:SI", "Szwecja:SE", "Węgry:HU", "Włochy:IT" })
            {
                string[] nazwaIKod = p.Split(':');
                Panstwa.Add(new Panstwo { Id = NoweId(typeof(Panstwo)), Nazwa = nazwaIKod[0], KodPanstwaUE = nazwaIKod[1], CzlonekUE = true });
            }

            Waluty.Add(new Waluta { Id = NoweId(typeof(Waluta)), Symbol = "PLN", PrecyzjaCeny = 2 });
            JednostkiMiar.Add(new JednostkaMiary { Id = NoweId(typeof(JednostkaMiary)), Symbol = "szt.", Nazwa = "sztuka", Precyzja = 0 });

            FormaPlatnosci przelew = new FormaPlatnosci { Id = NoweId(typeof(FormaPlatnosci)), Nazwa = "Przelew", TerminPlatnosci = 7 };
            przelew.TypPlatnosci.Odroczony = true;
            FormaPlatnosci gotowka = new FormaPlatnosci { Id = NoweId(typeof(FormaPlatnosci)), Nazwa = "Gotówka", TerminPlatnosci = 0 };
            gotowka.TypPlatnosci.Gotowkowy = true;
            FormyPlatnosci.Add(przelew);
            FormyPlatnosci.Add(gotowka);

            Magazyn magazyn = new Magazyn { Id = NoweId(typeof(Magazyn)), Symbol = "MAG", Nazwa = "Magazyn główny" };
            Magazyny.Add(magazyn);
            Centrala centrala = new Centrala { Id = NoweId(typeof(JednostkaOrganizacyjna)), Symbol = "CENTRALA", Nazwa = "Centrala" };
            centrala.Magazyny.Add(magazyn);
            Centrale.Add(centrala);

            RodzajeKontaktu.Add("Email", new RodzajKontaktu { Nazwa = "e-mail" });
            RodzajeKontaktu.Add("Telefon", new RodzajKontaktu { Nazwa = "telefon" });

            foreach (string rodzaj in new[] { "Towar", "Usluga", "Komplet", "Opakowanie", "Oplata" })
            {
                RodzajAsortymentu r = new RodzajAsortymentu { Nazwa = rodzaj, Usluga = rodzaj == "Usluga" };
                RodzajeAsortymentu.Add(rodzaj, r);
                Szablony.Add(rodzaj, new SzablonAsortymentu { Nazwa = rodzaj, Rodzaj = r, StawkaVat = StawkaPodstawowa, JednostkaMiary = JednostkiMiar[0] });
            }

            DodajKonfiguracje("FakturaVAT", "Faktura VAT", "FS", RodzajDokumentu.Sprzedaz, true, false);
            DodajKonfiguracje("FakturaVATMarza", "Faktura VAT marża", "FM", RodzajDokumentu.Sprzedaz, true, true);
            DodajKonfiguracje("FakturaVATZaliczkowa", "Faktura zaliczkowa", "FL", RodzajDokumentu.Sprzedaz, true, false);
            DodajKonfiguracje("FakturaUproszczona", "Faktura uproszczona", "FU", RodzajDokumentu.Sprzedaz, true, false);
            DodajKonfiguracje("FakturaProForma", "Faktura pro forma", "PF", RodzajDokumentu.ZamowienieOdKlienta, true, false);
            DodajKonfiguracje("Paragon", "Paragon", "PA", RodzajDokumentu.Sprzedaz, false, true);
            DodajKonfiguracje("ParagonImienny", "Paragon imienny", "PAi", RodzajDokumentu.Sprzedaz, true, true);
            DodajKonfiguracje("FakturaZakupuVAT", "Faktura zakupu", "FZ", RodzajDokumentu.Zakup, true, false);
            DodajKonfiguracje("FakturaZakupuRR", "Faktura VAT RR", "RR", RodzajDokumentu.Zakup, true, false);
            DodajKonfiguracje("PrzyjecieZewnetrzne", "Przyjęcie zewnętrzne", "PZ", RodzajDokumentu.Przychod, true, false);
            DodajKonfiguracje("PrzyjecieZewnetrzneZVAT", "Przyjęcie zewnętrzne z VAT", "PZv", RodzajDokumentu.Przychod, true, false);
            DodajKonfiguracje("WydanieZewnetrzne", "Wydanie zewnętrzne", "WZ", RodzajDokumentu.Rozchod, true, false);
            DodajKonfiguracje("WydanieZewnetrzneZVAT", "Wydanie zewnętrzne z VAT", "WZv", RodzajDokumentu.Rozchod, true, false);
            DodajKonfiguracje("PrzychodWewnetrzny", "Przychód wewnętrzny", "PW", RodzajDokumentu.Przychod, false, false);
            DodajKonfiguracje("RozchodWewnetrzny", "Rozchód wewnętrzny", "RW", RodzajDokumentu.Rozchod, false, false);
            DodajKonfiguracje("ZamowienieDoDostawcy", "Zamówienie do dostawcy", "ZD", RodzajDokumentu.ZamowienieDoDostawcy, true, false);
            DodajKonfiguracje("ZamowienieOdKlienta", "Zamówienie od klienta", "ZK", RodzajDokumentu.ZamowienieOdKlienta, true, false);

            foreach (string status in new[] { "Sprzedaz_WydanoWykonano", "Sprzedaz_RezerwowaneDostawy", "Sprzedaz_CzesciowaRezerwacjaDostawy",
                "Sprzedaz_OdlozoneWykonanie", "Sprzedaz_BezWydania", "Zakup_PrzyjetoOdebrano", "Zakup_OdlozoneOdebranie", "Zakup_BezPrzyjecia",
                "Przychod_PrzyjetyTowar", "Przychod_Odlozony", "Przychod_Uniewazniony", "Rozchod_WydanyTowar", "Rozchod_RezerwowaneDostawy",
                "Rozchod_CzesciowaRezerwacjaDostawy", "Rozchod_Odlozony", "Rozchod_Uniewazniony", "ZamowienieOdKlienta_BezRezerwacji",
                "ZamowienieOdKlienta_RezerwacjaDostawy", "ZamowienieOdKlienta_CzesciowaRezerwacjaDostawy", "ZamowienieOdKlienta_RezerwacjaStanu",
                "ZamowienieOdKlienta_Zamkniete", "ZamowienieOdKlienta_Anulowane" })
            {
                Statusy.Add(status, new StatusDokumentu { Nazwa = status });
            }

            foreach (string transakcja in new[] { "SprzedazKrajowa", "ZakupKrajowy", "EksportTowarow", "ImportTowarow", "ImportUslugPodatnikiemUslugobiorca",
                "SwiadczenieUslugPozaTerytoriumKraju", "OdwrotneObciazenieSprzedaz", "OdwrotneObciazenieZakup", "WewnatrzwspolnotowaDostawaTowarow",
                "WewnatrzwspolnotoweNabycieTowarow", "WewnatrzWspolnotowaSprzedazTowarowNaOdlegloscPonizejLimitu",
                "WewnatrzWspolnotowaSprzedazTowarowNaOdlegloscWProcedurzeUproszczonej", "TransakcjaTrojstronnaDostawa", "TransakcjaTrojstronnaNabycie" })
            {
                Transakcje.Add(transakcja, new TransakcjaHandlowa { Id = NoweId(typeof(TransakcjaHandlowa)), Nazwa = transakcja });
            }

            foreach (string procedura in new[] { "Brak procedury marży", "Marża ogólna sprzedawcy", "Różnice cen (używane)", "Dobra kultury",
                "Biura podrożny", "Dzieła sztuki i antyki", "Kolekcje i przedmioty kolekcjonerskie" })
            {
                RodzajeProceduryMarzy.Add(new RodzajProceduryMarzy { Id = NoweId(typeof(RodzajProceduryMarzy)), Nazwa = procedura });
            }

            MojaFirma = new Podmiot { Id = NoweId(typeof(Podmiot)), Firmowy = true, NazwaSkrocona = "Moja firma", NIP = "1111111111", PanstwoRejestracji = Panstwa[0] };
            MojaFirma.Sygnatura.PelnaSygnatura = "MOJA FIRMA";
            MojaFirma.Firma.Nazwa = "Moja firma";
            MojaFirma.AdresPodstawowy = new AdresPodmiotu { Nazwa = "Moja firma", Panstwo = Panstwa[0] };
            MojaFirma.Aktualny = new PodmiotHistoria { Nazwa = MojaFirma.PelnaNazwa(), PodmiotDlaKtoregoHistoria = MojaFirma };
            Podmioty.Add(MojaFirma);
        }

        private void DodajKonfiguracje(string klucz, string nazwa, string symbol, RodzajDokumentu rodzaj, bool wymagaPodmiotu, bool liczonyOdBrutto)
        {
            Konfiguracje.Add(klucz, new Konfiguracja
            {
                Id = NoweId(typeof(Konfiguracja)),
                Nazwa = nazwa,
                Symbol = symbol,
                Rodzaj = rodzaj,
                WymagaPodmiotu = wymagaPodmiotu,
                LiczonyOdBrutto = liczonyOdBrutto
            });
        }
    }
}
