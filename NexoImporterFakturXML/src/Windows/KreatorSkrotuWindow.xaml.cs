/*
 * Window that builds a batch command line for a chosen import profile and saves it as a .cmd file.
 * The command combines the running executable's path, connection data from the static
 * DanePolaczeniaZeStartu, nip and klucz from Settings.Default, and the profile name. It is shown
 * again whenever the selection changes and is rebuilt when the file is saved.
 */
using Microsoft.Win32;
using NexoImporterFakturXML.Properties;
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;

namespace NexoImporterFakturXML
{
    /// <summary>
    /// Kreator skrótu: zapisuje plik .cmd, który uruchamia program w trybie wsadowym dla wybranego profilu importu
    /// (parametry, które czytają App i StartWindow.HandleBatchStartup)
    /// </summary>
    public partial class KreatorSkrotuWindow : Window
    {
        public KreatorSkrotuWindow(ObservableCollection<ProfilUstawien> profile)
        {
            InitializeComponent();
            comboProfil.ItemsSource = profile;
            // With no profiles nothing is selected, so Zapisz shows the Brak profilu warning.
            if (profile.Count > 0)
            {
                comboProfil.SelectedIndex = 0;
            }
        }

        private static string Koduj(string haslo)
        {
            // Null becomes empty text, then the UTF-8 bytes are Base64-encoded, e.g. "abc" becomes
            // "YWJj".
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(haslo ?? ""));
        }

        private static string PodajPolecenie(ProfilUstawien profil)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append($"\"{Environment.ProcessPath}\"");
            sb.Append($" -serwer \"{DanePolaczeniaZeStartu.Serwer}\" -baza \"{DanePolaczeniaZeStartu.Baza}\"");
            sb.Append($" -login \"{DanePolaczeniaZeStartu.LoginNexo}\" -haslo \"{Koduj(DanePolaczeniaZeStartu.HasloNexo)}\"");
            // With Windows authentication only the -autentykacja switch is written; otherwise the
            // SQL user and the encoded SQL password are written.
            if (DanePolaczeniaZeStartu.Autentykacja)
            {
                sb.Append(" -autentykacja");
            }
            else
            {
                sb.Append($" -sqluser \"{DanePolaczeniaZeStartu.BazaUser}\" -sqlpass \"{Koduj(DanePolaczeniaZeStartu.BazaPassword)}\"");
            }
            // -enc is always appended, since both passwords above always pass through Koduj.
            sb.Append($" -enc -nip \"{Settings.Default.nip}\" -klucz \"{Settings.Default.klucz.Replace(" ", "")}\"");
            sb.Append($" -profil \"{profil.NazwaProfilu}\" -akcja import");
            return sb.ToString();
        }

        private void comboProfil_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var profil = comboProfil.SelectedItem as ProfilUstawien;
            textBoxPolecenie.Text = profil != null ? PodajPolecenie(profil) : "";
        }

        private void buttonZapisz_Click(object sender, RoutedEventArgs e)
        {
            var profil = comboProfil.SelectedItem as ProfilUstawien;
            if (profil == null)
            {
                MessageBox.Show("Wybierz profil importu. Profil zapisuje się w oknie importu (Profile importu - Zapisz).", "Brak profilu", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            SaveFileDialog dialog = new SaveFileDialog()
            {
                Filter = "Plik wsadowy (*.cmd)|*.cmd",
                FileName = "Import_" + Wsad.BezpiecznaNazwa(profil.NazwaProfilu, 40) + ".cmd"
            };
            if (dialog.ShowDialog(this) == true)
            {
                // The file is written as UTF-8 without a byte order mark, so cmd does not read
                // stray bytes before @echo off. chcp 65001 switches the console to UTF-8 for
                // non-ASCII paths. The empty "" after start fills the window-title slot, so the
                // quoted program path is not taken as a title. exit /b passes the program's exit
                // code on to the caller.
                try
                {
                    // start /wait - żeby harmonogram dostał kod wyjścia programu (0, 1, 2, 3)
                    File.WriteAllText(dialog.FileName, "@echo off\r\nchcp 65001 >nul\r\nstart \"\" /wait " + PodajPolecenie(profil) + "\r\nexit /b %ERRORLEVEL%\r\n", new UTF8Encoding(false));
                    MessageBox.Show("Zapisano skrót:\n" + dialog.FileName, "Kreator skrótu", MessageBoxButton.OK, MessageBoxImage.Information);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Nie udało się zapisać skrótu: " + ex.Message, "Błąd", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }
    }
}
