namespace NexoImporterFakturXML
{
    /// <summary>
    /// Operator (użytkownik) podmiotu nexo do wyboru w oknie startowym
    /// </summary>
    public class NexoUzytkownik
    {
        public string Login { get; set; }
        public string Nazwa { get; set; }

        /// <summary>
        /// Both values are stored exactly as given; neither is checked for null or empty.
        /// </summary>
        public NexoUzytkownik(string login, string nazwa)
        {
            Login = login;
            Nazwa = nazwa;
        }
    }
}
