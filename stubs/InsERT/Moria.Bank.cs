// Zastępnik (stand-in) SDK InsERT nexo Sfera - nie jest kodem InsERT; w pamięci, tylko to, czego używa program.
using System;
using System.Linq;
using InsERT.Moria.ModelDanych;
using InsERT.Moria.Sfera;
using InsERT.Mox.Core;
using InsERT.Mox.EntityFrameworkSupport;
using InsERT.Mox.ObiektyBiznesowe;

namespace InsERT.Moria.Bank
{
    public interface IKodySWIFT
    {
        DaneEncji<KodSWIFT> Dane { get; }
        IKodSWIFT Utworz();
    }

    public interface IKodSWIFT : IObiektBiznesowy<KodSWIFT>
    {
    }

    internal sealed class KodySWIFT : Menedzer<KodSWIFT>, IKodySWIFT
    {
        internal KodySWIFT(BazaFirmy baza) : base(baza, baza.KodySWIFT)
        {
        }

        public IKodSWIFT Utworz()
        {
            return new ObiektKoduSWIFT(Baza, new KodSWIFT());
        }
    }

    internal sealed class ObiektKoduSWIFT : ObiektBiznesowy<KodSWIFT>, IKodSWIFT
    {
        internal ObiektKoduSWIFT(BazaFirmy baza, KodSWIFT kod) : base(baza, kod)
        {
        }

        internal override void Waliduj()
        {
            string kod = (Dane.Kod ?? "").Trim();
            if (kod.Length != 8 && kod.Length != 11)
            {
                Dane.DodajBlad("Kod SWIFT (BIC) ma 8 albo 11 znaków", nameof(KodSWIFT.Kod));
            }
            else if (Baza.KodySWIFT.Any(k => k != Dane && string.Equals(k.Kod, kod, StringComparison.OrdinalIgnoreCase)))
            {
                Dane.DodajBlad("Kod SWIFT \"" + kod + "\" już istnieje", nameof(KodSWIFT.Kod));
            }
        }

        internal override void Zachowaj()
        {
            // Saving only gives an Id and adds the code to an in-memory list; nexo Sfera writes to
            // the company's SQL Server database instead.
            if (Dane.Id == 0)
            {
                Dane.Id = Baza.NoweId(typeof(KodSWIFT));
                Baza.KodySWIFT.Add(Dane);
            }
        }
    }
}
