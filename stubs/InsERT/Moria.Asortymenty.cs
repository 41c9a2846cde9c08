// Zastępnik (stand-in) SDK InsERT nexo Sfera - nie jest kodem InsERT; w pamięci, tylko to, czego używa program.
using System;
using System.Linq;
using InsERT.Moria.DaneDomyslne;
using InsERT.Moria.ModelDanych;
using InsERT.Moria.Sfera;
using InsERT.Mox.Core;
using InsERT.Mox.EntityFrameworkSupport;
using InsERT.Mox.ObiektyBiznesowe;

namespace InsERT.Moria.Asortymenty
{
    public interface IAsortymenty
    {
        DaneEncji<Asortyment> Dane { get; }
        IAsortyment Utworz();
        IAsortyment Znajdz(Asortyment asortyment);
    }

    public interface IAsortyment : IObiektBiznesowy<Asortyment>
    {
        JednostkiMiaryAsortymentu JednostkiMiary { get; }

        /// <summary>Ustawia rodzaj, stawki VAT i jednostkę podstawową z szablonu</summary>
        void WypelnijNaPodstawieSzablonu(SzablonAsortymentu szablon);
    }

    public interface IJednostkiMiar
    {
        DaneEncji<JednostkaMiary> Dane { get; }
        IJednostkaMiary Utworz();
    }

    public interface IJednostkaMiary : IObiektBiznesowy<JednostkaMiary>
    {
    }

    public interface IRodzajeAsortymentu
    {
        RodzajeAsortymentuDaneDomyslne DaneDomyslne { get; }
    }

    public interface ISzablonyAsortymentu
    {
        SzablonyAsortymentuDaneDomyslne DaneDomyslne { get; }
    }

    /// <summary>
    /// Jednostki miary edytowanego asortymentu
    /// </summary>
    public class JednostkiMiaryAsortymentu
    {
        private readonly Asortyment asortyment;

        internal JednostkiMiaryAsortymentu(Asortyment asortyment)
        {
            this.asortyment = asortyment;
        }

        /// <summary>Jednostka staje się podstawową: ta z jednostek asortymentu albo wpisana w miejsce dotychczasowej podstawowej</summary>
        public void UstawPodstawowaJednostkeMiary(JednostkaMiary jednostkaMiary)
        {
            if (jednostkaMiary == null)
            {
                throw new ArgumentNullException(nameof(jednostkaMiary));
            }

            JednostkaMiaryAsortymentu jednostka = asortyment.JednostkiMiar.FirstOrDefault(j => j.JednostkaMiary.Id != 0 && j.JednostkaMiary.Id == jednostkaMiary.Id);
            if (jednostka == null)
            {
                jednostka = asortyment.PodstawowaJednostkaMiaryAsortymentu;
                jednostka.JednostkaMiary = jednostkaMiary;
                jednostka.Precyzja = jednostkaMiary.Precyzja;
            }
            asortyment.PodstawowaJednostkaMiaryAsortymentu = jednostka;
        }
    }

    internal sealed class Asortymenty : Menedzer<Asortyment>, IAsortymenty
    {
        internal Asortymenty(BazaFirmy baza) : base(baza, baza.Asortymenty)
        {
        }

        public IAsortyment Utworz()
        {
            Asortyment asortyment = new Asortyment
            {
                Rodzaj = Baza.RodzajeAsortymentu["Towar"],
                StawkaVatSprzedaz = Baza.StawkaPodstawowa,
                StawkaVatKupno = Baza.StawkaPodstawowa
            };
            new JednostkiMiaryAsortymentu(asortyment).UstawPodstawowaJednostkeMiary(Baza.JednostkiMiar[0]);
            return new ObiektAsortymentu(Baza, asortyment);
        }

        public IAsortyment Znajdz(Asortyment asortyment)
        {
            Asortyment zapisany = asortyment == null ? null : Baza.Asortymenty.FirstOrDefault(a => a.Id == asortyment.Id);
            if (zapisany == null)
            {
                throw new ArgumentException("Asortymentu nie ma w bazie firmy");
            }
            return new ObiektAsortymentu(Baza, zapisany);
        }
    }

    internal sealed class ObiektAsortymentu : ObiektBiznesowy<Asortyment>, IAsortyment
    {
        internal ObiektAsortymentu(BazaFirmy baza, Asortyment asortyment) : base(baza, asortyment)
        {
            JednostkiMiary = new JednostkiMiaryAsortymentu(asortyment);
        }

        public JednostkiMiaryAsortymentu JednostkiMiary { get; }

        public void WypelnijNaPodstawieSzablonu(SzablonAsortymentu szablon)
        {
            if (szablon == null)
            {
                throw new ArgumentNullException(nameof(szablon));
            }
            Dane.Rodzaj = szablon.Rodzaj;
            Dane.StawkaVatSprzedaz = szablon.StawkaVat;
            Dane.StawkaVatKupno = szablon.StawkaVat;
            JednostkiMiary.UstawPodstawowaJednostkeMiary(szablon.JednostkaMiary);
        }

        internal override void Waliduj()
        {
            if (string.IsNullOrWhiteSpace(Dane.Symbol))
            {
                Dane.DodajBlad("Symbol asortymentu jest wymagany", nameof(Asortyment.Symbol));
            }
            else if (Baza.Asortymenty.Any(a => a != Dane && !a.IsInRecycleBin && string.Equals(a.Symbol.Trim(), Dane.Symbol.Trim(), StringComparison.OrdinalIgnoreCase)))
            {
                Dane.DodajBlad("Asortyment o symbolu \"" + Dane.Symbol + "\" już istnieje", nameof(Asortyment.Symbol));
            }
            if (string.IsNullOrWhiteSpace(Dane.Nazwa))
            {
                Dane.DodajBlad("Nazwa asortymentu jest wymagana", nameof(Asortyment.Nazwa));
            }
            if (Dane.StawkaVatSprzedaz == null || Dane.StawkaVatKupno == null)
            {
                Dane.DodajBlad("Stawki VAT asortymentu są wymagane", nameof(Asortyment.StawkaVatSprzedaz));
            }
        }

        internal override void Zachowaj()
        {
            // Saving here only gives a new Id from BazaFirmy and adds the item to its in-memory
            // list, so nothing outlasts the process; nexo Sfera writes to the company's SQL Server
            // database instead.
            if (Dane.Id == 0)
            {
                Dane.Id = Baza.NoweId(typeof(Asortyment));
                Baza.Asortymenty.Add(Dane);
            }
        }
    }

    internal sealed class JednostkiMiar : Menedzer<JednostkaMiary>, IJednostkiMiar
    {
        internal JednostkiMiar(BazaFirmy baza) : base(baza, baza.JednostkiMiar)
        {
        }

        public IJednostkaMiary Utworz()
        {
            return new ObiektJednostkiMiary(Baza, new JednostkaMiary());
        }
    }

    internal sealed class ObiektJednostkiMiary : ObiektBiznesowy<JednostkaMiary>, IJednostkaMiary
    {
        internal ObiektJednostkiMiary(BazaFirmy baza, JednostkaMiary jednostka) : base(baza, jednostka)
        {
        }

        internal override void Waliduj()
        {
            if (string.IsNullOrWhiteSpace(Dane.Symbol))
            {
                Dane.DodajBlad("Symbol jednostki miary jest wymagany", nameof(JednostkaMiary.Symbol));
            }
            else if (Baza.JednostkiMiar.Any(j => j != Dane && string.Equals(j.Symbol, Dane.Symbol.Trim(), StringComparison.OrdinalIgnoreCase)))
            {
                Dane.DodajBlad("Jednostka miary \"" + Dane.Symbol + "\" już istnieje", nameof(JednostkaMiary.Symbol));
            }
            if (Dane.Precyzja < 0 || Dane.Precyzja > 4)
            {
                Dane.DodajBlad("Precyzja jednostki miary musi być od 0 do 4", nameof(JednostkaMiary.Precyzja));
            }
        }

        internal override void Zachowaj()
        {
            if (Dane.Id == 0)
            {
                Dane.Id = Baza.NoweId(typeof(JednostkaMiary));
                Baza.JednostkiMiar.Add(Dane);
            }
        }
    }

    internal sealed class RodzajeAsortymentu : IRodzajeAsortymentu
    {
        internal RodzajeAsortymentu(BazaFirmy baza)
        {
            DaneDomyslne = new RodzajeAsortymentuDaneDomyslne(baza);
        }

        public RodzajeAsortymentuDaneDomyslne DaneDomyslne { get; }
    }

    internal sealed class SzablonyAsortymentu : ISzablonyAsortymentu
    {
        internal SzablonyAsortymentu(BazaFirmy baza)
        {
            DaneDomyslne = new SzablonyAsortymentuDaneDomyslne(baza);
        }

        public SzablonyAsortymentuDaneDomyslne DaneDomyslne { get; }
    }
}
