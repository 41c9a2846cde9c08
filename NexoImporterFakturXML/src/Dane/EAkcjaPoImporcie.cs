namespace NexoImporterFakturXML
{
    /// <summary>
    /// Co zrobić z plikami po udanym imporcie (zapisywane w ustawieniach jako liczba)
    /// </summary>
    public enum EAkcjaPoImporcie
    {
        Nic = 0,
        Przenies = 1,
        Usun = 2,

        /// <summary>
        /// Alias of Nic with the same value 0, so a stored 0 always reads back as Nic.
        /// </summary>
        NicNieRob = Nic
    }
}
