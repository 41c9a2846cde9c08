// Biblioteka modeli producenta (zenrilor.PreEncjeERP) - napisana na podstawie wywołań w NexoHelper i NexoImporterFakturXML.
using System;

namespace zenrilor.PreEncjeERP
{
    /// <summary>
    /// Wiadomość dziennika albo postępu pracy, przekazywana m.in. przez BackgroundWorker.ReportProgress
    /// </summary>
    public class WiadomoscLoga
    {
        public string Wiadomosc { get; set; }
        public ERodzajInfo RodzajInfo { get; set; }
        /// <summary>
        /// Set from the local clock when the object is constructed, not when the message is shown.
        /// </summary>
        public DateTime Czas { get; set; } = DateTime.Now;

        /// <summary>Opis pracy, której postęp podaje wiadomość</summary>
        public string OpisPrac { get; set; }
        public int WykonanaOperacja { get; set; }
        public int SumaOperacji { get; set; }

        /// <summary>
        /// The kind defaults to Informacja.
        /// </summary>
        public WiadomoscLoga(string wiadomosc) : this(wiadomosc, ERodzajInfo.Informacja)
        {
        }

        public WiadomoscLoga(string wiadomosc, ERodzajInfo rodzaj)
        {
            Wiadomosc = wiadomosc;
            RodzajInfo = rodzaj;
        }

        /// <summary>
        /// Wiadomość o postępie: wykonano operację <paramref name="wykonana"/> z <paramref name="suma"/>
        /// </summary>
        public WiadomoscLoga(int wykonana, int suma, string opisPrac)
        {
            // In a progress message Wiadomosc stays null. The percentage can be computed with
            // Funkcje.LiczProcent(WykonanaOperacja, SumaOperacji).
            WykonanaOperacja = wykonana;
            SumaOperacji = suma;
            OpisPrac = opisPrac;
            RodzajInfo = ERodzajInfo.Informacja;
        }
    }
}
