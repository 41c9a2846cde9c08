// Zastępnik (stand-in) SDK InsERT nexo Sfera - nie jest kodem InsERT; w pamięci, tylko to, czego używa program.
using System;
using System.Globalization;
using System.Linq;
using InsERT.Moria.DaneDomyslne;
using InsERT.Moria.ModelDanych;
using InsERT.Moria.Sfera;
using InsERT.Mox.Core;
using InsERT.Mox.EntityFrameworkSupport;
using InsERT.Mox.ObiektyBiznesowe;

namespace InsERT.Moria.Klienci
{
    public interface IPodmioty
    {
        DanePodmiotow Dane { get; }
        IPodmiot UtworzFirme();
        IPodmiot UtworzOsobe();
        IPodmiot Znajdz(Podmiot podmiot);
        IPodmiot ZnajdzMojaFirme();
    }

    public interface IPodmiot : IObiektBiznesowy<Podmiot>
    {
        /// <summary>Dodaje adres podmiotu (nowy, gdy nie podano); pierwszy adres zostaje podstawowym</summary>
        AdresPodmiotu DodajAdres(AdresPodmiotu adres = null);

        /// <summary>Dodaje podmiot podrzędny (odbiorcę)</summary>
        void DodajOdbiorce(Podmiot odbiorca, bool jestPlatnikiem, bool domyslny, RodzajPowiazaniaPodmiotu rodzaj);
    }

    public interface IRodzajeKontaktu
    {
        IRodzajeKontaktuDaneDomyslne DaneDomyslne { get; }
    }

    public enum RodzajPowiazaniaPodmiotu
    {
        Odbiorca
    }

    /// <summary>
    /// Podmioty bazy firmy z wyszukiwaniem po NIP i nazwie
    /// </summary>
    public class DanePodmiotow : DaneEncji<Podmiot>
    {
        internal DanePodmiotow(System.Collections.Generic.List<Podmiot> lista) : base(lista)
        {
        }

        /// <summary>Podmioty o tym NIP (bez kresek i spacji)</summary>
        public IQueryable<Podmiot> WyszukajWgNIP(string nip)
        {
            string szukany = BezSeparatorow(nip);
            return Wszystkie().Where(p => BezSeparatorow(p.NIP) == szukany && szukany != "");
        }

        /// <summary>Podmioty o tej nazwie skróconej albo pełnej (bez względu na wielkość liter)</summary>
        public IQueryable<Podmiot> WyszukajWgNazwy(string nazwa)
        {
            string szukana = (nazwa ?? "").Trim().ToLower(CultureInfo.InvariantCulture);
            return Wszystkie().Where(p => p.NazwaSkrocona.Trim().ToLower() == szukana || p.Aktualny.Nazwa.Trim().ToLower() == szukana);
        }

        internal static string BezSeparatorow(string nip)
        {
            return (nip ?? "").Replace("-", "").Replace(" ", "").Trim().ToUpperInvariant();
        }
    }

    internal sealed class Podmioty : IPodmioty
    {
        private readonly BazaFirmy baza;

        internal Podmioty(BazaFirmy baza)
        {
            this.baza = baza;
            Dane = new DanePodmiotow(baza.Podmioty);
        }

        public DanePodmiotow Dane { get; }

        public IPodmiot UtworzFirme()
        {
            return new ObiektPodmiotu(baza, new Podmiot { Firmowy = true, PanstwoRejestracji = baza.Panstwa[0] });
        }

        public IPodmiot UtworzOsobe()
        {
            return new ObiektPodmiotu(baza, new Podmiot { Firmowy = false, PanstwoRejestracji = baza.Panstwa[0] });
        }

        public IPodmiot Znajdz(Podmiot podmiot)
        {
            Podmiot zapisany = podmiot == null ? null : baza.Podmioty.FirstOrDefault(p => p.Id == podmiot.Id);
            if (zapisany == null)
            {
                throw new ArgumentException("Podmiotu nie ma w bazie firmy");
            }
            return new ObiektPodmiotu(baza, zapisany);
        }

        public IPodmiot ZnajdzMojaFirme()
        {
            return new ObiektPodmiotu(baza, baza.MojaFirma);
        }
    }

    internal sealed class ObiektPodmiotu : ObiektBiznesowy<Podmiot>, IPodmiot
    {
        internal ObiektPodmiotu(BazaFirmy baza, Podmiot podmiot) : base(baza, podmiot)
        {
        }

        public AdresPodmiotu DodajAdres(AdresPodmiotu adres = null)
        {
            adres = adres ?? new AdresPodmiotu { Panstwo = Baza.Panstwa[0] };
            if (Dane.AdresPodstawowy == null)
            {
                Dane.AdresPodstawowy = adres;
            }
            return adres;
        }

        public void DodajOdbiorce(Podmiot odbiorca, bool jestPlatnikiem, bool domyslny, RodzajPowiazaniaPodmiotu rodzaj)
        {
            if (odbiorca == null)
            {
                throw new ArgumentNullException(nameof(odbiorca));
            }
            Dane.PodmiotyPodrzedne.Add(new PowiazaniePodmiotow { PodmiotPodrzedny = odbiorca, PodrzednyJestPlatnikiem = jestPlatnikiem, Rodzaj = rodzaj });
        }

        internal override void Waliduj()
        {
            if (string.IsNullOrWhiteSpace(Dane.NazwaSkrocona))
            {
                Dane.NazwaSkrocona = Dane.PelnaNazwa();
            }
            if (string.IsNullOrWhiteSpace(Dane.NazwaSkrocona))
            {
                Dane.DodajBlad("Nazwa skrócona podmiotu jest wymagana", nameof(Podmiot.NazwaSkrocona));
            }

            string symbol = (Dane.Sygnatura.PelnaSygnatura ?? "").Trim();
            if (symbol != "" && Baza.Podmioty.Any(p => p != Dane && string.Equals(p.Sygnatura.PelnaSygnatura, symbol, StringComparison.OrdinalIgnoreCase)))
            {
                Dane.DodajBlad("Symbol \"" + symbol + "\" ma już inny podmiot", "Sygnatura");
            }
            if (Dane.PodatnikUE && string.IsNullOrWhiteSpace(Dane.NIPUE))
            {
                Dane.DodajBlad("Podatnik UE musi mieć NIP UE", nameof(Podmiot.NIPUE));
            }
        }

        internal override void Zachowaj()
        {
            if (Dane.Id == 0)
            {
                Dane.Id = Baza.NoweId(typeof(Podmiot));
                if (string.IsNullOrWhiteSpace(Dane.Sygnatura.PelnaSygnatura))
                {
                    Dane.Sygnatura.PelnaSygnatura = Dane.Id.ToString(CultureInfo.InvariantCulture);
                }
                Baza.Podmioty.Add(Dane);
            }
            Dane.Sygnatura.PelnaSygnatura = Dane.Sygnatura.PelnaSygnatura.Trim();
            Dane.Aktualny = new PodmiotHistoria { Nazwa = Dane.PelnaNazwa(), PodmiotDlaKtoregoHistoria = Dane };
        }
    }

    internal sealed class RodzajeKontaktu : IRodzajeKontaktu
    {
        internal RodzajeKontaktu(BazaFirmy baza)
        {
            DaneDomyslne = new RodzajeKontaktuDaneDomyslne(baza);
        }

        public IRodzajeKontaktuDaneDomyslne DaneDomyslne { get; }
    }
}
