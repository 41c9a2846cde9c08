/*
 * Runs the import of loaded files into the ERP on a BackgroundWorker and reports the outcome. The
 * import button handler reads settings from the controls, checks the licence to set demo mode,
 * locks the UI and starts importWorker. On the worker thread, importujWorker loads the files and
 * sends each PreDokument or EDocument to NexoHelperCore, setting each file's Status.
 * importWorker_ProgressChanged updates bars, labels and the log on the UI thread. importCompleted
 * counts statuses, handles the source files unless the run was in demo mode, emails a summary and
 * rearms the timer. These methods share plikiWczytane, PlikiDoUsuniecia, demo, bladWorkera and
 * wczytywanyDokumentIdx.
 */
using zenrilor.PreEncjeERP;
using Microsoft.Win32;
using NexoHelper;
using NexoImporterFakturXML.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.IO;

namespace NexoImporterFakturXML
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Counts the files the worker loop has reached. It is reset to 0 once loading ends, and
        /// ProgressChanged and importCompleted read it for their "X z Y" labels.
        /// </summary>
        int wczytywanyDokumentIdx = 0;
        private const char SzablonCsvSeparator = ';';
        private const char SzablonCsvOgranicznikTekstu = '"';
        private const int SzablonCsvStronaKodowaAwaryjna = 1250;
        private bool isProgrammaticChange = false;
        private string sciezkaDoProfili;

        /// <summary>
        /// Reset to false at the start of each loading run in WczytywanieWorker_DoWork.
        /// </summary>
        bool zatrzymano = false;
        /// <summary>
        /// Set in importButton_Click from the licence check. The worker reads it to cap the number
        /// of imported files, and importCompleted reads it and then resets it.
        /// </summary>
        bool demo = false;
        public bool bladSubiekta = false;
        /// <summary>
        /// True only when the import handler is called with a null sender outside batch mode, which
        /// marks a timer-driven run.
        /// </summary>
        bool isCurrentImportZTimera;
        private readonly string _batchProfileName;
        private readonly string _batchAction;
        private readonly bool _isBatchMode;
        /// <summary>
        /// Set in importCompleted to the number of files whose status is error, Demo or
        /// unsupported.
        /// </summary>
        private int _batchLiczbaBledow = 0;

        private EAkcjaPoImporcie akcjaPoImporcie = EAkcjaPoImporcie.Nic;
        private bool bledyPrzenies = false;

        private const string StatusBlad = "Błąd";
        private const string StatusNieobslugiwany = "Nieobsługiwany";
        private const int LiczbaProbNazwyPliku = 5;
        /// <summary>
        /// Win32 error codes for a sharing violation (32) and a lock violation (33).
        /// </summary>
        private const int BladWin32PlikZajety = 32;
        private const int BladWin32PlikZablokowany = 33;
        private OpenFileDialog openFiles = null;
        private bool czyJestNowszaWersja = false;

        /// <summary>
        /// Also called with a null sender by the timer. It does nothing while importWorker is still
        /// busy, so a click or timer tick during an import is ignored.
        /// </summary>
        private void importButton_Click(object sender, RoutedEventArgs e)
        {
            if (!importWorker.IsBusy)
            {
                try
                {
                    // Clears the session log so that the summary email built in importCompleted
                    // contains only this run's entries.
                    LogManager.WyczyscSesje();
                    PlikiDoUsuniecia?.Clear();
                    // Holds the paths of files that imported successfully. A new list is created
                    // for each run.
                    PlikiDoUsuniecia = new List<string>();

                    // A null sender means the timer called this method. A batch run counts as
                    // manual even though it also has no real sender.
                    if (sender == null && !_isBatchMode)
                    {
                        TrybImport = ETrybImportu.Timer;
                        isCurrentImportZTimera = true;
                    }
                    else
                    {
                        TrybImport = ETrybImportu.Reczny;
                        isCurrentImportZTimera = false;
                    }
                    if (isCurrentImportZTimera)
                    {
                        // Stops the timer during the import so it cannot fire again.
                        // importCompleted rearms it through checkBoxAutoOperacje_Checked.
                        timerAutoOperacji.Enabled = false;
                    }
                    // Starts only when there is something to import: files already loaded, a timer
                    // or batch run, or an existing source folder. Otherwise the method returns
                    // without any message.
                    if ((plikiWczytane != null && plikiWczytane.Count > 0) || isCurrentImportZTimera || _isBatchMode || Directory.Exists(sciezkaTextBox.Text))
                    {
                        opisPracLabel1.Text = "Rozpoczęto wczytywanie...";
                        // All settings are read here on the UI thread, because the worker thread
                        // cannot touch the controls.
                        PobierzUstawieniaImportu();
                        akcjaPoImporcie = PobierzAkcjeZCombo();
                        folderPoImporcie = textBoxPoImporcieFolder.Text;
                        bledyPrzenies = checkBoxBledyPrzenies.IsChecked.GetValueOrDefault();
                        folderBledow = textBoxBledyFolder.Text;
                        UI_Zapisz();
                        if (UstawieniaGlobalne.CzyWaznaLicencja(nip))
                        {
                            demo = false;
                            kupLabel.Visibility = Visibility.Collapsed;
                        }
                        else
                        {
                            demo = true;
                            kupLabel.Visibility = Visibility.Visible;
                            // The demo warning appears only for real clicks outside batch mode.
                            // Timer and batch runs stay silent.
                            if (sender != null && !_isBatchMode)
                                MessageBox.Show("Nie ma poprawnego klucza licencji lub licencja wygasła.\n\nTo znaczy, że można importować do 3 plików i do 3 pozycji towarowych z każego. \nJeśli chcesz skorzystać z pełnej funkcjonalności musisz zakupić licencję.", "Wersja demo", MessageBoxButton.OK, MessageBoxImage.Warning);
                        }
                        // Locks the UI. It is unlocked either in importCompleted or in the catch
                        // block below.
                        StanUI(false);
                        // Cleared so importCompleted can tell whether this run hit a critical
                        // error, since it compares the value to "".
                        bladWorkera = "";
                        // Gives NexoHelperCore the worker so it can post its own progress reports.
                        NexoHelper.NexoHelperCore.Worker = importWorker;
                        importWorker.RunWorkerAsync();
                    }
                }
                catch (Exception ex)
                {
                    StanUI(true);
                    LogManager.Zaloguj("Błąd podczas uruchamiania importu: " + ex.Message, false, ex);
                    // In batch mode a start failure is rethrown to the caller instead of being
                    // shown in a dialog.
                    if (_isBatchMode) throw;
                    if (sender != null) MessageBox.Show(ex.Message, StatusBlad, MessageBoxButton.OK, MessageBoxImage.Error);
                }
                // Saves the selected document type even when starting the import failed. Errors
                // during the save are ignored.
                try
                {
                    //zapisywanie ostatnich zmian ustawien z ktorych nie robi sie profili
                    Settings.Default.wybranyIndexTypDok = typDokCombo.SelectedIndex;
                    Properties.Settings.Default.Save();
                    Properties.Settings.Default.Upgrade();
                }
                catch { }
            }
        }

        /// <summary>
        /// DoWork handler that runs on a background thread. It touches no controls and passes
        /// everything through ReportProgress. Any exception that escapes the per-file handling ends
        /// the whole run.
        /// </summary>
        private void importujWorker(object sender, DoWorkEventArgs e)
        {
            try
            {
                // The loop below works on plikiWczytane as it stands after this load.
                WczytajPliki();
                importWorker.ReportProgress(100, new ReportProgresDoubleInfo("Wczytano pliki", "", 100, 100));
                // Reset after loading, so the overall counter shows import progress rather than
                // load progress.
                wczytywanyDokumentIdx = 0;
                if (plikiWczytane == null || plikiWczytane.Count == 0)
                {
                    importWorker.ReportProgress(100, new zenrilor.PreEncjeERP.WiadomoscLoga("Katalog nie zawiera żadnych plików.", zenrilor.PreEncjeERP.ERodzajInfo.Ostrzezenie));
                    return;
                }
                // Cancellation is checked only between files, so the file currently being imported
                // always finishes first.
                for (int i = 0; i < plikiWczytane.Count && !importWorker.CancellationPending; i++)
                {
                    wczytywanyDokumentIdx++;
                    // In demo mode only indexes 0 to 4 are imported. For example, with 8 files the
                    // first five are imported and files 6 to 8 get the status "Demo" without any
                    // import.
                    if (demo && i > 4)
                    {
                        plikiWczytane[i].Status = "Demo";
                    }
                    else
                    {
                        importWorker.ReportProgress(Funkcje.LiczProcent(i, plikiWczytane.Count), new zenrilor.PreEncjeERP.WiadomoscLoga("Rozpoczęto import z pliku: " + plikiWczytane[i].NazwaPliku, zenrilor.PreEncjeERP.ERodzajInfo.Optymalizacja));
                        // Files already marked as unsupported are not imported. They only get an
                        // error entry in the log.
                        if (plikiWczytane[i].Status != StatusNieobslugiwany)
                        {
                            // ProgressChanged reads this for the first label of plain progress
                            // reports.
                            WczytywanyPlik = "Import " + plikiWczytane[i].NumerDokumentu + " z pliku: " + plikiWczytane[i].NazwaPliku;
                            importWorker.ReportProgress(Funkcje.LiczProcent(i, plikiWczytane.Count), new zenrilor.PreEncjeERP.WiadomoscLoga(i + 1, plikiWczytane.Count, "Import " + plikiWczytane[i].NumerDokumentu + " z pliku: " + plikiWczytane[i].NazwaPliku));
                            try
                            {
                                // A file carries either a PreDokument or an EDocument, and
                                // PreDokument is checked first. If both are null, nothing is
                                // imported and the status stays as it was.
                                if (plikiWczytane[i].PreDokument != null)
                                {
                                    // The default type is used when the file has none or when the
                                    // settings force an override.
                                    if (plikiWczytane[i].PreDokument.TypDokumentu == null || NexoHelper.Ustawienia.NadpisujTypDokumentu)
                                        plikiWczytane[i].PreDokument.TypDokumentu = NexoHelper.Ustawienia.DomyslnyTypDokumentu;

                                    if (!NexoHelper.Ustawienia.IgnorujJm)
                                        ZmapujJednostkiMiary(plikiWczytane[i].PreDokument);

                                    string idDokumentu = NexoHelper.NexoHelperCore.ImportujFakture(plikiWczytane[i].PreDokument, demo);
                                    // The path is added only after ImportujFakture returns without
                                    // an exception, so PlikiDoUsuniecia lists only imported files.
                                    PlikiDoUsuniecia.Add(plikiWczytane[i].FullSciezka);
                                    importWorker.ReportProgress(Funkcje.LiczProcent(i, plikiWczytane.Count), new zenrilor.PreEncjeERP.WiadomoscLoga("Dodano dokument " + idDokumentu + " (" + plikiWczytane[i].PreDokument.PodajNumer + ")", zenrilor.PreEncjeERP.ERodzajInfo.Informacja));
                                    plikiWczytane[i].Status = "Zapisano";
                                }
                                else if (plikiWczytane[i].EDocument != null)
                                {
                                    // The default type is kept in the PreDokument form, so it is
                                    // converted here for the EDocument model.
                                    if (plikiWczytane[i].EDocument.Type == null || NexoHelper.Ustawienia.NadpisujTypDokumentu)
                                        plikiWczytane[i].EDocument.Type = KonwertujTypPreDokumentNaEDocument(NexoHelper.Ustawienia.DomyslnyTypDokumentu);

                                    if (!NexoHelper.Ustawienia.IgnorujJm)
                                        ZmapujJednostkiMiary(plikiWczytane[i].EDocument);

                                    string idDokumentu = NexoHelper.NexoHelperCore.ImportujDokument(plikiWczytane[i].EDocument, demo);
                                    PlikiDoUsuniecia.Add(plikiWczytane[i].FullSciezka);
                                    importWorker.ReportProgress(Funkcje.LiczProcent(i, plikiWczytane.Count), new zenrilor.PreEncjeERP.WiadomoscLoga("Dodano dokument " + idDokumentu + " (" + NexoHelper.NexoHelperCore.PodajNumerEDocument(plikiWczytane[i].EDocument) + ")", zenrilor.PreEncjeERP.ERodzajInfo.Informacja));
                                    plikiWczytane[i].Status = "Zapisano";
                                }
                            }
                            catch (Exception exe)
                            {
                                importWorker.ReportProgress(Funkcje.LiczProcent(i, plikiWczytane.Count), new zenrilor.PreEncjeERP.WiadomoscLoga("Błąd podczas dodawania dokumentu (" + plikiWczytane[i].NumerDokumentu + ") do Subiekta: " + exe.Message, zenrilor.PreEncjeERP.ERodzajInfo.Blad));
                                plikiWczytane[i].Status = StatusBlad;
                            }
                        }
                        else
                        {
                            importWorker.ReportProgress(Funkcje.LiczProcent(i, plikiWczytane.Count), new zenrilor.PreEncjeERP.WiadomoscLoga("Plik: " + plikiWczytane[i].NazwaPliku + " nie jest obsługiwany", zenrilor.PreEncjeERP.ERodzajInfo.Blad));
                        }
                    }
                    // Logs the stop once and leaves the loop right after the current file.
                    if (importWorker.CancellationPending)
                    {
                        importWorker.ReportProgress(Funkcje.LiczProcent(i, plikiWczytane.Count), new zenrilor.PreEncjeERP.WiadomoscLoga("Zatrzymano przez użytkownika", zenrilor.PreEncjeERP.ERodzajInfo.Ostrzezenie));
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Stored for importCompleted, which shows it in a dialog or adds it to the email
                // and raises the email status to critical.
                bladWorkera = ex.Message;
                LogManager.Zaloguj("Błąd krytyczny w importujWorker: " + ex.Message, !_isBatchMode, ex);
            }
        }

        /// <summary>
        /// Runs on the UI thread for every ReportProgress call. A ReportProgresDoubleInfo payload
        /// sets both bars and labels, with each value applied only if it is in range or not null.
        /// Any other report sets bar 1 from the percentage and label 1 from WczytywanyPlik. A
        /// WiadomoscLoga payload can also update label 2 and the log.
        /// </summary>
        private void importWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.UserState is ReportProgresDoubleInfo pi)
            {
                if (pi.Percentage1 >= 0 && pi.Percentage1 <= 100)
                    progressBar1.Value = pi.Percentage1;
                if (pi.Percentage2 >= 0 && pi.Percentage2 <= 100)
                    progressBar2.Value = pi.Percentage2;
                if (pi.Desc1 != null)
                    opisPracLabel1.Text = pi.Desc1;
                if (pi.Desc2 != null)
                    opisPracLabel2.Text = pi.Desc2;
            }
            else
            {
                if (e.ProgressPercentage >= 0 && e.ProgressPercentage <= 100)
                    progressBar1.Value = e.ProgressPercentage;
                opisPracLabel1.Text = WczytywanyPlik;
                if (e.UserState != null)
                {
                    if (e.UserState is zenrilor.PreEncjeERP.WiadomoscLoga l)
                    {
                        if (!string.IsNullOrEmpty(l.OpisPrac))
                        {
                            // Example: OpisPrac "Import", WykonanaOperacja 2 and SumaOperacji 5
                            // produce "Import (2/5)", and progressBarDwa is set to LiczProcent(2,
                            // 5).
                            opisPracLabel2.Text = l.OpisPrac + " (" + l.WykonanaOperacja.ToString() + "/" + l.SumaOperacji.ToString() + ")";
                            progressBarDwa.Value = Funkcje.LiczProcent(l.WykonanaOperacja, l.SumaOperacji);
                        }
                        if (!string.IsNullOrEmpty(l.Wiadomosc))
                        {
                            // Only messages with text reach the log. Progress-only messages just
                            // move the bars.
                            LogManager.DodajLog(l);
                        }
                    }
                }
            }
            // The overall counter is refreshed on every report, whatever its payload.
            labelTotal.Text = "Wczytywanie " + wczytywanyDokumentIdx.ToString() + " z " + plikiWczytane.Count.ToString();
            progressBarTotal.Value = Funkcje.LiczProcent(wczytywanyDokumentIdx, plikiWczytane.Count);
        }

        /// <summary>
        /// Runs on the UI thread after DoWork ends, whether it finished, was cancelled or failed.
        /// </summary>
        private void importCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // Demo and unsupported files count as failures for the batch caller, not only
                // files with an error.
                _batchLiczbaBledow = plikiWczytane?.Count(f => f.Status == StatusBlad || f.Status == "Demo" || f.Status == StatusNieobslugiwany) ?? 0;
                // Setting the source to null first makes the grid reload statuses that changed
                // inside the same list instance.
                dataGridView1.ItemsSource = null;
                dataGridView1.ItemsSource = plikiWczytane;
                StanUI(true);
                opisPracLabel1.Text = "Zakończono";
                opisPracLabel2.Text = "";
                int lpw = plikiWczytane != null ? plikiWczytane.Count : 0;
                labelTotal.Text = "Wczytano " + wczytywanyDokumentIdx.ToString() + " z " + lpw.ToString();
                progressBar1.Value = 100; // Wymuszenie pełnego odhaczenia paska

                // Akcja po imporcie tylko wtedy, gdy import nie działał w wersji demo
                bool zerwanoImportLicencyjnie = demo;
                // The flag is saved in zerwanoImportLicencyjnie before the reset, so this run is
                // still known to have been in demo mode while the next run starts clean.
                demo = false; // Reset flag for the next run

                if (zerwanoImportLicencyjnie)
                {
                    LogManager.DodajLog(new zenrilor.PreEncjeERP.WiadomoscLoga("Pominięto akcję po imporcie: import działał w wersji demo (bez ważnej licencji), więc pliki źródłowe zostają nietknięte.", zenrilor.PreEncjeERP.ERodzajInfo.Ostrzezenie));
                }
                else
                {
                    // File handling after the import runs only when the run was licensed.
                    // Successful files are handled first, then files with errors.
                    ObsluzPlikiPoImporcie();
                    ObsluzPlikiZBledem();
                }

                // Wysyłka e-maila z podsumowaniem w tle
                try
                {
                    int totalFiles = plikiWczytane != null ? plikiWczytane.Count : 0;
                    // Each count matches an exact status string set by the worker, so a file whose
                    // status was never set is counted only in the total.
                    int successCount = plikiWczytane != null ? plikiWczytane.Count(f => f.Status == "Zapisano") : 0;
                    int errorCount = plikiWczytane != null ? plikiWczytane.Count(f => f.Status == StatusBlad) : 0;
                    int demoCount = plikiWczytane != null ? plikiWczytane.Count(f => f.Status == "Demo") : 0;
                    int unsupportCount = plikiWczytane != null ? plikiWczytane.Count(f => f.Status == StatusNieobslugiwany) : 0;

                    string trybUruchomienia = "Ręczny";
                    if (_isBatchMode)
                        trybUruchomienia = "Wsadowy (Batch)";
                    else if (isCurrentImportZTimera)
                        trybUruchomienia = "Timer";

                    // A batch run reports the profile name it was given. An interactive run uses
                    // the selected profile, or "(brak profilu)" if none is selected.
                    string profilName = _isBatchMode ? _batchProfileName : (listBoxProfile.SelectedItem as ProfilUstawien)?.NazwaProfilu ?? "(brak profilu)";

                    // Zbierz informacje o wczytanych plikach
                    System.Text.StringBuilder filesSb = new System.Text.StringBuilder();
                    if (plikiWczytane != null)
                    {
                        foreach (var f in plikiWczytane)
                        {
                            filesSb.AppendLine($"{f.NazwaPliku} | {f.NumerDokumentu} | Status: {f.Status}");
                        }
                    }
                    string listFilesInfo = filesSb.ToString();

                    // Zbierz logi z bieżącej sesji
                    System.Text.StringBuilder logSb = new System.Text.StringBuilder();
                    var logi = LogManager.GetSesyjneLogi();
                    foreach (var l in logi)
                    {
                        if (l != null && !string.IsNullOrEmpty(l.Wiadomosc))
                        {
                            string rodzaj = l.RodzajInfo.ToString().ToUpper();
                            logSb.AppendLine($"[{l.Czas:yyyy-MM-dd HH:mm:ss.fff}] [{rodzaj}] {l.Wiadomosc}");
                        }
                    }
                    string logiSesyjne = logSb.ToString();

                    // True if there was a critical error, any file ended as error, Demo or
                    // unsupported, or any session log entry is an error. The email method uses it
                    // for the errors-only setting.
                    bool czyWystapilBlad = !string.IsNullOrEmpty(bladWorkera) || errorCount > 0 || demoCount > 0 || unsupportCount > 0 || logi.Any(l => l != null && l.RodzajInfo == zenrilor.PreEncjeERP.ERodzajInfo.Blad);

                    // A batch run waits for the email to finish before the handler returns.
                    // Interactive runs send it in the background without waiting, and the email
                    // method logs its own failures.
                    if (_isBatchMode)
                    {
                        Task.Run(() => WyslijEmailPodsumowanieAsync(totalFiles, successCount, errorCount, demoCount, unsupportCount, trybUruchomienia, profilName, listFilesInfo, logiSesyjne, czyWystapilBlad)).GetAwaiter().GetResult();
                    }
                    else
                    {
                        Task.Run(async () =>
                        {
                            await WyslijEmailPodsumowanieAsync(totalFiles, successCount, errorCount, demoCount, unsupportCount, trybUruchomienia, profilName, listFilesInfo, logiSesyjne, czyWystapilBlad);
                        });
                    }
                }
                catch (Exception exMail)
                {
                    LogManager.Zaloguj("BŁĄD: Wystąpił wyjątek podczas inicjowania wysyłki e-mail podsumowania: " + exMail.Message, false, exMail);
                }

                // A timer run saves its logs and re-enables the timer if auto operations are still
                // checked. A manual run outside batch mode shows any critical error in a dialog.
                if (isCurrentImportZTimera)
                {
                    ZapiszLogi();
                    if (checkBoxAutoOperacje.IsChecked.GetValueOrDefault())
                        checkBoxAutoOperacje_Checked(null, null);
                }
                else if (!_isBatchMode && bladWorkera != "")
                    MessageBox.Show(bladWorkera, "Błąd podczas importu", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Loads the SMTP settings on every call and sends nothing when they are missing or
        /// disabled. With the errors-only setting, a run without problems is only noted in the
        /// debug log.
        /// </summary>
        private async Task WyslijEmailPodsumowanieAsync(int totalFiles, int successCount, int errorCount, int demoCount, int unsupportCount, string trybUruchomienia, string profilName, string listFilesInfo, string logiSesyjne, bool czyWystapilBlad)
        {
            try
            {
                var settings = smtpSettingsManager.Load();
                if (settings == null || !settings.IsEnabled)
                    return;

                if (settings.TylkoBledy && !czyWystapilBlad)
                {
                    LogManager.ZalogujTeraz("Nie wysłano e-maila z podsumowaniem: import bez błędów, a wysyłka ustawiona jest tylko na błędy.", zenrilor.PreEncjeERP.ERodzajInfo.Debug);
                    return;
                }

                // Status priority is critical error, then errors or unsupported files, then demo,
                // then an empty folder. For example, 1 error and 2 demo files give "BŁĘDY", and 0
                // files with no error give "PUSTY KATALOG".
                string statusTematu = "SUKCES";
                if (!string.IsNullOrEmpty(bladWorkera))
                    statusTematu = "BŁĄD KRYTYCZNY";
                else if (errorCount > 0 || unsupportCount > 0)
                    statusTematu = "BŁĘDY";
                else if (demoCount > 0)
                    statusTematu = "OSTRZEŻENIA";
                else if (totalFiles == 0)
                    statusTematu = "PUSTY KATALOG";

                string subject = $"Importer dokumentów XML - Podsumowanie importu: {statusTematu}";

                System.Text.StringBuilder bodySb = new System.Text.StringBuilder();
                bodySb.AppendLine("PODSUMOWANIE IMPORTU DOKUMENTÓW XML");
                bodySb.AppendLine("===================================");

                if (!string.IsNullOrEmpty(bladWorkera))
                {
                    bodySb.AppendLine($"!!! BŁĄD KRYTYCZNY IMPORTU: {bladWorkera} !!!");
                    bodySb.AppendLine("===================================");
                }

                bodySb.AppendLine($"Data uruchomienia:  {DateTime.Now:yyyy-MM-dd HH:mm:ss}");
                bodySb.AppendLine($"Tryb uruchomienia: {trybUruchomienia}");
                bodySb.AppendLine($"Profil:            {profilName}");
                bodySb.AppendLine();
                bodySb.AppendLine("STATYSTYKI:");
                bodySb.AppendLine($"- Wszystkich plików:          {totalFiles}");
                bodySb.AppendLine($"- Zaimportowano pomyślnie:    {successCount}");
                bodySb.AppendLine($"- Plików z błędami:           {errorCount}");
                bodySb.AppendLine($"- Ograniczenie demo:          {demoCount}");
                bodySb.AppendLine($"- Nieobsługiwane pliki:       {unsupportCount}");
                bodySb.AppendLine();
                bodySb.AppendLine("SZCZEGÓŁY PLIKÓW:");
                bodySb.AppendLine("--------------------------------------------------");
                // Empty sections get a placeholder line, so the email always keeps the same
                // structure.
                if (string.IsNullOrEmpty(listFilesInfo))
                    bodySb.AppendLine("(brak wczytanych plików)");
                else
                    bodySb.AppendLine(listFilesInfo);
                bodySb.AppendLine();
                bodySb.AppendLine("LOGI SESJI:");
                bodySb.AppendLine("===================================");
                if (string.IsNullOrEmpty(logiSesyjne))
                    bodySb.AppendLine("(brak logów dla tej sesji)");
                else
                    bodySb.AppendLine(logiSesyjne);

                var emailSender = new EmailSender();
                await emailSender.SendEmailAsync(settings, subject, bodySb.ToString(), false, null);
            }
            catch (Exception ex)
            {
                LogManager.Zaloguj("BŁĄD: Nie można wysłać podsumowania e-mail: " + ex.Message, false, ex);
            }
        }

        /// <summary>
        /// Reloads the conversion dictionary on each call and changes nothing when it is empty. It
        /// maps the line unit and the product unit separately. Any exception stops the mapping and
        /// is ignored, so lines already mapped keep their new units.
        /// </summary>
        private void ZmapujJednostkiMiary(zenrilor.PreEncjeERP.PreDokument preDok)
        {
            try
            {
                SlownikKonwersjiJednostekMiar.Wczytaj();
                if (SlownikKonwersjiJednostekMiar.Pozycje.Count > 0)
                {
                    for (int idx = 0; idx < preDok.Produkty.Count; idx++)
                    {
                        if (zenrilor.PreEncjeERP.Funkcje.IsNotEmpty(preDok.Produkty[idx].JM))
                            preDok.Produkty[idx].JM = ZaktualizujJm(preDok.Produkty[idx].JM);
                        if (zenrilor.PreEncjeERP.Funkcje.IsNotEmpty(preDok.Produkty[idx].Towar.JM))
                            preDok.Produkty[idx].Towar.JM = ZaktualizujJm(preDok.Produkty[idx].Towar.JM);
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Same mapping for the EDocument model, applied to each item's UnitOfMeasure, with the
        /// dictionary reloaded on each call.
        /// </summary>
        private void ZmapujJednostkiMiary(erpLinker_EDI_XML.EDocument preDok)
        {
            try
            {
                SlownikKonwersjiJednostekMiar.Wczytaj();
                if (SlownikKonwersjiJednostekMiar.Pozycje.Count > 0)
                {
                    for (int idx = 0; idx < preDok.Items.Count; idx++)
                    {
                        if (zenrilor.PreEncjeERP.Funkcje.IsNotEmpty(preDok.Items[idx].UnitOfMeasure))
                            preDok.Items[idx].UnitOfMeasure = ZaktualizujJm(preDok.Items[idx].UnitOfMeasure);
                        if (zenrilor.PreEncjeERP.Funkcje.IsNotEmpty(preDok.Items[idx].UnitOfMeasure))
                            preDok.Items[idx].UnitOfMeasure = ZaktualizujJm(preDok.Items[idx].UnitOfMeasure);
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// The match ignores case and trims the input, and the first matching entry wins. If
        /// nothing matches, the original unit is returned unchanged. For example, " SZT " matches
        /// the entry "szt" and gets its JmNexo, while "kg" with no entry stays "kg".
        /// </summary>
        private string ZaktualizujJm(string jmPlik)
        {
            var pozycja = SlownikKonwersjiJednostekMiar.Pozycje.FirstOrDefault(x => x.JmPlik.ToLower() == jmPlik.ToLower().Trim());
            if (pozycja != null)
            {
                return pozycja.JmNexo;
            }
            return jmPlik;
        }

        /// <summary>
        /// DoWork handler for load-only runs. It resets zatrzymano and wraps WczytajPliki with
        /// start and end log entries.
        /// </summary>
        private void WczytywanieWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            zatrzymano = false;
            LogManager.DodajLog(new WiadomoscLoga("Rozpoczęto wczytywanie plików...", ERodzajInfo.Informacja));
            WczytajPliki();
            LogManager.DodajLog(new WiadomoscLoga("Zakończono proces wczytywania plików.", ERodzajInfo.Informacja));
        }
    }
}
