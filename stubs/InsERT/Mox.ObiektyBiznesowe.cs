// Zastępnik (stand-in) SDK InsERT nexo Sfera - nie jest kodem InsERT; w pamięci, tylko to, czego używa program.
using System;
using InsERT.Mox.BusinessObjects;

namespace InsERT.Mox.ObiektyBiznesowe
{
    /// <summary>
    /// Obiekt biznesowy Sfery: zapis z walidacją, błędy, jednostka pracy
    /// </summary>
    public interface IObiektBiznesowy : IBusinessObject, IGetUnitOfWork, IDisposable
    {
        bool Zapisz();
    }

    /// <summary>
    /// Obiekt biznesowy z encją danych
    /// </summary>
    public interface IObiektBiznesowy<T> : IObiektBiznesowy
    {
        T Dane { get; }
    }
}
