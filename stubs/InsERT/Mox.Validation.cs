// Zastępnik (stand-in) SDK InsERT nexo Sfera - nie jest kodem InsERT; w pamięci, tylko to, czego używa program.
using System.Collections.Generic;
using System.Linq;

namespace InsERT.Mox.Validation
{
    /// <summary>
    /// Encja z błędami walidacji: błędy całej encji i błędy jej pól
    /// </summary>
    public interface ITypedDataErrorInfo
    {
        IEnumerable<IDataError> Errors { get; }
        IEnumerable<IGrouping<IDataError, string>> MemberErrors { get; }
    }

    /// <summary>
    /// Błąd walidacji; ToString() podaje jego opis
    /// </summary>
    public interface IDataError
    {
    }

    internal sealed class BladDanych : IDataError
    {
        private readonly string opis;

        internal BladDanych(string opis)
        {
            this.opis = opis;
        }

        public override string ToString()
        {
            return opis;
        }
    }
}
