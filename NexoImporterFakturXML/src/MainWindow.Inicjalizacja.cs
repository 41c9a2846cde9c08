/*
 * Builds and starts the main import window. The constructor fills the option combos, wires the
 * import and file-loading background workers and the auto-operation timer, starts the nexo Sfera
 * session, logs the operator in, loads branches and warehouses, and restores saved settings and
 * profiles. Profiles reach the controls through WczytajProfilDoUI, either from the load button or,
 * in batch mode, by name through LoadProfileByName. Batch mode chains the constructor, profile
 * loading and TriggerBatchAction, whose completion handler turns the import outcome into a process
 * exit code. License and NIP checks decide what the window shows and whether startup or profile
 * loading may go on.
 */
using zenrilor.PreEncjeERP;
using InsERT.Moria.ModelOrganizacyjny;
using NexoHelper;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using static NexoHelper.NexoHelperCore;

namespace NexoImporterFakturXML
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Documents read for import. The batch completion handler uses its count (or 0 when null)
        /// as the total when reporting how many documents failed.
        /// </summary>
        public List<DgvRow> plikiWczytane { get; set; }

        /// <summary>
        /// Saved settings profiles shown in listBoxProfile. LoadProfileByName searches it, and
        /// btnUsunProfil_Click removes from it and then writes it back with ZapiszProfileNaDysku.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<ProfilUstawien> ListaProfili = new System.Collections.ObjectModel.ObservableCollection<ProfilUstawien>();
        /// <summary>
        /// Starts as "demo", and the constructor always overwrites it. The value is compared with
        /// the company NIP, passed to the All In license lookup and sent with the usage log.
        /// </summary>
        private string nip = "demo";
        private SmtpSettingsManager smtpSettingsManager = new SmtpSettingsManager();
        /// <summary>
        /// Runs the import. TriggerBatchAction adds a second RunWorkerCompleted handler to it so
        /// that a batch run can turn its result into an exit code.
        /// </summary>
        private BackgroundWorker importWorker = new BackgroundWorker();
        private BackgroundWorker wczytywanieWorker = new BackgroundWorker();
        /// <summary>
        /// A non-empty value after the import finishes counts as a critical batch failure, giving
        /// exit code 2 in TriggerBatchAction's handler.
        /// </summary>
        private string bladWorkera = "";
        private string folderPoImporcie = "";
        private string folderBledow = "";
        private List<string> PlikiDoUsuniecia = new List<string>();
        /// <summary>
        /// Column-name dictionary, replaced in the constructor with the result of
        /// SlownikNazwKolumn.Pobierz.
        /// </summary>
        private Dictionary<string, string> slownikPolExcel = new Dictionary<string, string>();

        /// <summary>
        /// Any non-empty batchAction switches the window into batch mode. batchProfileName only
        /// picks which saved profile to apply before that action runs.
        /// </summary>
        public MainWindow(bool demo, string nip, string nazwaPodmiotu = "", string wersjaNexo = "", string batchProfileName = null, string batchAction = null)
        {
            _batchProfileName = batchProfileName;
            _batchAction = batchAction;
            // Set before InitializeComponent and before any loading below, so every later step can
            // already choose between logging and message boxes.
            _isBatchMode = !string.IsNullOrEmpty(_batchAction);

            InitializeComponent();

            labelWersja.Text = "Wersja: " + UstawieniaGlobalne.Wersja;
            this.nip = nip;
            this.demo = demo;

            // Each option combo shows the Nazwa property of its list items and uses Typ as the
            // selected value.
            typDokCombo.DisplayMemberPath = "Nazwa";
            typDokCombo.SelectedValuePath = "Typ";
            typDokCombo.ItemsSource = TypDokumentu.Lista();

            rozpoznajTwCombo.DisplayMemberPath = "Nazwa";
            rozpoznajTwCombo.SelectedValuePath = "Typ";
            rozpoznajTwCombo.ItemsSource = RozpoznajTowarWg.Lista();

            comboRodzajAsor.DisplayMemberPath = "Nazwa";
            comboRodzajAsor.SelectedValuePath = "Typ";
            comboRodzajAsor.ItemsSource = RodzajAsor.Lista();

            rodzajRabatuCombo.DisplayMemberPath = "Nazwa";
            rodzajRabatuCombo.SelectedValuePath = "Typ";
            rodzajRabatuCombo.ItemsSource = RodzajRabatu.Lista();

            rozpoznajKhCombo.DisplayMemberPath = "Nazwa";
            rozpoznajKhCombo.SelectedValuePath = "Typ";
            rozpoznajKhCombo.ItemsSource = RozpoznajKontrahentaWg.Lista();

            comboAkcjaPoImporcie.DisplayMemberPath = "Nazwa";
            comboAkcjaPoImporcie.SelectedValuePath = "Typ";
            comboAkcjaPoImporcie.ItemsSource = AkcjaPoImporcie.Lista();
            comboAkcjaPoImporcie.SelectedIndex = 0;

            // The status combos set no SelectedValuePath, so WczytajProfilDoUI selects their items
            // by object, matched on Nazwa.
            comboBoxStatusDokSp.DisplayMemberPath = "Nazwa";
            comboBoxStatusDokSp.ItemsSource = StatusDokumentu.ListaSp(true);

            comboBoxStatusDokZak.DisplayMemberPath = "Nazwa";
            comboBoxStatusDokZak.ItemsSource = StatusDokumentu.ListaZak(true);

            comboBoxStatusDokZk.DisplayMemberPath = "Nazwa";
            comboBoxStatusDokZk.ItemsSource = StatusDokumentu.ListaZk(true);

            importWorker.DoWork += new DoWorkEventHandler(importujWorker);
            importWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(importCompleted);
            importWorker.ProgressChanged += new ProgressChangedEventHandler(importWorker_ProgressChanged);
            // Both workers report progress and accept cancellation. A cancelled import is counted
            // as a batch failure (exit code 2).
            importWorker.WorkerReportsProgress = true;
            importWorker.WorkerSupportsCancellation = true;

            wczytywanieWorker.DoWork += new DoWorkEventHandler(WczytywanieWorker_DoWork);
            wczytywanieWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(WczytywanieWorker_RunWorkerCompleted);
            wczytywanieWorker.ProgressChanged += new ProgressChangedEventHandler(WczytywanieWorker_ProgressChanged);
            wczytywanieWorker.WorkerReportsProgress = true;
            wczytywanieWorker.WorkerSupportsCancellation = true;

            timerAutoOperacji.Elapsed += new ElapsedEventHandler(timerAutoOperacji_Elapsed);
            try
            {
                // Sfera must be started and an operator logged in before anything below queries
                // nexo data (branches, warehouses, the company NIP). A failure here is rethrown
                // with a Polish prefix, so the window is never built.
                NexoHelperCore.UruchomSfere(DanePolaczeniaZeStartu.Serwer, nazwaPodmiotu, DanePolaczeniaZeStartu.Autentykacja, DanePolaczeniaZeStartu.BazaUser, DanePolaczeniaZeStartu.BazaPassword);
            }
            catch (Exception ex)
            {
                throw new Exception("Błąd podczas uruchamiania Sfery Subiekta nexo PRO:\n\n" + ex.Message);
            }



            try
            {
                NexoHelperCore.ZalogujOperatoraSfery(DanePolaczeniaZeStartu.LoginNexo, DanePolaczeniaZeStartu.HasloNexo);
            }
            catch (Exception ex)
            {
                throw new Exception("Błąd podczas logowania operatora nexo:\n\n" + ex.Message);
            }



            try
            {
                // wczytajOddzialyDoCombo catches its own errors and logs them or shows a message
                // box. This wrapper only adds context to anything that escapes it.
                wczytajOddzialyDoCombo();
            }
            catch (Exception ex)
            {
                throw new Exception("Błąd podczas wczytywania oddziałów:\n" + ex.Message);
            }


            try
            {
                wczytajMagazynyDoCombo();
            }
            catch (Exception ex)
            {
                throw new Exception("Błąd podczas wczytywania magazynów:\n" + ex.Message);
            }



            try
            {
                // Compares this build's version with the first entry of the published version
                // info. Dots are stripped and the rest is parsed as an integer: for example,
                // "2.4.1" becomes 241 and "2.5.0" becomes 250, so 241 < 250 paints the label dark
                // red and appends the newer version. Any parse failure is ignored and leaves the
                // label unchanged.
                if (UstawieniaGlobalne.InfoOWersji != null && UstawieniaGlobalne.InfoOWersji[0] != null)
                {
                    try
                    {
                        int wersjaNr = int.Parse(UstawieniaGlobalne.Wersja.Replace(".", ""));
                        int wersjaUstalona = int.Parse((UstawieniaGlobalne.InfoOWersji[0]).Replace(".", ""));
                        if (wersjaUstalona == wersjaNr)
                        {
                            labelWersja.Foreground = System.Windows.Media.Brushes.DarkGreen;
                        }
                        else if (wersjaNr < wersjaUstalona)
                        {
                            labelWersja.Foreground = System.Windows.Media.Brushes.DarkRed;
                            labelWersja.Text = labelWersja.Text + " (jest już " + UstawieniaGlobalne.InfoOWersji[0] + ")";
                            czyJestNowszaWersja = true;
                        }
                    }
                    catch
                    {
                    }
                }
            }
            catch (Exception) { }

            // The company name and nexo version passed in are appended to the window title.
            this.Title += $" ({nazwaPodmiotu}, {wersjaNexo})";

            UI_Wczytaj();
            SlownikNazwKolumn slownikNazwKolumn = new SlownikNazwKolumn();
            slownikPolExcel = slownikNazwKolumn.Pobierz();

            InicjalizujMenadzerProfili();

            // In batch mode the window stays minimized, and any failure is rethrown as a critical
            // initialisation error. This lets batch errors surface to the caller of the
            // constructor instead of appearing in a dialog.
            if (_isBatchMode)
            {
                this.WindowState = System.Windows.WindowState.Minimized;
                this.ShowInTaskbar = true;
                try
                {
                    // In batch mode a licence NIP that does not match the selected company aborts
                    // startup. Only demo mode skips this check.
                    if (!demo && !czyNipPoprawny(nip))
                    {
                        throw new Exception($"Niezgodność numerów NIP - uruchomienie zablokowane. Licencja przypisana jest do NIP: {nip}, a podmiot wskazany w parametrze -baza ma inny numer NIP. Popraw wywołanie tak, by podmiot zgadzał się z zakupioną licencją.");
                    }

                    if (!string.IsNullOrEmpty(_batchProfileName))
                    {
                        LoadProfileByName(_batchProfileName);
                    }
                    else
                    {
                        LogManager.Zaloguj("Nie podano parametru -profil - import ruszy z ostatnio zapisanymi ustawieniami okna, bez profilu. Zwykle oznacza to literówkę w nazwie parametru.");
                        WczytajPliki();
                    }

                    // Runs only after the profile (or the fallback file read) is applied, so the
                    // import sees the final control values.
                    TriggerBatchAction(_batchAction);
                }
                catch (Exception ex)
                {
                    throw new Exception("Błąd krytyczny inicjalizacji wsadowej: " + ex.Message, ex);
                }
            }

            // Sent at the end of every start, batch or not. WyslijLog swallows its own errors, so
            // it cannot block the window.
            WyslijLog();
        }

        /// <summary>
        /// Applies the profile selected in listBoxProfile. LoadProfileByName also calls it with
        /// null arguments after setting the selection in code. Applying a profile requires an
        /// active All In license.
        /// </summary>
        private void btnZaladujProfil_Click(object sender, RoutedEventArgs e)
        {
            bool czyLicencjaJestAktywna = false;
            try
            {
                // Batch mode forces a fresh license download and suppresses dialogs. UI mode may
                // use a cached result and lets SprawdzLicencjeAllIn show its own warning.
                czyLicencjaJestAktywna = SprawdzLicencjeAllIn(wymusPobranie: _isBatchMode, pokazMessageBox: !_isBatchMode);
            }
            catch (Exception ex)
            {
                string msg = $"Krytyczny błąd podczas weryfikacji licencji 'All In': {ex.Message}";
                if (_isBatchMode) { LogManager.Zaloguj(msg); throw; }
                System.Windows.MessageBox.Show(msg, "Błąd licencji", MessageBoxButton.OK, MessageBoxImage.Error); return;
            }

            if (!czyLicencjaJestAktywna)
            {
                if (_isBatchMode)
                {
                    LogManager.Zaloguj("BŁĄD KRYTYCZNY: Ładowanie profili (i tryb wsadowy) wymaga aktywnej licencji 'All In'.");
                    throw new Exception("BŁĄD KRYTYCZNY: Ładowanie profili (i tryb wsadowy) wymaga aktywnej licencji 'All In'.");
                }
                // In UI mode SprawdzLicencjeAllIn has already shown why the license failed, so the
                // method just returns here.
                return;
            }

            var wybranyProfil = listBoxProfile.SelectedItem as ProfilUstawien;
            if (wybranyProfil == null)
            {
                var msg = "Nie wybrano profilu do wczytania.";
                if (_isBatchMode)
                {
                    LogManager.Zaloguj($"BŁĄD KRYTYCZNY (btnZaladujProfil_Click): {msg}");
                    throw new Exception(msg);
                }
                System.Windows.MessageBox.Show("Wybierz profil z listy, który chcesz wczytać.", "Brak zaznaczenia", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            WczytajProfilDoUI(wybranyProfil);
        }

        /// <summary>
        /// Próbuje ustawić combo na wartość z profilu. Zwraca true gdy profil się zastosował.
        /// Gdy wartości nie ma w bieżącym podmiocie (np. profil innego magazynu trafił na firmę bez niego)
        /// zostaje bieżąca wartość i jest to odnotowane w logu, zamiast udawać, że się udało.
        /// </summary>
        private bool UstawZProfilu(System.Windows.Controls.ComboBox combo, string wartoscZProfilu, string opis)
        {
            // An empty profile value leaves the combo as it is and still counts as applied, so it
            // never causes the forced-warehouse abort. For example, a profile with an empty
            // WybranyMag passes even in batch mode.
            if (string.IsNullOrEmpty(wartoscZProfilu)) return true;
            // The branch and warehouse combos hold plain symbol strings, so IndexOf finds the item
            // by an exact string match.
            int idx = combo.Items.IndexOf(wartoscZProfilu);
            if (idx >= 0)
            {
                combo.SelectedIndex = idx;
                return true;
            }
            LogManager.DodajLog(new WiadomoscLoga(
                $"{opis} \"{wartoscZProfilu}\" z profilu nie istnieje w tym podmiocie. " +
                $"Zostanie użyty \"{combo.SelectedItem?.ToString() ?? "(brak)"}\".",
                ERodzajInfo.błąd));
            return false;
        }

        /// <summary>
        /// Copies every saved setting of a profile into the window controls. It then checks, in
        /// batch mode, that a forced warehouse could really be applied. In UI mode it starts the
        /// contractor check and file reading for the new settings.
        /// </summary>
        private void WczytajProfilDoUI(ProfilUstawien wybranyProfil)
        {
            if (wybranyProfil == null) return;
            // Stays raised while the controls are being set and is cleared in finally, even if an
            // assignment throws.
            this.isProgrammaticChange = true;
            this.openFiles = null; // Resetowanie danych plików, aby wymusić przeładowanie

            // flagi zastosowania profilu magazynowego/oddziałowego (zob. test na końcu)
            bool magPasuje = true;
            // Both flags start true, so an exception before the branch or warehouse step does not
            // by itself trigger the forced-warehouse abort.
            bool oddPasuje = true;

            try
            {
                // Opcje podstawowe importu
                sciezkaTextBox.Text = wybranyProfil.SciezkaPliku;
                // Indexes are stored positionally, so they stay correct only while the order of
                // the static Lista() results does not change.
                typDokCombo.SelectedIndex = wybranyProfil.WybranyIndexTypDok;
                checkBoxNadpisujTypDokumentu.IsChecked = wybranyProfil.DokWymusTyp;
                checkBoxIgnorujNrDok.IsChecked = wybranyProfil.IgnorujNumerDok;
                checkBoxNieImportujGdyNumerNieprzechodzi.IsChecked = wybranyProfil.DokNieimportujGdyNiedasieNumeru;
                checkBoxOznaczJakoZafiskalizowane.IsChecked = wybranyProfil.DokOznaczJakoZafiskalizowane;

                // Dokument
                rozpoznajTwCombo.SelectedIndex = wybranyProfil.WybranyIndexRozpTw;
                comboRodzajAsor.SelectedIndex = wybranyProfil.WybranyIndexRodzajAsor;
                rozpoznajKhCombo.SelectedIndex = wybranyProfil.WybranyIndexRozpKh;
                checkBoxKhAktualizuj.IsChecked = wybranyProfil.KhAktualizuj;
                checkBoxKhTelefonPodstawowy.IsChecked = wybranyProfil.KhTelefonPodstawowy;
                checkBoxKhUstawiaj.IsChecked = wybranyProfil.KhUstaw;
                textBoxKhSymbol.Text = wybranyProfil.KhSymbol;

                // Oddział/magazyn - każdy z osobna, żeby brak jednego nie zawieszał drugiego
                oddPasuje = UstawZProfilu(comboBoxOddzial, wybranyProfil.WybranyOddzial, "Oddział");
                magPasuje = UstawZProfilu(magazynyCombo, wybranyProfil.WybranyMag, "Magazyn");
                checkBoxNadpisujMagazyn.IsChecked = wybranyProfil.MagWymus;

                // Statusy dokumentów (Rozliczony/Otwarty)
                if (wybranyProfil.StatusSp != null)
                {
                    // Only the sales status logs an unknown name. Unknown purchase (Zak) and Zk
                    // statuses below silently keep the current selection.
                    var statusSp = StatusDokumentu.ZnajdzSp(wybranyProfil.StatusSp);
                    if (statusSp != null) comboBoxStatusDokSp.SelectedItem = statusSp;
                    else LogManager.ZalogujTeraz($"Profil \"{wybranyProfil.NazwaProfilu}\": nieznany status dokumentów sprzedaży \"{wybranyProfil.StatusSp}\" - zostaje \"{comboBoxStatusDokSp.SelectedItem?.ToString()}\"", ERodzajInfo.błąd);
                }
                if (wybranyProfil.StatusZak != null)
                {
                    var statusZak = StatusDokumentu.ListaZak(true).FirstOrDefault(x => x.Nazwa == wybranyProfil.StatusZak);
                    if (statusZak != null) comboBoxStatusDokZak.SelectedItem = statusZak;
                }
                if (wybranyProfil.StatusZk != null)
                {
                    var statusZk = StatusDokumentu.ListaZk(true).FirstOrDefault(x => x.Nazwa == wybranyProfil.StatusZk);
                    if (statusZk != null) comboBoxStatusDokZk.SelectedItem = statusZk;
                }

                // Rozliczenie pozycji
                checkBoxIgnorujJm.IsChecked = wybranyProfil.IgnorujJm;
                radioBoxOdNetto.IsChecked = wybranyProfil.LiczOdNetto;
                // Net and gross are written as exact opposites from one flag, while the automatic
                // option is set on its own from a separate flag.
                radioBoxOdBrutto.IsChecked = !wybranyProfil.LiczOdNetto;
                radioBoxOdAutomatycznie.IsChecked = wybranyProfil.LiczOdAutomatycznie;
                checkBoxDokIgnorujFormyPlatnosci.IsChecked = wybranyProfil.DokIgnorujFormePlatnosci;
                rodzajRabatuCombo.SelectedIndex = wybranyProfil.DokRodzajRabatu;

                // Automatyczne uruchamianie import
                textBoxAutoOperFolder.Text = wybranyProfil.AutoOperFolder;
                checkBoxAutoOperacje.IsChecked = wybranyProfil.AutoOperacjeUruchamiaj;
                textBoxPowtarzajAutoCo.Text = wybranyProfil.AutoOperInterwal.ToString();

                // Po imporcie
                textBoxPoImporcieFolder.Text = wybranyProfil.PoImporcieFolder;
                // Selects the after-import action and then refreshes the dependent controls so
                // their enabled state matches the restored values. The error-folder block below
                // follows the same order.
                UstawAkcjeWCombo(wybranyProfil.PoImporcieAkcja);
                OdswiezStanKontrolekPoImporcie();

                // Po imporcie błędów
                textBoxBledyFolder.Text = wybranyProfil.BledyFolder;
                checkBoxBledyPrzenies.IsChecked = wybranyProfil.BledyPrzenies;
                OdswiezStanKontrolekBledow();

                this.txtNazwaProfilu.Text = wybranyProfil.NazwaProfilu;
            }
            catch (Exception ex)
            {
                string msg = "Błąd podczas ładowania profilu: " + ex.Message;
                // Batch mode logs the stack trace and rethrows. In UI mode the error is only
                // shown, and the method then goes on to the checks and file reading below using
                // the controls already set.
                if (_isBatchMode) { LogManager.Zaloguj($"BŁĄD KRYTYCZNY (WczytajProfilDoUI): {msg}\nStackTrace: {ex.StackTrace}"); throw; }
                System.Windows.MessageBox.Show(msg, "Błąd ładowania", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally { this.isProgrammaticChange = false; }

            // Wsad musi działać na właściwym magazynie - inaczej każdy dokument z
            // tego wsadu skończy na niewłaściwym magazynie (a magazyn na dokumencie
            // decyduje potem o ilościach na stanach!). Bez wymuszonego magazynu w
            // profilu import leci z bieżącym wyborem okna - celowe domyślne zachowanie.
            if (_isBatchMode && wybranyProfil.MagWymus && (!magPasuje || !oddPasuje))
                throw new Exception($"Przerwano import: profil \"{wybranyProfil.NazwaProfilu}\" wymusza magazyn " +
                    $"\"{wybranyProfil.WybranyMag}\" (oddział \"{wybranyProfil.WybranyOddzial}\"), a taki nie istnieje " +
                    $"w tym podmiocie. Popraw profil albo przywróć magazyn w Subiekcie - import wstrzymano, aby dokumenty nie trafiły na niewłaściwy magazyn.");


            // Sprawdzanie kontrahenta tylko w trybie UI
            if (!_isBatchMode)
            {
                if (checkBoxKhUstawiaj.IsChecked == true && !string.IsNullOrWhiteSpace(textBoxKhSymbol.Text))
                {
                    // Runs the same validation as the check button, with null sender and
                    // arguments, whenever the profile sets a fixed contractor symbol.
                    buttonSprawdzPodmiot_Click(null, null);
                }
            }

            // Wczytywanie plików tylko w trybie UI
            if (!_isBatchMode && !string.IsNullOrWhiteSpace(sciezkaTextBox.Text))
            {
                // Reads files only when the path exists as a folder or a file and no read is
                // already running. StanUI(false) is called first so the controls are locked while
                // the worker runs.
                if (Directory.Exists(sciezkaTextBox.Text) || File.Exists(sciezkaTextBox.Text))
                {
                    if (!wczytywanieWorker.IsBusy)
                    {
                        StanUI(false);
                        wczytywanieWorker.RunWorkerAsync();
                    }
                }
            }
        }

        /// <summary>
        /// Asks for confirmation, then removes the selected profile and saves the whole list to
        /// disk immediately. No selection only shows a warning.
        /// </summary>
        private void btnUsunProfil_Click(object sender, RoutedEventArgs e)
        {
            var wybranyProfil = listBoxProfile.SelectedItem as ProfilUstawien;
            if (wybranyProfil == null)
            {
                System.Windows.MessageBox.Show("Wybierz profil z listy, który chcesz usunąć.", "Brak zaznaczenia", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            if (System.Windows.MessageBox.Show($"Czy na pewno chcesz usunąć profil '{wybranyProfil.NazwaProfilu}'?", "Potwierdzenie", MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes)
            {
                ListaProfili.Remove(wybranyProfil);
                ZapiszProfileNaDysku();
            }
        }

        private void LoadProfileByName(string profileName)
        {
            // Matching ignores case, and when several profiles share a name the first one in the
            // list wins. A name that is not found is a hard error rather than a fallback to the
            // current settings.
            var target = ListaProfili.FirstOrDefault(p => p.NazwaProfilu.Equals(profileName, StringComparison.OrdinalIgnoreCase));
            if (target == null) throw new Exception($"Nie można odnaleźć profilu importu o nazwie: '{profileName}'.");
            // The profile is chosen through the list box selection because btnZaladujProfil_Click
            // reads SelectedItem, so this line must run before that call.
            listBoxProfile.SelectedItem = target;
            btnZaladujProfil_Click(null, null);
        }

        /// <summary>
        /// Returns true only when a license was returned with a non-null key, WaznaDo is on or
        /// after the DataDzis reported by the same object, and the license is not blocked. Every
        /// other result, including an exception, returns false, with a dialog only if
        /// pokazMessageBox is set.
        /// </summary>
        private bool SprawdzLicencjeAllIn(bool wymusPobranie = false, bool pokazMessageBox = true)
        {
            try
            {
                var licencja = UstawieniaGlobalne.ApiZenrilor.PobierzLicencjeAllInNexo(nip, wymusPobranie);
                if (licencja != null && licencja.Klucz != null && licencja.WaznaDo >= licencja.DataDzis && !licencja.Zablokowana)
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                if (pokazMessageBox)
                {
                    System.Windows.MessageBox.Show("Błąd podczas sprawdzania licencji 'All In': " + ex.Message, "Błąd licencji", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                return false;
            }

            if (pokazMessageBox)
            {
                System.Windows.MessageBox.Show("Ta funkcja jest dostępna tylko dla posiadaczy aktywnej licencji 'All Inclusive'.", "Brak licencji 'All Inclusive'", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            return false;
        }

        /// <summary>
        /// Runs once the window first renders, then clears LadowanieUI at the end. Demo mode shows
        /// the 5-document, 3-item limit and a buy link. Otherwise the NIP is checked and the link
        /// points to All Inclusive when that license is inactive.
        /// </summary>
        private void kreatorWindow_ContentRendered(object sender, EventArgs e)
        {
            if (demo)
            {
                if (!_isBatchMode)
                {
                    System.Windows.MessageBox.Show("Program działa w wersji testowej.\n\nTo znaczy, że można importować do 5 dokumentów i do 3 pozycji na dokument.\n\nJeśli chcesz skorzystać z pełnej funkcjonalności musisz zakupić licencję.", "Wersja demo", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
                else LogManager.Zaloguj("Program działa w wersji testowej (wersja demo).");
                kupLabel.Visibility = Visibility.Visible;
                // Errors while setting the link (for example a malformed URI) are ignored, so the
                // banner still appears.
                try { if (hyperlinkKup != null) hyperlinkKup.NavigateUri = new Uri(UstawieniaGlobalne.LinkKup); if (runKupText != null) runKupText.Text = "Kup pełną wersję"; } catch { }
            }
            else
            {
                if (!_isBatchMode && !czyNipPoprawny(nip))
                {
                    System.Windows.MessageBox.Show("Podany NIP nie odpowiada numerowi NIP wybranego podmiotu w Subiekcie nexo. Sprawdź poprawność numeru NIP. \n\nAby skorzystaj z wersji demonstracyjnej wpisz \"demo\" w pola NIP i Klucz.", StatusBlad, MessageBoxButton.OK, MessageBoxImage.Error);
                    // In UI mode a NIP mismatch ends the whole process with exit code 0 right
                    // after the dialog. Batch mode checked the NIP earlier, in the constructor.
                    Environment.Exit(0);
                }

                if (!SprawdzLicencjeAllIn(wymusPobranie: false, pokazMessageBox: false))
                {
                    kupLabel.Visibility = Visibility.Visible;
                    try { if (hyperlinkKup != null) hyperlinkKup.NavigateUri = new Uri(UstawieniaGlobalne.LinkAllInclusive); if (runKupText != null) runKupText.Text = "Sprawdź All Inclusive"; } catch { }
                }
                else kupLabel.Visibility = Visibility.Collapsed;
            }
            LadowanieUI = false;
        }

        /// <summary>
        /// Starts the requested batch action and attaches a handler that ends the batch when the
        /// import worker completes. The handler is added before the import starts so that it cannot
        /// miss the completion event.
        /// </summary>
        private void TriggerBatchAction(string action)
        {
            if (string.IsNullOrEmpty(action)) return;
            if (importWorker.IsBusy)
            {
                throw new Exception("Nie można uruchomić akcji wsadowej, ponieważ inny proces jest już uruchomiony.");
            }

            RunWorkerCompletedEventHandler batchHandler = null;
            batchHandler = (s, e) =>
            {
                // Exit codes are checked in order. A worker exception, a cancellation or a
                // non-empty bladWorkera gives 2; some failed documents gives 1; otherwise 0. For
                // example, a clean run with _batchLiczbaBledow = 3 logs "3 of N" and exits with 1.
                int exitCode;
                string profil = App.ProfilWsadu;
                if (e.Error != null)
                {
                    exitCode = 2;
                    Wsad.ZglosBladKrytyczny(profil, "Błąd krytyczny podczas wykonywania akcji '" + action + "': " + e.Error.Message, e.Error);
                }
                else if (e.Cancelled)
                {
                    exitCode = 2;
                    LogManager.ZalogujTeraz("Operacja wsadowa została anulowana - nie zaimportowano wszystkiego.");
                }
                else if (!string.IsNullOrEmpty(bladWorkera))
                {
                    exitCode = 2;
                    Wsad.ZglosBladKrytyczny(profil, "Operacja wsadowa zakończyła się błędem krytycznym: " + bladWorkera);
                }
                else if (_batchLiczbaBledow > 0)
                {
                    exitCode = 1;
                    LogManager.ZalogujTeraz($"Operacja wsadowa zakończona, ale {_batchLiczbaBledow} z {plikiWczytane?.Count ?? 0} dokumentów nie zostało zaimportowanych - szczegóły powyżej.");
                }
                else
                {
                    exitCode = 0;
                    LogManager.ZalogujTeraz("Operacja wsadowa zakończyła się pomyślnie.", ERodzajInfo.ok);
                }

                App.ZakonczWsad(exitCode);
            };

            // The action name ignores case, so "Import" and "IMPORT" are accepted. Any other value
            // throws, which the constructor reports as a critical batch error.
            if (action.ToLower() == "import")
            {
                importWorker.RunWorkerCompleted += batchHandler;
                importButton_Click(null, null);
            }
            else
            {
                throw new Exception($"Nierozpoznana akcja wsadowa: '{action}'. Dozwolona wartość: import.");
            }
        }

        /// <summary>
        /// Sends a usage record with the add-on symbol, NIP, version, IP, host name and database
        /// name. Every failure is swallowed, so startup never depends on it.
        /// </summary>
        private void WyslijLog()
        {
            string ipZewnetrzne = "nie pobrano";
            try
            {
                // Prefers the public IP from the service. If that call fails, it falls back to the
                // first local IPv4 address of this host, and leaves "nie pobrano" if that fails
                // too.
                ipZewnetrzne = UstawieniaGlobalne.ApiZenrilor.GetPublicIP();
            }
            catch
            {
                try
                {
                    var fallbackIp = System.Net.Dns.GetHostEntry(System.Net.Dns.GetHostName()).AddressList.Where(a => a.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork).FirstOrDefault();
                    if (fallbackIp != null) ipZewnetrzne = fallbackIp.ToString();
                }
                catch { }
            }

            try
            {
                var hostEntry = System.Net.Dns.GetHostEntry(System.Net.Dns.GetHostName());
                string dataBaseName = NexoHelperCore.sfera.PodajPolaczenie().Database;
                try
                {
                    string nipZSfery = ((InsERT.Mox.ObiektyBiznesowe.IObiektBiznesowy<InsERT.Moria.ModelDanych.Podmiot>)NexoHelperCore.sfera.PodajObiektTypu<InsERT.Moria.Klienci.IPodmioty>().ZnajdzMojaFirme()).Dane.NIPSformatowany;
                    // When the company NIP read from nexo differs from the licence NIP (always the
                    // case for "demo"), it is appended in parentheses to the database name.
                    if (nipZSfery != nip)
                    {
                        dataBaseName += $"({nipZSfery})";
                    }
                }
                catch { }

                UstawieniaGlobalne.ApiZenrilor.WyslijLog(UstawieniaGlobalne.Pobierz_DaneDodatku().Symbol, nip, UstawieniaGlobalne.Wersja, ipZewnetrzne, hostEntry.HostName, dataBaseName);
            }
            catch { }
        }

        /// <summary>
        /// On closing, window settings are saved first, then the Sfera session is ended and the
        /// whole application shuts down, not only this window.
        /// </summary>
        private void kreatorWindow_Closing(object sender, CancelEventArgs e)
        {
            UI_Zapisz();
            NexoHelperCore.ZakonczSfere();
            System.Windows.Application.Current.Shutdown();
        }

        /// <summary>
        /// Fills comboBoxOddzial with the symbols of all head offices first, then all branches, and
        /// selects the first entry. Errors are logged in batch mode or shown in UI mode but not
        /// rethrown, so the combo can end up empty.
        /// </summary>
        private void wczytajOddzialyDoCombo()
        {
            try
            {
                var oddzialy = NexoHelperCore.sfera.PodajObiektTypu<IOddzialy>();
                foreach (var centrala in NexoHelperCore.sfera.PodajObiektTypu<ICentrale>().Dane.Wszystkie())
                {
                    comboBoxOddzial.Items.Add(centrala.Symbol);
                }
                foreach (var oddzial in oddzialy.Dane.Wszystkie())
                {
                    comboBoxOddzial.Items.Add(oddzial.Symbol);
                }
                if (comboBoxOddzial.Items.Count > 0)
                {
                    comboBoxOddzial.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                if (_isBatchMode) LogManager.Zaloguj("Błąd podczas ładowania Oddziałów: " + ex.Message);
                else System.Windows.MessageBox.Show("Błąd podczas ładowania Oddziałów:\n\n" + ex.Message);
            }
        }
    }
}
