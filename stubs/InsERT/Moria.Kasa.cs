// Zastępnik (stand-in) SDK InsERT nexo Sfera - nie jest kodem InsERT; w pamięci, tylko to, czego używa program.
using InsERT.Moria.DaneDomyslne;
using InsERT.Moria.ModelDanych;
using InsERT.Moria.Sfera;
using InsERT.Mox.Core;
using InsERT.Mox.EntityFrameworkSupport;

namespace InsERT.Moria.Kasa
{
    public interface IFormyPlatnosci
    {
        DaneEncji<FormaPlatnosci> Dane { get; }
        FormyPlatnosciDaneDomyslne DaneDomyslne { get; }
    }

    internal sealed class FormyPlatnosci : Menedzer<FormaPlatnosci>, IFormyPlatnosci
    {
        internal FormyPlatnosci(BazaFirmy baza) : base(baza, baza.FormyPlatnosci)
        {
            DaneDomyslne = new FormyPlatnosciDaneDomyslne(baza);
        }

        public FormyPlatnosciDaneDomyslne DaneDomyslne { get; }
    }
}
