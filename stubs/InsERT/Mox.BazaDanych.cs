// Zastępnik (stand-in) SDK InsERT nexo Sfera - nie jest kodem InsERT; w pamięci, tylko to, czego używa program.

namespace InsERT.Mox.BazaDanych
{
    /// <summary>
    /// Połączenie sesji Sfery z bazą firmy
    /// </summary>
    public class PolaczenieBazy
    {
        internal PolaczenieBazy(string baza)
        {
            Database = baza;
        }

        /// <summary>Nazwa bazy danych firmy</summary>
        public string Database { get; }

        /// <summary>Baza firmy jest w pamięci procesu: po zamknięciu połączenia zostaje dla następnej sesji</summary>
        public void Close()
        {
        }
    }
}
