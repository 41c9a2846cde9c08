using System;

namespace NexoImporterFakturXML.XMLs
{
    /// <summary>
    /// Wyjątek zgłaszany podczas sprawdzania poprawności danych w wczytanym pliku.
    /// </summary>
    public class BladDanychPliku : Exception
    {
        /// <summary>
        /// Prosty konstruktor - wymaga przekazania komunikatu błędu
        /// </summary>
        /// <param name="komunikat">Treść zwracanego błędu</param>
        public BladDanychPliku(string komunikat) : base(komunikat)
        {

        }
    }
}
