/*
 * Holds the main window's event handlers and helpers for the import settings, the links and
 * dialogs, the folder pickers and the automatic import timer. Before an import,
 * PobierzUstawieniaImportu copies control values into the static NexoHelper.Ustawienia, and StanUI
 * locks or unlocks the controls around the work of importWorker and wczytywanieWorker. Most
 * handlers persist a change through UI_Zapisz, but skip that while the LadowanieUI flag is set, so
 * restoring saved values does not re-save them or show prompts. The timer handler counts ticks
 * under timerLock and, when the count reaches autoOperUstawionoSekund, calls importButton_Click
 * through the Dispatcher.
 */
using ApiNexoDodatki;
using zenrilor.PreEncjeERP;
using InsERT.Mox.Product;
using InsERT.Moria.ModelDanych;
using InsERT.Moria.Sfera;
using Microsoft.Win32;
using NexoHelper;
using NexoImporterFakturXML;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml.Serialization;
using System.Xml.Xsl;
using Forms = System.Windows.Forms;

namespace NexoImporterFakturXML
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Metoda pobiera ustawienia z UI do deklaracji globalnych
        /// </summary>
        private void PobierzUstawieniaImportu()
        {
            // Unboxing a null SelectedValue into a non-nullable enum throws, so the four enum
            // combos must have a selection before this method runs.
            NexoHelper.Ustawienia.DomyslnyTypDokumentu = (ETypDokumentu_HandloMag)typDokCombo.SelectedValue;
            NexoHelper.Ustawienia.RozpoznajTowaryWg = (ERozpoznajTowaryWg)rozpoznajTwCombo.SelectedValue;
            NexoHelper.Ustawienia.RodzajAsor = (ERodzajAsor)comboRodzajAsor.SelectedValue;
            NexoHelper.Ustawienia.RozpoznajKontrahentaWg = (ERozpoznajKontrahentaWg)rozpoznajKhCombo.SelectedValue;
            NexoHelper.Ustawienia.NadpisujTypDokumentu = checkBoxNadpisujTypDokumentu.IsChecked.Value;

            try {
                // The nullable cast lets an empty selection become null, meaning no discount kind.
                // If the cast throws, the exception is swallowed and RodzajRabatu keeps its
                // previous value.
                NexoHelper.Ustawienia.RodzajRabatu = (ERodzajRabatu?)rodzajRabatuCombo.SelectedValue; 
            }
            catch (Exception) {
            }

            NexoHelper.Ustawienia.AktualizujKontrahentow = checkBoxKhAktualizuj.IsChecked.Value;
            NexoHelper.Ustawienia.TelefonJakoPodstawowy = checkBoxKhTelefonPodstawowy.IsChecked ?? false;
            // A fixed entity symbol is used only when the option is checked and the text is not
            // blank. For example, a checked box with "   " in the text box still gives null.
            if (!string.IsNullOrWhiteSpace(textBoxKhSymbol.Text) && checkBoxKhUstawiaj.IsChecked == true) {
                NexoHelper.Ustawienia.UstawiajPodmiotOSymbolu = textBoxKhSymbol.Text;
            }
            else {
                NexoHelper.Ustawienia.UstawiajPodmiotOSymbolu = null;
            }
            NexoHelper.Ustawienia.OddzialSymbol = comboBoxOddzial.Text;
            NexoHelper.Ustawienia.MagazynSymbol = magazynyCombo.Text;
            NexoHelper.Ustawienia.MagazynNadpisuj = checkBoxNadpisujMagazyn.IsChecked.Value;
            // Three-way result: the net radio gives true and the gross radio gives false. The
            // automatic radio then overwrites this with null, so that check has to come after this
            // assignment.
            NexoHelper.Ustawienia.DokumentLiczonyOdNetto = radioBoxOdNetto.IsChecked.Value ? true : false;
            if (radioBoxOdAutomatycznie.IsChecked == true) {
                NexoHelper.Ustawienia.DokumentLiczonyOdNetto = null;
            }
            NexoHelper.Ustawienia.IgnorujJm = checkBoxIgnorujJm.IsChecked.Value;
            NexoHelper.Ustawienia.IgnorujFormePlatnosci = checkBoxDokIgnorujFormyPlatnosci.IsChecked.Value;
            NexoHelper.Ustawienia.IgnorujNrDokumentu = checkBoxIgnorujNrDok.IsChecked.Value;
            NexoHelper.Ustawienia.NieImportujDokumentyGdyNumerOdrzucony = checkBoxNieImportujGdyNumerNieprzechodzi.IsChecked.Value;
            NexoHelper.Ustawienia.OznaczJakoZafiskalizowane = checkBoxOznaczJakoZafiskalizowane.IsChecked.Value;
            // Statusy dokumentów Twojego Nexo
            try {
                // The "as" cast gives null for any item that is not a StatusDokumentu. A null
                // selection leaves the earlier StatusDokumentuSp unchanged rather than clearing
                // it, and each of the three blocks below works the same way with its own property.
                var selectedStatusDokumentuSp = comboBoxStatusDokSp.SelectedItem as StatusDokumentu;
                if (selectedStatusDokumentuSp != null) {
                    NexoHelper.Ustawienia.StatusDokumentuSp = selectedStatusDokumentuSp.StatusSp;
                }
            }
            catch {
            }
            try {
                var selectedStatusDokumentuZak = comboBoxStatusDokZak.SelectedItem as StatusDokumentu;
                if (selectedStatusDokumentuZak != null) {
                    NexoHelper.Ustawienia.StatusDokumentuZak = selectedStatusDokumentuZak.StatusZak;
                }
            }
            catch {
            }
            try {
                var selectedStatusDokumentuZk = comboBoxStatusDokZk.SelectedItem as StatusDokumentu;
                if (selectedStatusDokumentuZk != null) {
                    NexoHelper.Ustawienia.StatusDokumentuZk = selectedStatusDokumentuZk.StatusZk;
                }
            }
            catch {
            }
        }
        /// <summary>
        /// Metoda sprawdza poprawność numeru NIP
        /// </summary>
        /// <param name="nip">Numer NIP do sprawdzenia</param>
        /// <returns></returns>
        private bool czyNipPoprawny(string nip)
        {
            // Delegates to NexoHelperCore.czyNipPoprawny and returns its result unchanged.
            if (NexoHelper.NexoHelperCore.czyNipPoprawny(nip)) {
                return true;
            }
            return false;
        }
        /// <summary>
        /// ustawia właściwości UI na !stan
        /// </summary>
        /// <param name="stan"></param>
        private void StanUI(bool stan)
        {
            // false disables the import controls while a worker runs and true enables them again.
            // zatrzymajButton is not disabled here, so the user can still stop; it is only shown
            // in bold while the other controls are locked.
            importButton.IsEnabled = stan;
            przegladajButton.IsEnabled = stan;
            pokazButton.IsEnabled = stan;
            checkBoxNadpisujTypDokumentu.IsEnabled = stan;
            checkBoxIgnorujNrDok.IsEnabled = stan;
            checkBoxKhAktualizuj.IsEnabled = stan;
            checkBoxKhTelefonPodstawowy.IsEnabled = stan;
            checkBoxKhUstawiaj.IsEnabled = stan;
            textBoxKhSymbol.IsEnabled = stan;
            buttonSprawdzPodmiot.IsEnabled = stan;
            checkBoxNadpisujTypDokumentu.IsEnabled = stan;
            checkBoxNieImportujGdyNumerNieprzechodzi.IsEnabled = stan;
            checkBoxOznaczJakoZafiskalizowane.IsEnabled = stan;
            zatrzymajButton.FontWeight = stan ? FontWeights.Normal : FontWeights.Bold;
            dataGridView1.IsEnabled = stan;
            typDokCombo.IsEnabled = stan;
            rozpoznajTwCombo.IsEnabled = stan;
            comboRodzajAsor.IsEnabled = stan;
            rozpoznajKhCombo.IsEnabled = stan;
            magazynyCombo.IsEnabled = stan;
            comboBoxOddzial.IsEnabled = stan;
            radioBoxOdNetto.IsEnabled = stan;
            radioBoxOdBrutto.IsEnabled = stan;
            textBoxKhSymbol.IsEnabled = stan;
            checkBoxNadpisujMagazyn.IsEnabled = stan;
            skutekMagCombo.IsEnabled = stan;
            buttonZamianaJednostek.IsEnabled = stan;
            checkBoxIgnorujJm.IsEnabled = stan;
            checkBoxDokIgnorujFormyPlatnosci.IsEnabled = stan;
        }

        private void pokazButton_Click(object sender, RoutedEventArgs e)
        {
            // The null-conditional call does nothing when logiControl has not been created.
            logiControl?.Focus();
        }

        private void zatrzymajButton_Click(object sender, RoutedEventArgs e)
        {
            // The zatrzymano flag is set before cancellation is requested. CancelAsync only
            // requests it, and the workers must notice CancellationPending themselves. The
            // controls are unlocked at once, without waiting for the workers to finish.
            zatrzymano = true;

            importWorker.CancelAsync();
            wczytywanieWorker.CancelAsync();
            StanUI(true);
        }
        private void Email_RequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
        {

            try {
                // UseShellExecute hands the mailto URI to the system's default mail handler; any
                // failure to start it is shown in a message box.
                ProcessStartInfo sInfo = new ProcessStartInfo("mailto:kontakt@producent.example?subject=W sprawie programu Importer towarów do Subiekt nexo PRO") { UseShellExecute = true };
                Process.Start(sInfo);
                e.Handled = true;
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message);
            }
        }

        private void Hyperlink_RequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
        {
            try {
                // Opens the hyperlink's own URI in the default browser. Marking the event handled
                // stops WPF from trying to navigate within the window.
                ProcessStartInfo sInfo = new ProcessStartInfo(e.Uri.AbsoluteUri) { UseShellExecute = true };
                Process.Start(sInfo);
                e.Handled = true;
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message);
            }

        }

        private void Hyperlink_RequestNavigateKup(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
        {
            try {
                // Same behaviour as Hyperlink_RequestNavigate, for the purchase link.
                ProcessStartInfo sInfo = new ProcessStartInfo(e.Uri.AbsoluteUri) { UseShellExecute = true };
                Process.Start(sInfo);
                e.Handled = true;
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message);
            }

        }
        private void Hyperlink_RequestNavigatePobierz(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
        {
            try {
                // Ignores e.Uri and opens UstawieniaGlobalne.LinkPobierz instead, so the target is
                // set in code rather than in the XAML.
                ProcessStartInfo sInfo = new ProcessStartInfo(UstawieniaGlobalne.LinkPobierz) { UseShellExecute = true };
                Process.Start(sInfo);
                e.Handled = true;
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message);
            }

        }
        private void labelWyslijSugestie_MouseUp(object sender, MouseButtonEventArgs e)
        {
            try {
                // Passes the window's nip field and the add-on data to the dialog; the third
                // argument is an empty string.
                ZglosSugestieWindow window = new ZglosSugestieWindow(nip, UstawieniaGlobalne.Pobierz_DaneDodatku(), "");
                window.ShowDialog();
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message);
            }
        }
        private void labelZglosBlad_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Error reports are blocked while czyJestNowszaWersja is set, and the user is asked to
            // update first.
            if (czyJestNowszaWersja) {
                MessageBox.Show("Przed zgłoszeniem błędu zaktualizuj program do najnowszej wersji", "Zaktualizuj program", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            try {
                ZglosBladWindow window = new ZglosBladWindow(nip, UstawieniaGlobalne.Pobierz_DaneDodatku(), "");
                window.ShowDialog();
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message);
            }

        }

        /// <summary>
        /// The warehouse list depends on the selected branch, so it is reloaded each time the
        /// branch changes.
        /// </summary>
        private void comboBoxOddzial_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Zmiana oddziału, wczytanie składu
            wczytajMagazynyDoCombo();
        }
        private void comboBox_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            // Zapis informacji co pamiętać

            UI_Zapisz();
        }

        private void radioBox_Checked(object sender, RoutedEventArgs e)
        {
            // Persists the settings whenever a radio button becomes checked.
            UI_Zapisz();
        }

        private void buttonZamianaJednostek_Click(object sender, RoutedEventArgs e)
        {
            try {
                // The using block disposes the form after the modal dialog closes; any exception
                // from the dialog is swallowed.
                using (var formKonwersjaJednostek = new FormKonwersjaJednostek()) {
                    formKonwersjaJednostek.ShowDialog();
                    formKonwersjaJednostek.Close();
                }
            }
            catch (Exception) {
            }

        }

        private void buttonExpTest_Click(object sender, RoutedEventArgs e)
        {
            try {
                // Fetches all documents and writes them to one combined XML file. Then each
                // document is written to its own file named after NumberFull with slashes and
                // backslashes turned into underscores; for example "FS 12/05" becomes "FS
                // 12_05.xml". FileMode.Create overwrites existing files, and a missing folder ends
                // in the message box.
                erpLinker_EDI_XML.ErpLinkerDocuments edokumenty = NexoHelper.NexoHelperCore.GetDocuments();

                using (FileStream writer = new FileStream("D:\\111expXML\\edoks.xml", FileMode.Create)) {
                    XmlSerializer serializer = new XmlSerializer(typeof(erpLinker_EDI_XML.ErpLinkerDocuments));
                    serializer.Serialize(writer, edokumenty);
                }

                foreach (var dokument in edokumenty.Documents) {
                    erpLinker_EDI_XML.ErpLinkerDocuments x = new erpLinker_EDI_XML.ErpLinkerDocuments();
                    x.Documents.Add(dokument);

                    using (FileStream writer = new FileStream("D:\\111expXML\\" + dokument.NumberFull.Replace("/", "_").Replace("\\", "_") + ".xml", FileMode.Create)) {
                        XmlSerializer serializer = new XmlSerializer(typeof(erpLinker_EDI_XML.ErpLinkerDocuments));
                        serializer.Serialize(writer, x);
                    }
                }
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message);
            }
        }

        private void checkBoxIgnorujJm_Checked(object sender, RoutedEventArgs e)
        {
            // The LadowanieUI guard stops the warning from appearing while saved settings are
            // being restored.
            if (LadowanieUI == true) {
                return;
            }
            // On Yes the setting is saved. On No, unchecking the box raises
            // checkBoxIgnorujJm_Unchecked, which saves the unchecked state.
            if (MessageBox.Show("UWAGA! Ignorowanie jednostek miar może wpłynąć na nieprawidłowe stany magazynowe towarów.\n\nCzy na pewno chcesz ignorować jednostki miar podczas importu dokumentów?", "Czy na pewno chcesz ignorować jednostki miar?", MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes) {
                checkBoxIgnorujJm.IsChecked = true;
                UI_Zapisz();
            }
            else {
                checkBoxIgnorujJm.IsChecked = false;
            }
        }
        private void checkBoxIgnorujJm_Unchecked(object sender, RoutedEventArgs e)
        {
            UI_Zapisz();
        }

        private void NumberValidationTextBox(object sender, TextCompositionEventArgs e)
        {
            // Cancels any typed text that contains a non-digit character, so the text box accepts
            // digits only.
            Regex regex = new Regex("[^0-9]+");
            e.Handled = regex.IsMatch(e.Text);
        }

        private void checkBoxAutoOperacje_Checked(object sender, RoutedEventArgs e)
        {
            if (LadowanieUI == true) return;
            // Auto-import needs both a folder and an interval. Browsing is disabled while it runs,
            // so the folder cannot change under the timer.
            if (!string.IsNullOrWhiteSpace(textBoxAutoOperFolder.Text) && textBoxPowtarzajAutoCo.Text.Length > 0) {
                autoOperFolder = textBoxAutoOperFolder.Text;
                autoOperUstawionoSekund = Convert.ToInt32(textBoxPowtarzajAutoCo.Text);
                przegladajButton.IsEnabled = false;
                UI_Zapisz();
                // The counter is reset to 0 only when the timer is started here. Callers that
                // restart the timer disable it first so that this branch runs.
                if (timerAutoOperacji.Enabled == false) {
                    TrybImport = ETrybImportu.Timer;
                    timerAutoOperacji.Enabled = true;
                    timerAutoOperacji_Sekund = 0;
                    timerAutoOperacji.AutoReset = true;
                }
                return;
            }
            // A null sender marks a call made from code (textBoxPowtarzajAutoCo_TextChanged), so
            // no message box is shown.
            if (sender != null) {
                MessageBox.Show("Przed uruchomieniem timera należy wybrać folder z którego mają być importowane pliki oraz wprowadzić poprawną wartość dla timera", "Wybierz folder", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            // Unchecking raises checkBoxAutoOperacje_Unchecked, which stops the timer and switches
            // back to manual mode.
            checkBoxAutoOperacje.IsChecked = false;
        }

        private void checkBoxAutoOperacje_Unchecked(object sender, RoutedEventArgs e)
        {
            if (LadowanieUI == true) {
                return;
            }

            // Restores browsing, stops the countdown and returns to manual import mode.
            przegladajButton.IsEnabled = true;
            timerAutoOperacji.Enabled = false;
            TrybImport = ETrybImportu.Reczny;

        }

        private void textBoxPowtarzajAutoCo_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Text that is not a valid int, such as "99999999999", is replaced by int.MaxValue.
            // Setting Text raises this handler again, and that second pass applies the value.
            if (textBoxPowtarzajAutoCo.Text.Length > 0 && !int.TryParse(textBoxPowtarzajAutoCo.Text, out _)) {
                textBoxPowtarzajAutoCo.Text = int.MaxValue.ToString();
                return;
            }
            // While auto-import is on, a new interval restarts the countdown. The timer is
            // disabled and the Checked handler is called with a null sender, which starts it again
            // with the counter at 0.
            if (checkBoxAutoOperacje.IsChecked.Value) {
                timerAutoOperacji.Enabled = false;
                checkBoxAutoOperacje_Checked(null, null);
            }
            // ograniczenie na 5
            if (textBoxPowtarzajAutoCo.Text.Length > 0) {
                // Minimum interval of 5: for example "3" becomes "5". Setting the text raises this
                // handler again with the corrected value.
                if (Convert.ToInt32(textBoxPowtarzajAutoCo.Text) < 5) {
                    textBoxPowtarzajAutoCo.Text = "5";
                }
                autoOperUstawionoSekund = Convert.ToInt32(textBoxPowtarzajAutoCo.Text);
            }
        }
        /// <summary>
        /// Each tick adds one to timerAutoOperacji_Sekund and is shown as one second in the label.
        /// The work runs under timerLock, and every UI access goes through Dispatcher.BeginInvoke.
        /// </summary>
        private void timerAutoOperacji_Elapsed(object sender, ElapsedEventArgs e)
        {

            try {
                lock (timerLock) {
                    // Ticks that arrive while either worker is busy are skipped, so the countdown
                    // pauses during a load or an import.
                    if (importWorker.IsBusy || wczytywanieWorker.IsBusy) {
                        return;
                    }
                    timerAutoOperacji_Sekund++;
                    if (autoOperUstawionoSekund <= timerAutoOperacji_Sekund) {
                        timerAutoOperacji_Sekund = 0;
                        // The timer is stopped before the import is queued so that no further
                        // ticks fire. If a worker has become busy by the time the dispatcher runs
                        // the action, the timer is turned back on and the import is tried again
                        // after a full interval.
                        timerAutoOperacji.Enabled = false;
                        Dispatcher.BeginInvoke(
                            new Action(() => {
                                if (importWorker.IsBusy || wczytywanieWorker.IsBusy) {
                                    timerAutoOperacji.Enabled = true;
                                }
                                else {
                                    // Calls the import button handler with null arguments, the
                                    // same path a manual import takes.
                                    importButton_Click(null, null);
                                    opisPracLabel2.Text = "Uruchomiono timer...";
                                }
                            }));
                    }
                }


                // Math.Max keeps the remaining time from going negative. For example, an interval
                // of 60 with 45 ticks counted shows "0d 00g 00m 15s".
                TimeSpan t = TimeSpan.FromSeconds(Math.Max(0, autoOperUstawionoSekund - timerAutoOperacji_Sekund));
                string timeLeft = string.Format("{0:D1}d {1:D2}g {2:D2}m {3:D2}s", t.Days, t.Hours, t.Minutes, t.Seconds);
                Dispatcher.BeginInvoke(
                                new Action(() => {
                                    labelPozostaloMinut.Content = timeLeft;
                                }));
            }
            catch (Exception) {
            }
        }
        /// <summary>
        /// przeglądaj folder - timer
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void przegladajFolderTimerButton_Click(object sender, RoutedEventArgs e)
        {
            // Choosing a new folder clears the list of loaded files and fills the folder text box;
            // settings are not saved here.
            using (Forms.FolderBrowserDialog fbd = new Forms.FolderBrowserDialog()) {
                if (fbd.ShowDialog() == Forms.DialogResult.OK) {
                    if (plikiWczytane != null) {
                        plikiWczytane.Clear();
                    }
                    textBoxAutoOperFolder.Text = fbd.SelectedPath;
                }
            }
        }

        private void comboAkcjaPoImporcie_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            OdswiezStanKontrolekPoImporcie();
            // The control states are refreshed even during loading, so they match the restored
            // selection; only saving is skipped.
            if (!LadowanieUI)
                UI_Zapisz();
        }

        private void OdswiezStanKontrolekPoImporcie()
        {
            // A missing selection becomes the enum's default value through GetValueOrDefault. The
            // folder controls are enabled only for Przenies.
            bool wlaczKatalog = ((comboAkcjaPoImporcie.SelectedValue as EAkcjaPoImporcie?).GetValueOrDefault() == EAkcjaPoImporcie.Przenies);
            labelPoImporcieFolder.IsEnabled = wlaczKatalog;
            textBoxPoImporcieFolder.IsEnabled = wlaczKatalog;
            przegladajFolderPoImporcie.IsEnabled = wlaczKatalog;
        }

        private void checkBoxBledyPrzenies_Changed(object sender, RoutedEventArgs e)
        {
            OdswiezStanKontrolekBledow();

            if (!LadowanieUI)
                UI_Zapisz();
        }

        private void OdswiezStanKontrolekBledow()
        {
            // An indeterminate (null) checkbox counts as unchecked, which disables the
            // error-folder controls.
            bool wlaczKatalog = (checkBoxBledyPrzenies.IsChecked ?? false);
            labelBledyFolder.IsEnabled = wlaczKatalog;
            textBoxBledyFolder.IsEnabled = wlaczKatalog;
            przegladajFolderBledow.IsEnabled = wlaczKatalog;
        }

        private void przegladajFolderBledowButton_Click(object sender, RoutedEventArgs e)
        {
            using (Forms.FolderBrowserDialog fbd = new Forms.FolderBrowserDialog()) {
                // Cancelling the dialog leaves the folder and the saved settings unchanged.
                if (fbd.ShowDialog() != Forms.DialogResult.OK) {
                    return;
                }

                textBoxBledyFolder.Text = fbd.SelectedPath;
                UI_Zapisz();
            }
        }

        private void przegladajFolderPoImporcieButton_Click(object sender, RoutedEventArgs e)
        {
            using (Forms.FolderBrowserDialog fbd = new Forms.FolderBrowserDialog()) {
                if (fbd.ShowDialog() == Forms.DialogResult.OK) {
                    // The chosen folder is saved at once, without waiting for another settings
                    // change.
                    textBoxPoImporcieFolder.Text = fbd.SelectedPath;
                    UI_Zapisz();
                }
            }
        }

        private void checkBoxChanged_Checked(object sender, RoutedEventArgs e)
        {
            // Shared handler for checkboxes whose only action is to persist the settings.
            if (!LadowanieUI) {
                UI_Zapisz();
            }
        }

        private void checkBoxKhUstawiaj_Checked(object sender, RoutedEventArgs e)
        {
            if (!LadowanieUI) {
                // The symbol box and the check button are enabled only on a user's change. During
                // loading their state is left to other code.
                UI_Zapisz();
                textBoxKhSymbol.IsEnabled = true;
                buttonSprawdzPodmiot.IsEnabled = true;

            }
        }

        private void checkBoxKhUstawiaj_Unchecked(object sender, RoutedEventArgs e)
        {
            if (!LadowanieUI) {
                UI_Zapisz();
                textBoxKhSymbol.IsEnabled = false;
                buttonSprawdzPodmiot.IsEnabled = false;

            }

        }

        private void buttonSprawdzPodmiot_Click(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(textBoxKhSymbol.Text)) {
                try {
                    // Searches by any identifier kind (Dowolny). A match saves the settings and
                    // turns the text green; no match turns it red.
                    if (NexoHelperCore.ZnajdzPodmiot(textBoxKhSymbol.Text, ERozpoznajKontrahentaWg.Dowolny) != null) {
                        UI_Zapisz();
                        textBoxKhSymbol.Foreground = Brushes.DarkGreen;
                    }
                    else {
                        textBoxKhSymbol.Foreground = Brushes.DarkRed;
                    }
                }
                catch (Exception ex) {
                    // A null sender means a call from code, so errors are not shown in a message
                    // box in that case.
                    if (sender != null) {
                        MessageBox.Show(ex.Message, StatusBlad, MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
            }
            else {
                if (sender != null) {
                    MessageBox.Show("Nie wpisano żadnej wartości do wyszukania podmiotu", "Wpisz symbol lub numer NIP podmiotu", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        /// <summary>
        /// Otwarcie okna ustawień wysyłki maili z faktorami
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuUstawieniaWysylki_Click(object sender, RoutedEventArgs e)
        {
            // The license is checked first, with a message box on failure; the settings window
            // opens only if the check passes.
            if (!this.SprawdzLicencjeAllIn(wymusPobranie: false, pokazMessageBox: true)) return;
            try {
                // Setting Owner makes the modal window belong to the main window. It works on the
                // shared smtpSettingsManager.
                var ustawieniaWindow = new UstawieniaWysylkiWindow(smtpSettingsManager) {
                    Owner = this
                };
                ustawieniaWindow.ShowDialog();
            }
            catch (Exception ex) {
                MessageBox.Show($"Nie można otworzyć okna ustawień: {ex.Message}", "Błąd krytyczny", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void btnKreatorSkrotu_Click(object sender, RoutedEventArgs e)
        {
            // The shortcut wizard receives the current profile list and opens as a modal child of
            // this window.
            KreatorSkrotuWindow kreatorSkrotu = new KreatorSkrotuWindow(ListaProfili);
            kreatorSkrotu.Owner = this;
            kreatorSkrotu.ShowDialog();
        }
    }
}
