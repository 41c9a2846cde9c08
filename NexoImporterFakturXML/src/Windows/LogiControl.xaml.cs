/*
 * Shows the session log as a scrolling WPF list whose rows are colored by message kind. On load
 * the list is rebuilt from LogManager.GetSesyjneLogi and the control subscribes to
 * LogManager.OnLogAdded, so later entries arrive through the handler. Both paths turn a log into a
 * ListBoxLogItem with text "HH:mm:ss - message", a brush, a font weight and the source entry, and
 * both cap the list at 2000 rows by dropping the oldest. Toolbar handlers clear the session, copy
 * every row to the clipboard, search the rows in a cycle starting after the selection, and open
 * the log folder in Explorer.
 */
using zenrilor.PreEncjeERP;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace NexoImporterFakturXML
{
    public partial class LogiControl : UserControl
    {
        /// <summary>
        /// The brushes are static and read-only, so one set is created and shared by every instance
        /// of the control.
        /// </summary>
        private static readonly Brush KolorBledu = new SolidColorBrush(Color.FromRgb(211, 5, 5));
        private static readonly Brush KolorOstrzezenia = new SolidColorBrush(Color.FromRgb(241, 147, 9));
        private static readonly Brush KolorSukces = new SolidColorBrush(Color.FromRgb(8, 139, 32));
        private static readonly Brush KolorInfo = new SolidColorBrush(Color.FromRgb(30, 30, 30));
        private static readonly Brush KolorNaglowek = new SolidColorBrush(Color.FromRgb(51, 51, 51));

        public LogiControl()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Removing before adding keeps exactly one subscription when Loaded fires again after
            // the control is re-added to the tree, so no entry is shown twice.
            LogManager.OnLogAdded -= LogManager_OnLogAdded;
            LogManager.OnLogAdded += LogManager_OnLogAdded;
            // Rebuilding here shows entries that were logged while the control was unloaded and
            // not subscribed.
            OdswiezBiezaceLogi();
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // A static event keeps a reference to every subscribed handler's target, so
            // unsubscribing lets an unloaded control be released and stops it receiving entries.
            LogManager.OnLogAdded -= LogManager_OnLogAdded;
        }

        /// <summary>
        /// All list changes in this handler go through Dispatcher.BeginInvoke, so they run on the
        /// UI thread whichever thread raises the event.
        /// </summary>
        private void LogManager_OnLogAdded(WiadomoscLoga log)
        {
            // Obsługa ewentualnego sygnału czyszczenia widoku logów
            if (log.Wiadomosc == null)
            {
                // A null message is treated as a clear signal, which empties only the visible list
                // and leaves the session logs alone.
                Dispatcher.BeginInvoke(() => ListBoxBiezace.Items.Clear());
                return;
            }

            // Kinds not matched below keep the Info color; only Naglowek is also drawn in bold.
            Brush kolor = KolorInfo;
            FontWeight font = FontWeights.Normal;
            switch (log.RodzajInfo)
            {
                case ERodzajInfo.Blad: kolor = KolorBledu; break;
                case ERodzajInfo.Ostrzezenie: kolor = KolorOstrzezenia; break;
                case ERodzajInfo.Sukces: kolor = KolorSukces; break;
                case ERodzajInfo.Naglowek: kolor = KolorNaglowek; font = FontWeights.Bold; break;
            }

            // For example, Czas at 14:05:09 with message "Start" gives "14:05:09 - Start".
            string tekstKolumny = $"{log.Czas:HH:mm:ss} - {log.Wiadomosc}";

            Dispatcher.BeginInvoke(() =>
            {
                // Ograniczenie pamięci UI do 2000 elementów
                if (ListBoxBiezace.Items.Count >= 2000)
                {
                    // At 2000 rows the first one is removed before the new row is added, so the
                    // count stays at 2000.
                    ListBoxBiezace.Items.RemoveAt(0);
                }

                var item = new ListBoxLogItem
                {
                    Content = tekstKolumny,
                    Color = kolor,
                    Weight = font,
                    OryginalnyLog = log
                };

                ListBoxBiezace.Items.Add(item);

                if (ListBoxBiezace.Items.Count > 0)
                {
                    // Scrolling to the last row keeps the newest entry in view.
                    ListBoxBiezace.ScrollIntoView(ListBoxBiezace.Items[ListBoxBiezace.Items.Count - 1]);
                }
            });
        }

        /// <summary>
        /// Runs on the UI thread and touches Items directly; it skips null entries and entries with
        /// an empty message.
        /// </summary>
        private void OdswiezBiezaceLogi()
        {
            ListBoxBiezace.Items.Clear();
            var sesyjne = LogManager.GetSesyjneLogi();

            foreach (var log in sesyjne)
            {
                if (log == null || string.IsNullOrEmpty(log.Wiadomosc))
                    continue;

                Brush kolor = KolorInfo;
                FontWeight font = FontWeights.Normal;
                switch (log.RodzajInfo)
                {
                    case ERodzajInfo.Blad: kolor = KolorBledu; break;
                    case ERodzajInfo.Ostrzezenie: kolor = KolorOstrzezenia; break;
                    case ERodzajInfo.Sukces: kolor = KolorSukces; break;
                    case ERodzajInfo.Naglowek: kolor = KolorNaglowek; font = FontWeights.Bold; break;
                }

                string tekstKolumny = $"{log.Czas:HH:mm:ss} - {log.Wiadomosc}";

                var item = new ListBoxLogItem
                {
                    Content = tekstKolumny,
                    Color = kolor,
                    Weight = font,
                    OryginalnyLog = log
                };

                // Ograniczenie pamięci UI do 2000 elementów
                if (ListBoxBiezace.Items.Count >= 2000)
                {
                    // With more than 2000 session entries, only the last 2000 remain after the
                    // loop.
                    ListBoxBiezace.Items.RemoveAt(0);
                }

                ListBoxBiezace.Items.Add(item);
            }

            if (ListBoxBiezace.Items.Count > 0)
            {
                ListBoxBiezace.ScrollIntoView(ListBoxBiezace.Items[ListBoxBiezace.Items.Count - 1]);
            }
        }

        private void Wyczysc_Click(object sender, RoutedEventArgs e)
        {
            // The session is cleared in LogManager as well as in the list, so a later reload does
            // not bring the entries back.
            LogManager.WyczyscSesje();
            ListBoxBiezace.Items.Clear();
        }

        private void KopiujSchowek_Click(object sender, RoutedEventArgs e)
        {
            var tekst = new System.Text.StringBuilder();
            // Every row is added as a ListBoxLogItem in this class, which the typed foreach relies
            // on.
            foreach (ListBoxLogItem item in ListBoxBiezace.Items)
            {
                tekst.AppendLine(item.Content);
            }

            // An empty list copies nothing and shows no message.
            if (tekst.Length > 0)
            {
                try
                {
                    // Clipboard.SetText can throw when another process holds the clipboard, which
                    // the catch reports.
                    Clipboard.SetText(tekst.ToString());
                    MessageBox.Show("Skopiowano logi do schowka.", "Informacja", MessageBoxButton.OK, MessageBoxImage.Information);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Nie udało się skopiować logów do schowka: " + ex.Message, "Błąd", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        private void ZnajdzNastepny_Click(object sender, RoutedEventArgs e)
        {
            SzukajFraz(txtSzukaj.Text, false);
        }

        private void TxtSzukaj_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                SzukajFraz(txtSzukaj.Text, false);
            }
        }

        /// <summary>
        /// Both callers in this class pass false for odPoczatku, so a search always continues from
        /// the row after the selection.
        /// </summary>
        private void SzukajFraz(string fraza, bool odPoczatku)
        {
            if (string.IsNullOrWhiteSpace(fraza)) return;
            // The phrase and each row are both lower-cased, which makes the match
            // case-insensitive.
            string szukane = fraza.ToLower();

            int startIndex = ListBoxBiezace.SelectedIndex;
            int elementCount = ListBoxBiezace.Items.Count;

            // An empty list has SelectedIndex -1, so the modulo below is never reached with zero
            // rows, the loop runs zero times and the not-found message is shown.
            if (startIndex == -1 || odPoczatku)
            {
                startIndex = 0;
            }
            else
            {
                // For example, with 5 rows and row 4 selected, the search starts at row 0.
                startIndex = (startIndex + 1) % elementCount;
            }

            for (int i = 0; i < elementCount; i++)
            {
                // Each row is checked once, wrapping around the end, so the selected row itself is
                // checked last.
                int currentIdx = (startIndex + i) % elementCount;
                var item = ListBoxBiezace.Items[currentIdx] as ListBoxLogItem;
                if (item != null && item.Content != null && item.Content.ToLower().Contains(szukane))
                {
                    ListBoxBiezace.SelectedIndex = currentIdx;
                    ListBoxBiezace.ScrollIntoView(item);
                    return;
                }
            }

            MessageBox.Show("Nie odnaleziono podanej frazy.", "Wyszukiwanie", MessageBoxButton.OK, MessageBoxImage.Information);
        }

        private void OtworzFolder_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string logDir = LogManager.SciezkaDoLogow;
                if (!System.IO.Directory.Exists(logDir))
                {
                    // The folder is created first so Explorer always has an existing directory to
                    // open.
                    System.IO.Directory.CreateDirectory(logDir);
                }
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo
                {
                    FileName = "explorer.exe",
                    Arguments = logDir,
                    UseShellExecute = true
                });
            }
            catch (Exception ex)
            {
                MessageBox.Show("Nie można otworzyć folderu logów: " + ex.Message, "Błąd", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Holds what one row shows, plus the log entry it was built from.
        /// </summary>
        public class ListBoxLogItem
        {
            public string Content { get; set; }
            public Brush Color { get; set; }
            public FontWeight Weight { get; set; }
            public WiadomoscLoga OryginalnyLog { get; set; }
        }
    }
}
