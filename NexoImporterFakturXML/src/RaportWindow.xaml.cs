/*
 * Shows log messages in a list box, styling each line by its kind, and keeps every message object
 * in Logi alongside. Closing only hides the window, so one instance can collect messages and be
 * reopened. Buttons clear the visible list or copy its lines to the clipboard.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using zenrilor.PreEncjeERP;

namespace NexoImporterFakturXML
{
    /// <summary>
    /// Interaction logic for RaportWindow.xaml
    /// </summary>
    public partial class RaportWindow : Window
    {
        public List<WiadomoscLoga> Logi = new List<WiadomoscLoga>();

        public static Brush KolorBledu = new SolidColorBrush(Color.FromArgb(255, 211, 5, 5));
        public static Brush KolorOstrzezenia = new SolidColorBrush(Color.FromArgb(255, 241, 147, 9));
        public static Brush KolorSukces = new SolidColorBrush(Color.FromArgb(255, 8, 139, 32));

        public RaportWindow()
        {
            InitializeComponent();
            Logi = new List<WiadomoscLoga>();
        }

        /// <summary>
        /// Adds a timestamped, styled line and stores the message. Once the list holds more than
        /// 3000 lines it is emptied first: with 3001 lines shown, the next call clears them and
        /// leaves 1, while Logi keeps all entries.
        /// </summary>
        public void DodajLog(WiadomoscLoga log)
        {
            if (listBoxLogi.Items.Count > 3000)
            {
                listBoxLogi.Items.Clear();
            }

            var pozycja = new ListBoxItem();
            pozycja.Content = DateTime.Now + ": " + log.Wiadomosc;

            // Blad, Ostrzezenie and Sukces change the text colour, Uwaga makes it bold, and any
            // other kind keeps the default style.
            switch (log.RodzajInfo)
            {
                case ERodzajInfo.Blad:
                    pozycja.Foreground = KolorBledu;
                    break;
                case ERodzajInfo.Ostrzezenie:
                    pozycja.Foreground = KolorOstrzezenia;
                    break;
                case ERodzajInfo.Sukces:
                    pozycja.Foreground = KolorSukces;
                    break;
                case ERodzajInfo.Uwaga:
                    pozycja.FontWeight = FontWeights.Bold;
                    break;
            }

            listBoxLogi.Items.Add(pozycja);
            Logi.Add(log);
        }

        /// <summary>
        /// Leaves Logi null, so DodajLog must not be called on this instance afterwards.
        /// </summary>
        public void Dispose()
        {
            listBoxLogi.Items.Clear();
            listBoxLogi.ItemsSource = null;
            Logi.Clear();
            Logi = null;
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = true;
            Hide();
        }

        /// <summary>
        /// Clears only the visible lines; Logi keeps its messages.
        /// </summary>
        private void buttonWyczyscLogi_Click(object sender, RoutedEventArgs e)
        {
            listBoxLogi.Items.Clear();
        }

        private void buttonKopiujLogi_Click(object sender, RoutedEventArgs e)
        {
            // Any exception, such as the clipboard being held by another process, is ignored, so
            // the button then does nothing.
            try
            {
                var logiDoSchowka = listBoxLogi.Items.Cast<ListBoxItem>()
                    .Select(i => i.Content.ToString()).ToArray();

                Clipboard.SetText(String.Join(Environment.NewLine, logiDoSchowka));
            }
            catch (Exception)
            {
            }
        }
    }
}
