// Zastępnik (stand-in) biblioteki GenericParsing (klasa GenericParserAdapter), której NuGet nie udostępnia. Program czyta nią
// pliki CSV (szablon CSV i eksport "BRW") do DataTable. Tu odczyt przekazany jest do Microsoft.VisualBasic.FileIO.TextFieldParser;
// są tylko członkowie wywoływani przez program. Kolumny bez wiersza nagłówków nazywają się Column1, Column2, ..., a wiersz dłuższy
// od poprzednich dokłada kolumny. Puste wiersze są pomijane. Kwalifikatorem tekstu może być tylko cudzysłów (tak jak w TextFieldParser).
using System;
using System.Data;
using System.Text;
using Microsoft.VisualBasic.FileIO;

namespace GenericParsing
{
    public class GenericParserAdapter : IDisposable
    {
        private string sciezka;
        private Encoding kodowanie;
        private TextFieldParser parser;

        public GenericParserAdapter(string sciezka)
        {
            SetDataSource(sciezka, Encoding.UTF8);
        }

        /// <summary>Separator kolumn</summary>
        public char ColumnDelimiter { get; set; } = ',';

        /// <summary>Znak, którym ujęte są pola tekstowe (null - pola bez ujęcia)</summary>
        public char? TextQualifier { get; set; } = '"';

        /// <summary>Czy pierwszy wiersz pliku to nazwy kolumn</summary>
        public bool FirstRowHasHeader { get; set; }

        /// <summary>Rozmiar bufora odczytu; TextFieldParser sam dobiera bufor, więc wartość jest tylko przechowywana</summary>
        public int MaxBufferSize { get; set; } = 4096;

        /// <summary>Największa liczba wierszy danych do odczytania (0 - bez ograniczenia)</summary>
        public int MaxRows { get; set; }

        /// <summary>
        /// Ustawia plik do odczytu i jego kodowanie
        /// </summary>
        public void SetDataSource(string sciezka, Encoding kodowanie)
        {
            this.sciezka = sciezka;
            this.kodowanie = kodowanie;
        }

        /// <summary>
        /// Czyta cały plik do tabeli: wiersz nagłówków (gdy FirstRowHasHeader) daje nazwy kolumn, pozostałe wiersze - wiersze tabeli
        /// </summary>
        public DataTable GetDataTable()
        {
            DataTable tabela = new DataTable();
            parser?.Close();
            parser = new TextFieldParser(sciezka, kodowanie);
            parser.TextFieldType = FieldType.Delimited;
            parser.SetDelimiters(ColumnDelimiter.ToString());
            parser.HasFieldsEnclosedInQuotes = TextQualifier == '"';
            parser.TrimWhiteSpace = false;

            if (FirstRowHasHeader && !parser.EndOfData)
            {
                foreach (string nazwa in parser.ReadFields())
                {
                    tabela.Columns.Add(nazwa);
                }
            }

            while (!parser.EndOfData && (MaxRows <= 0 || tabela.Rows.Count < MaxRows))
            {
                string[] pola = parser.ReadFields();
                while (tabela.Columns.Count < pola.Length)
                {
                    tabela.Columns.Add("Column" + (tabela.Columns.Count + 1));
                }
                tabela.Rows.Add(pola);
            }

            return tabela;
        }

        public void Dispose()
        {
            parser?.Close();
            parser = null;
        }
    }
}
