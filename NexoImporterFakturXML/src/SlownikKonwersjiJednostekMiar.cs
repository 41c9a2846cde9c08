/*
 * Holds unit-of-measure mapping pairs in memory in the shared static Pozycje. It loads them from,
 * and saves them to, slownik.xml in a fixed folder under the user's roaming application data.
 * Wczytaj replaces Pozycje with the file contents, or with an empty list when the file is absent.
 * Zapisz writes the current Pozycje back, so edits persist only after it is called.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace NexoImporterFakturXML
{
    public static class SlownikKonwersjiJednostekMiar
    {
        static readonly string SciezkaFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\ZENRILOR\\Imp_XML_Nexo\\";
        static readonly string NazwaPliku = "slownik.xml";
        static readonly string Sciezka = SciezkaFolder + NazwaPliku;

        public static List<PozycjaSlownikaKonwersjiJm> Pozycje { get; set; } = new List<PozycjaSlownikaKonwersjiJm>();

        public static void Wczytaj()
        {
            if (File.Exists(Sciezka))
            {
                // Pozycje is reset before deserializing, so if Deserialize throws on a malformed
                // file, the list is left empty rather than holding earlier entries.
                Pozycje = new List<PozycjaSlownikaKonwersjiJm>();
                var serializer = new XmlSerializer(typeof(List<PozycjaSlownikaKonwersjiJm>));
                using (var stream = new FileStream(Sciezka, FileMode.Open))
                {
                    Pozycje = (List<PozycjaSlownikaKonwersjiJm>)serializer.Deserialize(stream);
                }
            }
            else
                Pozycje = new List<PozycjaSlownikaKonwersjiJm>();
        }

        public static void Zapisz()
        {
            XmlSerializer serializer = new XmlSerializer(typeof(List<PozycjaSlownikaKonwersjiJm>));
            // Creates the folder on first save; FileMode.Create below then truncates any existing
            // file before writing.
            Directory.CreateDirectory(Path.GetDirectoryName(Sciezka));
            using (FileStream stream = new FileStream(Sciezka, FileMode.Create))
            {
                serializer.Serialize(stream, Pozycje);
            }
        }
    }

    public class PozycjaSlownikaKonwersjiJm
    {
        public string JmPlik { get; set; }
        public string JmNexo { get; set; }
    }
}
