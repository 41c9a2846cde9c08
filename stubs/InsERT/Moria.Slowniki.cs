// Zastępnik (stand-in) SDK InsERT nexo Sfera - nie jest kodem InsERT; w pamięci, tylko to, czego używa program.
using InsERT.Moria.DaneDomyslne;
using InsERT.Moria.ModelDanych;
using InsERT.Moria.Sfera;
using InsERT.Mox.Core;
using InsERT.Mox.EntityFrameworkSupport;

namespace InsERT.Moria.Slowniki
{
    public interface IStawkiVat
    {
        DaneEncji<StawkaVat> Dane { get; }
        StawkaVat Podstawowa { get; }
    }

    public interface IPanstwa
    {
        DaneEncji<Panstwo> Dane { get; }
        PanstwaDaneDomyslne DaneDomyslne { get; }
    }

    public interface ISposobyDostaw
    {
        DaneEncji<SposobDostawy> Dane { get; }
    }

    public interface IKategorieDokumentow
    {
        DaneEncji<KategoriaDokumentu> Dane { get; }
    }

    public interface IRodzajeProceduryMarzy
    {
        DaneEncji<RodzajProceduryMarzy> Dane { get; }
    }

    public interface ITransakcjeHandlowe
    {
        TransakcjeHandloweDaneDomyslne DaneDomyslne { get; }
    }

    internal sealed class StawkiVat : Menedzer<StawkaVat>, IStawkiVat
    {
        internal StawkiVat(BazaFirmy baza) : base(baza, baza.StawkiVat)
        {
        }

        public StawkaVat Podstawowa => Baza.StawkaPodstawowa;
    }

    internal sealed class Panstwa : Menedzer<Panstwo>, IPanstwa
    {
        internal Panstwa(BazaFirmy baza) : base(baza, baza.Panstwa)
        {
            DaneDomyslne = new PanstwaDaneDomyslne(baza);
        }

        public PanstwaDaneDomyslne DaneDomyslne { get; }
    }

    internal sealed class SposobyDostaw : Menedzer<SposobDostawy>, ISposobyDostaw
    {
        internal SposobyDostaw(BazaFirmy baza) : base(baza, baza.SposobyDostaw)
        {
        }
    }

    internal sealed class KategorieDokumentow : Menedzer<KategoriaDokumentu>, IKategorieDokumentow
    {
        internal KategorieDokumentow(BazaFirmy baza) : base(baza, baza.KategorieDokumentow)
        {
        }
    }

    internal sealed class RodzajeProceduryMarzy : Menedzer<RodzajProceduryMarzy>, IRodzajeProceduryMarzy
    {
        internal RodzajeProceduryMarzy(BazaFirmy baza) : base(baza, baza.RodzajeProceduryMarzy)
        {
        }
    }

    internal sealed class TransakcjeHandlowe : ITransakcjeHandlowe
    {
        internal TransakcjeHandlowe(BazaFirmy baza)
        {
            DaneDomyslne = new TransakcjeHandloweDaneDomyslne(baza);
        }

        public TransakcjeHandloweDaneDomyslne DaneDomyslne { get; }
    }
}
