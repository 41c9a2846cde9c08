// Biblioteka modeli producenta (zenrilor.PreEncjeERP) - napisana na podstawie wywołań w NexoHelper i NexoImporterFakturXML.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace zenrilor.PreEncjeERP
{
    /// <summary>
    /// Funkcje pomocnicze konwerterów: odczyt liczb i dat z tekstu plików, procenty postępu, numery dokumentów
    /// </summary>
    public static class Funkcje
    {
        /// <summary>
        /// TryParseExact tries these in order before any free parsing. Slash and dash forms are day
        /// first only, so 03/04/... reads as day 3, month 4.
        /// </summary>
        private static readonly string[] FormatyDat = new string[]
        {
            "yyyy-MM-dd", "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-ddTHH:mm:ss.fff", "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd HH:mm",
            "dd.MM.yyyy", "dd.MM.yyyy HH:mm:ss", "dd-MM-yyyy", "dd/MM/yyyy", "yyyy.MM.dd", "yyyy/MM/dd", "yyyyMMdd"
        };

        /// <summary>
        /// Keys match case-insensitively and are looked up after Trim, so " POLAND " gives Polska.
        /// </summary>
        private static readonly Dictionary<string, string> KrajePoPolsku = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "Poland", "Polska" }, { "Polen", "Polska" }, { "Germany", "Niemcy" }, { "Deutschland", "Niemcy" },
            { "Czech Republic", "Czechy" }, { "Czechia", "Czechy" }, { "Slovakia", "Słowacja" }, { "Lithuania", "Litwa" },
            { "Latvia", "Łotwa" }, { "Estonia", "Estonia" }, { "Austria", "Austria" }, { "Österreich", "Austria" },
            { "Hungary", "Węgry" }, { "Romania", "Rumunia" }, { "Bulgaria", "Bułgaria" }, { "Croatia", "Chorwacja" },
            { "Slovenia", "Słowenia" }, { "Italy", "Włochy" }, { "France", "Francja" }, { "Spain", "Hiszpania" },
            { "Portugal", "Portugalia" }, { "Netherlands", "Holandia" }, { "Belgium", "Belgia" }, { "Luxembourg", "Luksemburg" },
            { "Denmark", "Dania" }, { "Sweden", "Szwecja" }, { "Finland", "Finlandia" }, { "Ireland", "Irlandia" },
            { "Greece", "Grecja" }, { "Cyprus", "Cypr" }, { "Malta", "Malta" }, { "United Kingdom", "Wielka Brytania" },
            { "Great Britain", "Wielka Brytania" }, { "Ukraine", "Ukraina" }, { "Norway", "Norwegia" }, { "Switzerland", "Szwajcaria" },
            { "United States", "Stany Zjednoczone" }, { "USA", "Stany Zjednoczone" }
        };

        /// <summary>
        /// Liczba z tekstu pliku (przecinek albo kropka jako separator dziesiętny, spacje tysięcy pomijane); null, gdy tekst pusty albo nie jest liczbą
        /// </summary>
        public static decimal? PobierzDecimal(string tekst)
        {
            if (CzyPusty(tekst))
            {
                return null;
            }

            // Every whitespace character is removed, including non-breaking spaces used to group
            // thousands: "1 234,56" becomes "1234,56".
            string t = new string(tekst.Where(c => !char.IsWhiteSpace(c)).ToArray());
            int przecinek = t.LastIndexOf(','), kropka = t.LastIndexOf('.');
            // "1.234,56" and "1,234.56" both give 1234.56.
            if (przecinek >= 0 && kropka >= 0)
            {
                // separatorem dziesiętnym jest ten z prawej, drugi grupuje tysiące
                t = przecinek > kropka ? t.Replace(".", "").Replace(',', '.') : t.Replace(",", "");
            }
            else
            {
                // With only one kind of separator, it is always read as decimal: "1,5" gives 1.5
                // and "1,234" gives 1.234, not 1234. Repeated separators such as "1.234.567" do
                // not parse and give null.
                t = t.Replace(',', '.');
            }

            decimal wynik;
            // A leading or trailing sign is accepted, and so is an exponent: "1,5E3" gives 1500. A
            // value beyond the decimal range also gives null.
            if (decimal.TryParse(t, NumberStyles.Number | NumberStyles.AllowExponent, CultureInfo.InvariantCulture, out wynik))
            {
                return wynik;
            }
            return null;
        }

        /// <summary>
        /// Jak <see cref="PobierzDecimal"/>, ale zamiast null zwraca 0
        /// </summary>
        public static decimal PobierzDecimal_NotNull(string tekst)
        {
            return PobierzDecimal(tekst) ?? 0;
        }

        /// <summary>
        /// Liczba całkowita z tekstu pliku; null, gdy tekst pusty albo nie jest liczbą całkowitą
        /// </summary>
        public static int? PobierzInt(string tekst)
        {
            decimal? liczba = PobierzDecimal(tekst);
            // Fractions give null rather than being rounded: "3,0" gives 3, "2,5" gives null. The
            // range check keeps the cast from overflowing.
            if (liczba == null || liczba != decimal.Truncate(liczba.Value) || liczba > int.MaxValue || liczba < int.MinValue)
            {
                return null;
            }
            return (int)liczba.Value;
        }

        /// <summary>
        /// Data z tekstu pliku (formaty ISO, polskie i yyyyMMdd); null, gdy tekst pusty albo nie jest datą
        /// </summary>
        public static DateTime? PobierzDate(this string tekst)
        {
            if (CzyPusty(tekst))
            {
                return null;
            }

            string t = tekst.Trim();
            DateTime wynik;
            // Exact formats are tried first, then free parsing with invariant rules, then with
            // Polish culture rules, so Polish month names still parse.
            if (DateTime.TryParseExact(t, FormatyDat, CultureInfo.InvariantCulture, DateTimeStyles.None, out wynik)
                || DateTime.TryParse(t, CultureInfo.InvariantCulture, DateTimeStyles.None, out wynik)
                || DateTime.TryParse(t, CultureInfo.GetCultureInfo("pl-PL"), DateTimeStyles.None, out wynik))
            {
                return wynik;
            }
            return null;
        }

        /// <summary>
        /// Procent wykonania i z n (0-100) dla pasków postępu
        /// </summary>
        public static int LiczProcent(int i, int n)
        {
            // Guards the division, so an empty job reports 0, not 100.
            if (n <= 0)
            {
                return 0;
            }
            // The long product keeps i * 100 from overflowing int. The result is truncated and
            // clamped: 2 of 3 gives 66, and i above n gives 100.
            return Math.Max(0, Math.Min(100, (int)((long)i * 100 / n)));
        }

        /// <summary>
        /// Whitespace-only text counts as empty. As a static extension method it can be called on
        /// null.
        /// </summary>
        public static bool IsNotEmpty(this string tekst)
        {
            return !string.IsNullOrWhiteSpace(tekst);
        }

        public static bool CzyPusty(this string tekst)
        {
            return string.IsNullOrWhiteSpace(tekst);
        }

        /// <summary>
        /// Nazwa kraju po polsku (tak jak w słowniku państw Subiekta); kod kraju i nazwy nieznane zostają bez zmian
        /// </summary>
        public static string PrzelumaczKraj(this string kraj)
        {
            string nazwa;
            // Null input returns null. Names missing from the table, and codes such as PL, come
            // back only trimmed.
            if (kraj != null && KrajePoPolsku.TryGetValue(kraj.Trim(), out nazwa))
            {
                return nazwa;
            }
            return kraj?.Trim();
        }

        /// <summary>
        /// Numer dokumentu do wyświetlenia: pełny, a gdy go brak - zewnętrzny
        /// </summary>
        public static string PobierzNumerDokumentu(string numerPelny, string numerZewnetrzny)
        {
            // Never returns null: whitespace-only numbers are skipped, and when both are missing
            // the result is "".
            return IsNotEmpty(numerPelny) ? numerPelny : (IsNotEmpty(numerZewnetrzny) ? numerZewnetrzny : "");
        }
    }
}
