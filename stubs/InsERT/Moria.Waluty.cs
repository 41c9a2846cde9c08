// Zastępnik (stand-in) SDK InsERT nexo Sfera - nie jest kodem InsERT; w pamięci, tylko to, czego używa program.
using InsERT.Moria.ModelDanych;
using InsERT.Moria.Sfera;
using InsERT.Mox.Core;
using InsERT.Mox.EntityFrameworkSupport;

namespace InsERT.Moria.Waluty
{
    public interface IWaluty
    {
        DaneEncji<Waluta> Dane { get; }
    }

    internal sealed class Waluty : Menedzer<Waluta>, IWaluty
    {
        internal Waluty(BazaFirmy baza) : base(baza, baza.Waluty)
        {
        }
    }
}
