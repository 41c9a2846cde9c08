// Zastępnik (stand-in) SDK InsERT nexo Sfera - nie jest kodem InsERT; w pamięci, tylko to, czego używa program.
// Dokumenty handlowe i magazynowe. Program sięga do nich przez dynamic: członkowie obiektów dokumentów są publiczni.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using InsERT.Moria.ModelDanych;
using InsERT.Moria.Sfera;
using InsERT.Mox.Core;
using InsERT.Mox.EntityFrameworkSupport;
using InsERT.Mox.ObiektyBiznesowe;

namespace InsERT.Moria.Dokumenty.Logistyka
{
    #region Menedżery

    public interface IDokumentySprzedazy
    {
        DaneEncji<DokumentDS> Dane { get; }
        IDokumentSprzedazy Utworz(Konfiguracja konfiguracja);
    }

    public interface IDokumentyZakupu
    {
        DaneEncji<DokumentDZ> Dane { get; }
        IDokumentZakupu Utworz(Konfiguracja konfiguracja);
    }

    public interface IZamowieniaOdKlientow
    {
        DaneEncji<DokumentZK> Dane { get; }
        IZamowienieOdKlienta Utworz(Konfiguracja konfiguracja);
    }

    public interface IZamowieniaDoDostawcow
    {
        DaneEncji<Dokument> Dane { get; }
        IZamowienieDoDostawcy Utworz(Konfiguracja konfiguracja);
    }

    public interface IPrzyjeciaZewnetrzne
    {
        DaneEncji<Dokument> Dane { get; }
        IPrzyjecieZewnetrzne Utworz(Konfiguracja konfiguracja);
    }

    public interface IWydaniaZewnetrzne
    {
        IWydanieZewnetrzne Utworz(Konfiguracja konfiguracja);
    }

    public interface IPrzychodyWewnetrzne
    {
        IPrzychodWewnetrzny Utworz(Konfiguracja konfiguracja);
    }

    public interface IRozchodyWewnetrzne
    {
        IRozchodWewnetrzny Utworz(Konfiguracja konfiguracja);
    }

    internal sealed class DokumentySprzedazy : Menedzer<DokumentDS>, IDokumentySprzedazy
    {
        internal DokumentySprzedazy(BazaFirmy baza) : base(baza, baza.DokumentySprzedazy)
        {
        }

        public IDokumentSprzedazy Utworz(Konfiguracja konfiguracja)
        {
            return new DokumentSprzedazy(Baza, konfiguracja);
        }
    }

    internal sealed class DokumentyZakupu : Menedzer<DokumentDZ>, IDokumentyZakupu
    {
        internal DokumentyZakupu(BazaFirmy baza) : base(baza, baza.DokumentyZakupu)
        {
        }

        public IDokumentZakupu Utworz(Konfiguracja konfiguracja)
        {
            return new DokumentZakupu(Baza, konfiguracja);
        }
    }

    internal sealed class ZamowieniaOdKlientow : Menedzer<DokumentZK>, IZamowieniaOdKlientow
    {
        internal ZamowieniaOdKlientow(BazaFirmy baza) : base(baza, baza.ZamowieniaOdKlientow)
        {
        }

        public IZamowienieOdKlienta Utworz(Konfiguracja konfiguracja)
        {
            return new ZamowienieOdKlienta(Baza, konfiguracja);
        }
    }

    internal sealed class ZamowieniaDoDostawcow : Menedzer<Dokument>, IZamowieniaDoDostawcow
    {
        internal ZamowieniaDoDostawcow(BazaFirmy baza) : base(baza, baza.ZamowieniaDoDostawcow)
        {
        }

        public IZamowienieDoDostawcy Utworz(Konfiguracja konfiguracja)
        {
            return new ZamowienieDoDostawcy(Baza, konfiguracja);
        }
    }

    internal sealed class PrzyjeciaZewnetrzne : Menedzer<Dokument>, IPrzyjeciaZewnetrzne
    {
        internal PrzyjeciaZewnetrzne(BazaFirmy baza) : base(baza, baza.PrzyjeciaZewnetrzne)
        {
        }

        public IPrzyjecieZewnetrzne Utworz(Konfiguracja konfiguracja)
        {
            return new PrzyjecieZewnetrzne(Baza, konfiguracja);
        }
    }

    internal sealed class WydaniaZewnetrzne : Menedzer<Dokument>, IWydaniaZewnetrzne
    {
        internal WydaniaZewnetrzne(BazaFirmy baza) : base(baza, baza.WydaniaZewnetrzne)
        {
        }

        public IWydanieZewnetrzne Utworz(Konfiguracja konfiguracja)
        {
            return new WydanieZewnetrzne(Baza, konfiguracja);
        }
    }

    internal sealed class PrzychodyWewnetrzne : Menedzer<Dokument>, IPrzychodyWewnetrzne
    {
        internal PrzychodyWewnetrzne(BazaFirmy baza) : base(baza, baza.PrzychodyWewnetrzne)
        {
        }

        public IPrzychodWewnetrzny Utworz(Konfiguracja konfiguracja)
        {
            return new PrzychodWewnetrzny(Baza, konfiguracja);
        }
    }

    internal sealed class RozchodyWewnetrzne : Menedzer<Dokument>, IRozchodyWewnetrzne
    {
        internal RozchodyWewnetrzne(BazaFirmy baza) : base(baza, baza.RozchodyWewnetrzne)
        {
        }

        public IRozchodWewnetrzny Utworz(Konfiguracja konfiguracja)
        {
            return new RozchodWewnetrzny(Baza, konfiguracja);
        }
    }

    #endregion

    #region Obiekty dokumentów

    public interface IDokumentSprzedazy : IObiektBiznesowy<DokumentDS>
    {
    }

    public interface IDokumentZakupu : IObiektBiznesowy<DokumentDZ>
    {
        ObslugaImportuEFaktur ObslugaImportuEFaktur { get; }
    }

    public interface IZamowienieOdKlienta : IObiektBiznesowy<DokumentZK>
    {
    }

    public interface IZamowienieDoDostawcy : IObiektBiznesowy<Dokument>
    {
    }

    public interface IPrzyjecieZewnetrzne : IObiektBiznesowy<Dokument>
    {
    }

    public interface IWydanieZewnetrzne : IObiektBiznesowy<Dokument>
    {
    }

    public interface IPrzychodWewnetrzny : IObiektBiznesowy<Dokument>
    {
    }

    public interface IRozchodWewnetrzny : IObiektBiznesowy<Dokument>
    {
    }

    /// <summary>
    /// Edytowany dokument: pozycje, płatności, rozbicie pozycji na dostawy; Zapisz() nadaje numer w serii konfiguracji i roku
    /// </summary>
    public abstract class ObiektDokumentu<T> : ObiektBiznesowy<T> where T : Dokument, new()
    {
        private readonly List<T> lista;

        internal ObiektDokumentu(BazaFirmy baza, Konfiguracja konfiguracja, List<T> lista) : base(baza, NowyDokument(baza, konfiguracja))
        {
            this.lista = lista;
            Pozycje = new PozycjeDokumentu(baza, Dane);
            Platnosci = new PlatnosciDokumentu(baza, Dane);
            ObslugaRozbiciaPozycji = new ObslugaRozbiciaPozycji(baza);
        }

        public PozycjeDokumentu Pozycje { get; }
        public PlatnosciDokumentu Platnosci { get; }
        public ObslugaRozbiciaPozycji ObslugaRozbiciaPozycji { get; }

        /// <summary>Przelicza ceny i wartości pozycji oraz sumy dokumentu</summary>
        public void Przelicz()
        {
            Dane.Przelicz();
        }

        /// <summary>Zwalnia numer nadany ręcznie; Zapisz() nada kolejny wolny</summary>
        public void ZwolnijNumer()
        {
            Dane.NumerWewnetrzny.Numer = 0;
        }

        private static T NowyDokument(BazaFirmy baza, Konfiguracja konfiguracja)
        {
            if (konfiguracja == null)
            {
                throw new ArgumentNullException(nameof(konfiguracja));
            }

            T dokument = new T { Konfiguracja = konfiguracja, Waluta = baza.Waluty[0] };
            dokument.DataWprowadzenia = dokument.DataWydaniaWystawienia = dokument.DataSprzedazy = DateTime.Today;
            dokument.DataMagazynowa = DateTime.Today;
            switch (konfiguracja.Rodzaj)
            {
                case RodzajDokumentu.Sprzedaz:
                    dokument.StatusDokumentu = baza.Statusy["Sprzedaz_WydanoWykonano"];
                    dokument.TransakcjaHandlowa = baza.Transakcje["SprzedazKrajowa"];
                    dokument.Sprzedawca = baza.MojaFirma;
                    break;
                case RodzajDokumentu.ZamowienieOdKlienta:
                    dokument.StatusDokumentu = baza.Statusy["ZamowienieOdKlienta_BezRezerwacji"];
                    dokument.TransakcjaHandlowa = baza.Transakcje["SprzedazKrajowa"];
                    dokument.Sprzedawca = baza.MojaFirma;
                    break;
                case RodzajDokumentu.Zakup:
                    dokument.StatusDokumentu = baza.Statusy["Zakup_PrzyjetoOdebrano"];
                    dokument.TransakcjaHandlowa = baza.Transakcje["ZakupKrajowy"];
                    break;
                case RodzajDokumentu.ZamowienieDoDostawcy:
                    dokument.TransakcjaHandlowa = baza.Transakcje["ZakupKrajowy"];
                    break;
                case RodzajDokumentu.Przychod:
                    dokument.StatusDokumentu = baza.Statusy["Przychod_PrzyjetyTowar"];
                    break;
                case RodzajDokumentu.Rozchod:
                    dokument.StatusDokumentu = baza.Statusy["Rozchod_WydanyTowar"];
                    dokument.Sprzedawca = baza.MojaFirma;
                    break;
            }
            dokument.NumerWewnetrzny.CzyNumerWolny = numer => !baza.WszystkieDokumenty().Any(d => d != dokument && d.Konfiguracja == konfiguracja
                && d.DataWprowadzenia.Year == dokument.DataWprowadzenia.Year && d.NumerWewnetrzny.Numer == numer);
            return dokument;
        }

        internal override IEnumerable<Encja> Encje()
        {
            return new Encja[] { Dane }.Concat(Dane.Pozycje);
        }

        internal override void Waliduj()
        {
            Dane.Przelicz();
            if (!Dane.Pozycje.Any())
            {
                Dane.DodajBlad("Dokument musi mieć co najmniej jedną pozycję");
            }
            if (Dane.Konfiguracja.WymagaPodmiotu && Dane.Podmiot == null && string.IsNullOrWhiteSpace(Dane.IdentyfikatorKontrahenta))
            {
                Dane.DodajBlad("Dokument " + Dane.Konfiguracja.Nazwa + " wymaga kontrahenta", nameof(Dokument.Podmiot));
            }
            if (Dane.Magazyn == null)
            {
                Dane.DodajBlad("Nie wskazano magazynu dokumentu", nameof(Dokument.Magazyn));
            }
            foreach (PozycjaDokumentu pozycja in Dane.Pozycje)
            {
                if (pozycja.Ilosc <= 0)
                {
                    pozycja.DodajBlad("Ilość pozycji musi być większa od zera", nameof(PozycjaDokumentu.Ilosc));
                }
                if (pozycja.StawkaVat == null)
                {
                    pozycja.DodajBlad("Pozycja nie ma stawki VAT", nameof(PozycjaDokumentu.StawkaVat));
                }
            }
        }

        internal override void Zachowaj()
        {
            Konfiguracja konfiguracja = Dane.Konfiguracja;
            int rok = Dane.DataWprowadzenia.Year;
            if (Dane.NumerWewnetrzny.Numer == 0)
            {
                Dane.NumerWewnetrzny.Numer = Baza.WszystkieDokumenty()
                    .Where(d => d != Dane && d.Konfiguracja == konfiguracja && d.DataWprowadzenia.Year == rok)
                    .Select(d => d.NumerWewnetrzny.Numer).DefaultIfEmpty(0).Max() + 1;
            }
            Dane.NumerWewnetrzny.PelnaSygnatura = konfiguracja.Symbol + " " + Dane.NumerWewnetrzny.Numer.ToString(CultureInfo.InvariantCulture) + "/" + rok.ToString(CultureInfo.InvariantCulture);
            // Saving only gives an Id and adds the document to an in-memory list of BazaFirmy, so
            // nothing outlasts the process; nexo Sfera writes to the company's SQL Server database
            // instead.
            if (Dane.Id == 0)
            {
                Dane.Id = Baza.NoweId(typeof(Dokument));
                lista.Add(Dane);
            }
        }
    }

    public class DokumentSprzedazy : ObiektDokumentu<DokumentDS>, IDokumentSprzedazy
    {
        internal DokumentSprzedazy(BazaFirmy baza, Konfiguracja konfiguracja) : base(baza, konfiguracja, baza.DokumentySprzedazy)
        {
        }
    }

    public class DokumentZakupu : ObiektDokumentu<DokumentDZ>, IDokumentZakupu
    {
        internal DokumentZakupu(BazaFirmy baza, Konfiguracja konfiguracja) : base(baza, konfiguracja, baza.DokumentyZakupu)
        {
            ObslugaImportuEFaktur = new ObslugaImportuEFaktur(Dane);
        }

        public ObslugaImportuEFaktur ObslugaImportuEFaktur { get; }
    }

    public class ZamowienieOdKlienta : ObiektDokumentu<DokumentZK>, IZamowienieOdKlienta
    {
        internal ZamowienieOdKlienta(BazaFirmy baza, Konfiguracja konfiguracja) : base(baza, konfiguracja, baza.ZamowieniaOdKlientow)
        {
        }
    }

    public class ZamowienieDoDostawcy : ObiektDokumentu<Dokument>, IZamowienieDoDostawcy
    {
        internal ZamowienieDoDostawcy(BazaFirmy baza, Konfiguracja konfiguracja) : base(baza, konfiguracja, baza.ZamowieniaDoDostawcow)
        {
        }
    }

    public class PrzyjecieZewnetrzne : ObiektDokumentu<Dokument>, IPrzyjecieZewnetrzne
    {
        internal PrzyjecieZewnetrzne(BazaFirmy baza, Konfiguracja konfiguracja) : base(baza, konfiguracja, baza.PrzyjeciaZewnetrzne)
        {
        }
    }

    public class WydanieZewnetrzne : ObiektDokumentu<Dokument>, IWydanieZewnetrzne
    {
        internal WydanieZewnetrzne(BazaFirmy baza, Konfiguracja konfiguracja) : base(baza, konfiguracja, baza.WydaniaZewnetrzne)
        {
        }
    }

    public class PrzychodWewnetrzny : ObiektDokumentu<Dokument>, IPrzychodWewnetrzny
    {
        internal PrzychodWewnetrzny(BazaFirmy baza, Konfiguracja konfiguracja) : base(baza, konfiguracja, baza.PrzychodyWewnetrzne)
        {
        }
    }

    public class RozchodWewnetrzny : ObiektDokumentu<Dokument>, IRozchodWewnetrzny
    {
        internal RozchodWewnetrzny(BazaFirmy baza, Konfiguracja konfiguracja) : base(baza, konfiguracja, baza.RozchodyWewnetrzne)
        {
        }
    }

    #endregion

    #region Pozycje i płatności

    /// <summary>
    /// Dodawanie pozycji do dokumentu
    /// </summary>
    public class PozycjeDokumentu
    {
        private readonly BazaFirmy baza;
        private readonly Dokument dokument;

        internal PozycjeDokumentu(BazaFirmy baza, Dokument dokument)
        {
            this.baza = baza;
            this.dokument = dokument;
        }

        /// <summary>Pozycja asortymentu w jednej z jego jednostek; cena początkowa to cena ewidencyjna, stawka VAT z asortymentu</summary>
        public PozycjaDokumentu Dodaj(Asortyment asortyment, decimal ilosc, JednostkaMiaryAsortymentu jednostka)
        {
            if (asortyment == null)
            {
                throw new ArgumentNullException(nameof(asortyment));
            }
            jednostka = jednostka ?? asortyment.PodstawowaJednostkaMiaryAsortymentu;
            if (!asortyment.JednostkiMiar.Contains(jednostka))
            {
                throw new ArgumentException("Jednostka miary nie należy do asortymentu " + asortyment.Symbol);
            }

            bool kupno = dokument.Konfiguracja.Rodzaj == RodzajDokumentu.Zakup || dokument.Konfiguracja.Rodzaj == RodzajDokumentu.ZamowienieDoDostawcy
                || dokument.Konfiguracja.Rodzaj == RodzajDokumentu.Przychod;
            return DodajPozycje(asortyment, asortyment.Symbol, asortyment.Nazwa, jednostka, kupno ? asortyment.StawkaVatKupno : asortyment.StawkaVatSprzedaz,
                ilosc, asortyment.CenaEwidencyjna, "");
        }

        /// <summary>Usługa jednorazowa: pozycja bez kartoteki asortymentu, jednostka ze słownika albo wpisana</summary>
        public PozycjaDokumentu DodajUslugeJednorazowa(string nazwa, decimal ilosc, string jednostka = null, string opis = null)
        {
            if (string.IsNullOrWhiteSpace(nazwa))
            {
                throw new ArgumentException("Usługa jednorazowa wymaga nazwy");
            }

            JednostkaMiary jednostkaMiary = string.IsNullOrWhiteSpace(jednostka)
                ? baza.JednostkiMiar[0]
                : baza.JednostkiMiar.FirstOrDefault(j => string.Equals(j.Symbol, jednostka.Trim(), StringComparison.OrdinalIgnoreCase)
                    || string.Equals(j.Nazwa, jednostka.Trim(), StringComparison.OrdinalIgnoreCase))
                    ?? new JednostkaMiary { Symbol = jednostka.Trim(), Nazwa = jednostka.Trim(), Precyzja = 4 };

            Asortyment usluga = new Asortyment { Nazwa = nazwa, Rodzaj = baza.RodzajeAsortymentu["Usluga"] };
            usluga.PodstawowaJednostkaMiaryAsortymentu.JednostkaMiary = jednostkaMiary;
            usluga.PodstawowaJednostkaMiaryAsortymentu.Precyzja = jednostkaMiary.Precyzja;
            return DodajPozycje(usluga, "", nazwa, usluga.PodstawowaJednostkaMiaryAsortymentu, baza.StawkaPodstawowa, ilosc, 0m, opis ?? "");
        }

        private PozycjaDokumentu DodajPozycje(Asortyment asortyment, string symbol, string nazwa, JednostkaMiaryAsortymentu jednostka, StawkaVat stawka,
            decimal ilosc, decimal cenaNetto, string opis)
        {
            PozycjaDokumentu pozycja = new PozycjaDokumentu
            {
                RodzajAsortymentu = asortyment.Rodzaj,
                JednostkaMiaryAs = jednostka,
                Magazyn = dokument.Magazyn,
                Opis = opis
            };
            pozycja.AsortymentWybrany.Asortyment = asortyment;
            pozycja.AsortymentWybrany.Symbol = symbol;
            pozycja.AsortymentWybrany.Nazwa = nazwa;
            pozycja.AsortymentWybrany.KodCN = asortyment.KodCN;
            pozycja.AsortymentWybrany.PKWiU = asortyment.PKWiU;
            dokument.DodajPozycje(pozycja);
            pozycja.StawkaVat = stawka;
            pozycja.Ilosc = ilosc;
            pozycja.UstawCenePoczatkowa(cenaNetto);
            return pozycja;
        }
    }

    /// <summary>
    /// Płatności dokumentu
    /// </summary>
    public interface IPlatnosciNaDokumencie
    {
        IEnumerable<PlatnoscDokumentu> DodajPlatnoscOdroczona(FormaPlatnosci formaPlatnosci, decimal kwota);
        PlatnoscDokumentu DodajPlatnoscNatychmiastowa(FormaPlatnosci formaPlatnosci, decimal kwota);
        void DodajPlatnosciDomyslne();
    }

    public class PlatnosciDokumentu : IPlatnosciNaDokumencie
    {
        private readonly BazaFirmy baza;
        private readonly Dokument dokument;

        internal PlatnosciDokumentu(BazaFirmy baza, Dokument dokument)
        {
            this.baza = baza;
            this.dokument = dokument;
        }

        /// <summary>Płatność z terminem wg formy płatności (liczonym od daty dokumentu)</summary>
        public IEnumerable<PlatnoscDokumentu> DodajPlatnoscOdroczona(FormaPlatnosci formaPlatnosci, decimal kwota)
        {
            return new[] { Dodaj(formaPlatnosci, kwota, dokument.DataWprowadzenia.Date.AddDays(formaPlatnosci?.TerminPlatnosci ?? 0)) };
        }

        public PlatnoscDokumentu DodajPlatnoscNatychmiastowa(FormaPlatnosci formaPlatnosci, decimal kwota)
        {
            return Dodaj(formaPlatnosci, kwota, dokument.DataWprowadzenia.Date);
        }

        /// <summary>Na kwotę jeszcze nieopłaconą: przelew, gdy dokument ma kontrahenta, inaczej gotówka</summary>
        public void DodajPlatnosciDomyslne()
        {
            decimal pozostalo = dokument.KwotaDoZaplaty - dokument.Platnosci.Sum(p => p.KwotaDokumentu);
            if (pozostalo <= 0)
            {
                return;
            }
            if (dokument.Podmiot != null)
            {
                DodajPlatnoscOdroczona(baza.Przelew, pozostalo);
            }
            else
            {
                DodajPlatnoscNatychmiastowa(baza.FormyPlatnosci.First(f => f.TypPlatnosci.Gotowkowy), pozostalo);
            }
        }

        private PlatnoscDokumentu Dodaj(FormaPlatnosci formaPlatnosci, decimal kwota, DateTime termin)
        {
            if (formaPlatnosci == null)
            {
                throw new ArgumentNullException(nameof(formaPlatnosci));
            }
            if (!formaPlatnosci.Aktywna)
            {
                throw new InvalidOperationException("Forma płatności \"" + formaPlatnosci.Nazwa + "\" jest nieaktywna");
            }

            PlatnoscDokumentu platnosc = new PlatnoscDokumentu { FormaPlatnosci = formaPlatnosci, KwotaDokumentu = kwota, Termin = termin };
            platnosc.KursWalutyDokumentu.Kurs = dokument.KursWalutyDokumentu.Kurs;
            dokument.Platnosci.Add(platnosc);
            dokument.FormaPlatnosci = dokument.FormaPlatnosci ?? formaPlatnosci;
            return platnosc;
        }
    }

    /// <summary>
    /// Import e-faktur (KSeF) na dokument zakupu
    /// </summary>
    public class ObslugaImportuEFaktur
    {
        private readonly Dokument dokument;

        internal ObslugaImportuEFaktur(Dokument dokument)
        {
            this.dokument = dokument;
        }

        public void UstawNumerKsefRecznie(string numer)
        {
            if (string.IsNullOrWhiteSpace(numer))
            {
                throw new ArgumentException("Numer KSeF jest pusty");
            }
            dokument.NumerKSeF = numer.Trim();
        }
    }

    #endregion

    #region Rozbicie pozycji na dostawy

    public interface IRozbiciePozycjiPrzyjeciowe : IDisposable
    {
        IEnumerable<PozycjaRozbicia> Pozycje { get; }
        void ZakonczRozbicie();
    }

    public interface IRozbiciePozycjiRozchodowe : IDisposable
    {
        IEnumerable<PozycjaRozbicia> Pozycje { get; }
        void ZakonczRozbicie();
    }

    /// <summary>Część pozycji z jednej dostawy (kod dostawy, ilość)</summary>
    public class PozycjaRozbicia
    {
        internal decimal Dostepna;

        public decimal Ilosc { get; set; }
        public string KodDostawy { get; set; } = "";
        public string OpisDostawy { get; set; } = "";
        public DateTime? TerminWaznosci { get; set; }
    }

    public class ObslugaRozbiciaPozycji
    {
        private readonly BazaFirmy baza;

        internal ObslugaRozbiciaPozycji(BazaFirmy baza)
        {
            this.baza = baza;
        }

        /// <summary>Przyjęcie: jedna część na całą ilość, do nadania kodu dostawy</summary>
        public IRozbiciePozycjiPrzyjeciowe RozpocznijRozbiciePrzyjeciowe(PozycjaDokumentu pozycja)
        {
            return new RozbiciePozycji(pozycja, new List<PozycjaRozbicia> { new PozycjaRozbicia { Ilosc = pozycja.Ilosc, Dostepna = decimal.MaxValue } });
        }

        /// <summary>Wydanie: wolne dostawy asortymentu w magazynie pozycji (przyjęte minus wydane), ilość rozdzielona od najstarszej</summary>
        public IRozbiciePozycjiRozchodowe RozpocznijRozbicieRozchodowe(PozycjaDokumentu pozycja)
        {
            int? asortymentId = pozycja.AsortymentWybrany.Asortyment?.Id;
            IEnumerable<DostawaPozycji> Dostawy(params RodzajDokumentu[] rodzaje) => baza.WszystkieDokumenty()
                .Where(d => d.Id != 0 && rodzaje.Contains(d.Konfiguracja.Rodzaj))
                .SelectMany(d => d.Pozycje)
                .Where(p => asortymentId > 0 && p.AsortymentWybrany.Asortyment?.Id == asortymentId && p.MagazynId == pozycja.MagazynId)
                .SelectMany(p => p.Dostawy);
            Dictionary<string, decimal> wydane = Dostawy(RodzajDokumentu.Sprzedaz, RodzajDokumentu.Rozchod)
                .GroupBy(d => d.KodDostawy).ToDictionary(g => g.Key, g => g.Sum(d => d.Ilosc));

            List<PozycjaRozbicia> wolne = new List<PozycjaRozbicia>();
            decimal doRozdzielenia = pozycja.Ilosc;
            foreach (IGrouping<string, DostawaPozycji> dostawa in Dostawy(RodzajDokumentu.Zakup, RodzajDokumentu.Przychod).GroupBy(d => d.KodDostawy))
            {
                decimal wydano;
                wydane.TryGetValue(dostawa.Key, out wydano);
                decimal dostepna = dostawa.Sum(d => d.Ilosc) - wydano;
                if (dostepna > 0)
                {
                    decimal ilosc = Math.Min(dostepna, doRozdzielenia);
                    doRozdzielenia -= ilosc;
                    wolne.Add(new PozycjaRozbicia { KodDostawy = dostawa.Key, OpisDostawy = dostawa.First().OpisDostawy, TerminWaznosci = dostawa.First().TerminWaznosci, Dostepna = dostepna, Ilosc = ilosc });
                }
            }
            return new RozbiciePozycji(pozycja, wolne);
        }
    }

    internal sealed class RozbiciePozycji : IRozbiciePozycjiPrzyjeciowe, IRozbiciePozycjiRozchodowe
    {
        private readonly PozycjaDokumentu pozycja;
        private readonly List<PozycjaRozbicia> czesci;
        private bool zakonczone;

        internal RozbiciePozycji(PozycjaDokumentu pozycja, List<PozycjaRozbicia> czesci)
        {
            this.pozycja = pozycja;
            this.czesci = czesci;
        }

        public IEnumerable<PozycjaRozbicia> Pozycje
        {
            get { return czesci; }
        }

        /// <summary>Przypisuje pozycji dostawy z rozbicia; ilości muszą być dostępne i dawać razem ilość pozycji</summary>
        public void ZakonczRozbicie()
        {
            if (zakonczone)
            {
                return;
            }
            if (czesci.Any(c => c.Ilosc < 0 || c.Ilosc > c.Dostepna))
            {
                throw new InvalidOperationException("Ilość części rozbicia przekracza ilość dostępną w dostawie");
            }
            if (czesci.Sum(c => c.Ilosc) != pozycja.Ilosc)
            {
                throw new InvalidOperationException("Części rozbicia nie dają razem ilości pozycji (" + pozycja.Ilosc.ToString(CultureInfo.InvariantCulture) + ")");
            }

            pozycja.Dostawy = czesci.Where(c => c.Ilosc > 0)
                .Select(c => new DostawaPozycji { KodDostawy = c.KodDostawy ?? "", OpisDostawy = c.OpisDostawy ?? "", TerminWaznosci = c.TerminWaznosci, Ilosc = c.Ilosc })
                .ToList();
            zakonczone = true;
        }

        public void Dispose()
        {
            zakonczone = true;
        }
    }

    #endregion

    #region Zaliczka

    public interface IFabrykaFunkcjiRozdzielajacychZaliczkeNaPozycje
    {
        bool SprobujZnalezc(Guid identyfikator, out IFunkcjaRozdzielajacaZaliczkeNaPozycje funkcja);
    }

    public interface IFunkcjaRozdzielajacaZaliczkeNaPozycje
    {
        void RozdzielZaliczke(DokumentHandlowy dokument);
    }

    internal sealed class FabrykaFunkcjiRozdzielajacychZaliczke : IFabrykaFunkcjiRozdzielajacychZaliczkeNaPozycje
    {
        private static readonly Guid RabatPrzed = new Guid("5070E2BB-16E7-4D27-B8DD-33D93F35E52D");
        private static readonly Guid RabatPo = new Guid("FF809F2F-8136-44DC-A088-46C1FFBA114D");

        public bool SprobujZnalezc(Guid identyfikator, out IFunkcjaRozdzielajacaZaliczkeNaPozycje funkcja)
        {
            funkcja = identyfikator == RabatPrzed || identyfikator == RabatPo ? new FunkcjaRozdzielajacaZaliczke(identyfikator == RabatPo) : null;
            return funkcja != null;
        }
    }

    /// <summary>Dzieli zaliczkę między pozycje proporcjonalnie do ich wartości brutto (przed albo po rabacie)</summary>
    internal sealed class FunkcjaRozdzielajacaZaliczke : IFunkcjaRozdzielajacaZaliczkeNaPozycje
    {
        private readonly bool poRabacie;

        internal FunkcjaRozdzielajacaZaliczke(bool poRabacie)
        {
            this.poRabacie = poRabacie;
        }

        public void RozdzielZaliczke(DokumentHandlowy dokument)
        {
            dokument.Przelicz();
            List<PozycjaDokumentu> pozycje = dokument.Pozycje.ToList();
            decimal suma = pozycje.Sum(Podstawa);
            decimal pozostalo = dokument.AspektZaliczki.Zaliczka;
            for (int i = 0; i < pozycje.Count; i++)
            {
                decimal czesc = i == pozycje.Count - 1 || suma == 0
                    ? (i == pozycje.Count - 1 ? pozostalo : 0m)
                    : Math.Round(dokument.AspektZaliczki.Zaliczka * Podstawa(pozycje[i]) / suma, 2, MidpointRounding.AwayFromZero);
                pozycje[i].Zaliczka = czesc;
                pozostalo -= czesc;
            }
        }

        private decimal Podstawa(PozycjaDokumentu pozycja)
        {
            return poRabacie ? pozycja.Wartosc.BruttoPoRabacie : pozycja.Wartosc.BruttoPrzedRabatem;
        }
    }

    #endregion
}
