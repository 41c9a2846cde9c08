// Zastępnik (stand-in) SDK InsERT nexo Sfera - nie jest kodem InsERT; w pamięci, tylko to, czego używa program.

namespace InsERT.Mox.Product
{
    /// <summary>
    /// Produkt nexo, jako który łączy się Sfera
    /// </summary>
    public enum ProductId
    {
        Subiekt
    }
}
