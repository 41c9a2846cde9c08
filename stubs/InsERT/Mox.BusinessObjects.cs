// Zastępnik (stand-in) SDK InsERT nexo Sfera - nie jest kodem InsERT; w pamięci, tylko to, czego używa program.
using System.Collections.Generic;
using InsERT.Mox.Validation;

namespace InsERT.Mox.BusinessObjects
{
    /// <summary>
    /// Obiekt biznesowy: dane, które nie przeszły walidacji przy zapisie
    /// </summary>
    public interface IBusinessObject
    {
        IEnumerable<ITypedDataErrorInfo> InvalidData { get; }
    }

    /// <summary>
    /// Obiekt biznesowy należący do jednostki pracy
    /// </summary>
    public interface IGetUnitOfWork
    {
        IUnitOfWork UnitOfWork { get; }
    }

    /// <summary>
    /// Jednostka pracy: obiekty biznesowe zapisywane razem
    /// </summary>
    public interface IUnitOfWork
    {
        IEnumerable<object> Participants { get; }
    }
}
