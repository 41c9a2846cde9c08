namespace NexoImporterFakturXML
{
    /// <summary>
    /// Sposób uruchomienia importu: przyciskiem albo z timera automatycznego importu
    /// </summary>
    public enum ETrybImportu
    {
        /// <summary>
        /// With no explicit values, Reczny is 0 and Timer is 1.
        /// </summary>
        Reczny,
        Timer
    }
}
