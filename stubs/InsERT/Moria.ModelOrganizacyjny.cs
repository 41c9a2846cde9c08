// Zastępnik (stand-in) SDK InsERT nexo Sfera - nie jest kodem InsERT; w pamięci, tylko to, czego używa program.
using InsERT.Moria.ModelDanych;
using InsERT.Moria.Sfera;
using InsERT.Mox.Core;
using InsERT.Mox.EntityFrameworkSupport;

namespace InsERT.Moria.ModelOrganizacyjny
{
    public interface ICentrale
    {
        DaneEncji<Centrala> Dane { get; }
    }

    public interface IOddzialy
    {
        DaneEncji<Oddzial> Dane { get; }
    }

    public interface IMagazyny
    {
        DaneEncji<Magazyn> Dane { get; }
    }

    internal sealed class Centrale : Menedzer<Centrala>, ICentrale
    {
        internal Centrale(BazaFirmy baza) : base(baza, baza.Centrale)
        {
        }
    }

    internal sealed class Oddzialy : Menedzer<Oddzial>, IOddzialy
    {
        internal Oddzialy(BazaFirmy baza) : base(baza, baza.Oddzialy)
        {
        }
    }

    internal sealed class Magazyny : Menedzer<Magazyn>, IMagazyny
    {
        internal Magazyny(BazaFirmy baza) : base(baza, baza.Magazyny)
        {
        }
    }
}
