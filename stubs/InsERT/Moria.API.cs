// Zastępnik (stand-in) SDK InsERT nexo Sfera - nie jest kodem InsERT; w pamięci, tylko to, czego używa program.
using InsERT.Moria.DaneDomyslne;
using InsERT.Moria.Sfera;

namespace InsERT.Moria.API
{
    /// <summary>Konfiguracje dokumentów</summary>
    public interface IKonfiguracje
    {
        KonfiguracjeDaneDomyslne DaneDomyslne { get; }
    }

    /// <summary>Statusy dokumentów</summary>
    public interface IStatusyDokumentow
    {
        IStatusyDokumentowDaneDomyslne DaneDomyslne { get; }
    }

    internal sealed class Konfiguracje : IKonfiguracje
    {
        internal Konfiguracje(BazaFirmy baza)
        {
            DaneDomyslne = new KonfiguracjeDaneDomyslne(baza);
        }

        public KonfiguracjeDaneDomyslne DaneDomyslne { get; }
    }

    internal sealed class StatusyDokumentow : IStatusyDokumentow
    {
        internal StatusyDokumentow(BazaFirmy baza)
        {
            DaneDomyslne = new StatusyDokumentowDaneDomyslne(baza);
        }

        public IStatusyDokumentowDaneDomyslne DaneDomyslne { get; }
    }
}
