/*
 * Loads the input files into a list of grid rows, one row per document found, using a WPF window
 * with BackgroundWorker progress reporting. The file list comes from a timer-driven folder, from
 * the path typed in a text box, or from a file dialog selection. Each file goes to a first parser,
 * then to a second parser if the first fails. A file that neither parser reads still gets a row
 * marked unsupported. While WczytajPliki runs, progress flows through ReportProgres and
 * ReportProgresChecking to the ProgressChanged handler, and RunWorkerCompleted binds the finished
 * plikiWczytane list to the grid.
 */
using System.Windows;
using Forms = System.Windows.Forms;
using Microsoft.Win32;
using Path = System.IO.Path;
using WF = System.Windows.Forms;
using System.Windows.Controls;
using System.IO;
using System.ComponentModel;
using MessageBox = System.Windows.MessageBox;
using System.Security.Cryptography;
using NexoImporterFakturXML.XMLs;
using System.IO.Packaging;
using zenrilor.PreEncjeERP;
using Application = System.Windows.Application;
using Microsoft.Web.WebView2.Wpf;
using System.Windows.Threading;

namespace NexoImporterFakturXML
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        #region Plik JPK
        /// <summary>
        /// Rebuilds plikiWczytane from scratch on every call, so rows from an earlier load are
        /// dropped. One file can add several rows, one for each document it contains.
        /// </summary>
        void WczytajPliki()
        {
            plikiWczytane = new List<DgvRow>();
            List<string> s = new List<string>();

            if (!isCurrentImportZTimera)
            {
                if (_isBatchMode || openFiles is null)
                {
                    string path = "";
                    // The text box is read through the Dispatcher because WPF controls may only be
                    // touched on their own thread, and this method may be running off it.
                    Dispatcher.Invoke(() => path = sciezkaTextBox.Text);
                    // A single file path is taken whatever its extension. A folder gives only its
                    // top-level files ending in .xml, .xls, .xlsx, .txt or .csv, matched
                    // case-insensitively. If the path is neither a file nor a folder, the list
                    // stays empty and nothing is loaded.
                    if (File.Exists(path))
                        s = new List<string> { path };
                    else if (Directory.Exists(path))
                        s = Directory.GetFiles(path, "*.*").Where(s => s.EndsWith(".xml", StringComparison.OrdinalIgnoreCase) || s.EndsWith(".xls", StringComparison.OrdinalIgnoreCase) || s.EndsWith(".xlsx", StringComparison.OrdinalIgnoreCase) || s.EndsWith(".txt", StringComparison.OrdinalIgnoreCase) || s.EndsWith(".csv", StringComparison.OrdinalIgnoreCase)).ToList();
                }
                else
                {
                    // If the dialog or its FileNames is null, the result is an empty list rather
                    // than an exception.
                    s = openFiles?.FileNames?.ToList() ?? new List<string>();
                }
            }
            else
            {
                // A timer-triggered import takes every file in autoOperFolder, with no extension
                // filter.
                s = Directory.GetFiles(autoOperFolder).ToList();
            }


            for (int i = 0; i < s.Count; i++)
            {
                // Cancellation is checked before each file. Returning here keeps the rows already
                // added, and RunWorkerCompleted still shows them.
                if (wczytywanieWorker.CancellationPending || zatrzymano)
                {
                    LogManager.DodajLog(new WiadomoscLoga("Zatrzymano wczytywanie plików przez użytkownika.", ERodzajInfo.Albo_Jedno_Albo_Drugie));
                    return;
                }
                else
                {
                    // WczytywanyPlik must be set before ReportProgres, because its description
                    // text reads this field rather than its plik argument.
                    WczytywanyPlik = Path.GetFileName(s[i]);
                    ReportProgres(WczytywanyPlik, i + 1, s.Count);
                }
                try
                {
                    // The first parser's rows carry a PreDokument and leave EDocument null.
                    List<PreDokument> docs = PobierzXML(s[i]);
                    for (int j = 0; j < docs.Count; j++)
                    {
                        plikiWczytane.Add(new DgvRow()
                        {
                            NazwaPliku = Path.GetFileName(s[i]),
                            PreDokument = docs[j],
                            EDocument = null,
                            NumerDokumentu = Funkcje.PobierzNumerDokumentu(docs[j].NumerPelny, docs[j].NumerZewnetrzny),
                            Status = "Wczytano",
                            FullSciezka = s[i],
                        });
                    }

                    LogManager.DodajLog(new WiadomoscLoga($"Poprawnie wczytano plik: {WczytywanyPlik}", ERodzajInfo.Albo_Jedno_Albo_Drugie));


                }
                catch (OperationCanceledException)
                {
                    LogManager.DodajLog(new WiadomoscLoga("Zatrzymano wczytywanie plików przez użytkownika.", ERodzajInfo.Albo_Jedno_Albo_Drugie));
                    break;
                }
                catch (Exception ex)
                {
                    // A cancellation can also arrive wrapped as the InnerException of another
                    // exception. That case must stop the whole loop, not fall through to the
                    // second parser.
                    if (ex is OperationCanceledException || ex.InnerException is OperationCanceledException)
                    {
                        LogManager.DodajLog(new WiadomoscLoga("Zatrzymano wczytywanie plików przez użytkownika.", ERodzajInfo.Albo_Jedno_Albo_Drugie));
                        break;
                    }
                    try
                    {
                        // A BladDanychPliku is rethrown so the second parser is skipped. The file
                        // then goes straight to an unsupported row carrying that exception's
                        // message.
                        if (ex is BladDanychPliku)
                            throw ex;

                        // The fallback parser's rows carry an EDocument and leave PreDokument
                        // null.
                        List<erpLinker_EDI_XML.EDocument> docs = PobierzXML2(s[i]);
                        for (int k = 0; k < docs.Count; k++)
                        {
                            plikiWczytane.Add(new DgvRow()
                            {
                                NazwaPliku = Path.GetFileName(s[i]),
                                EDocument = docs[k],
                                PreDokument = null,
                                NumerDokumentu = Funkcje.PobierzNumerDokumentu(docs[k].NumberFull, docs[k].NumberExternal),
                                Status = "Wczytano",
                                FullSciezka = s[i]
                            });
                        }



                        LogManager.DodajLog(new WiadomoscLoga($"Poprawnie wczytano plik: {WczytywanyPlik}", ERodzajInfo.Albo_Jedno_Albo_Drugie));
                    }
                    catch (OperationCanceledException)
                    {
                        LogManager.DodajLog(new WiadomoscLoga("Zatrzymano wczytywanie plików przez użytkownika.", ERodzajInfo.Albo_Jedno_Albo_Drugie));
                        break;
                    }
                    catch (Exception ex2)
                    {
                        if (ex2 is OperationCanceledException || ex2.InnerException is OperationCanceledException)
                        {
                            LogManager.DodajLog(new WiadomoscLoga("Zatrzymano wczytywanie plików przez użytkownika.", ERodzajInfo.Albo_Jedno_Albo_Drugie));
                            break;
                        }
                        // The row has no document and no document number. It records the file so
                        // the user can see it was not loaded.
                        plikiWczytane.Add(new DgvRow()
                        {
                            NazwaPliku = Path.GetFileName(s[i]),
                            Status = StatusNieobslugiwany,
                            FullSciezka = s[i]
                        });

                        LogManager.DodajLog(new WiadomoscLoga($"Plik nie jest obsługiwany: {WczytywanyPlik} (powód: {ex2.Message})", ERodzajInfo.Ostrzezenie));
                    }
                }
            }
        }

        void WczytajPlikiFolder(string folder)
        {
            plikiWczytane = new List<DgvRow>();
            var fileList = Directory.GetFiles(folder);
            for (int i = 0, maxv = fileList.Length; i < maxv; i++)
            {
                WczytywanyPlik = fileList[i];
            }
        }

        /// <summary>
        /// Only ReportProgresDoubleInfo states are handled. A percentage outside 0–100 leaves its
        /// bar unchanged, and a null description leaves its label unchanged, so one report can
        /// update just one bar or one label.
        /// </summary>
        private void WczytywanieWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.UserState is ReportProgresDoubleInfo progresInfo)
            {
                if (progresInfo.Percentage1 >= 0 && progresInfo.Percentage1 <= 100)
                    progressBar1.Value = progresInfo.Percentage1;

                if (progresInfo.Percentage2 >= 0 && progresInfo.Percentage2 <= 100)
                    progressBar2.Value = progresInfo.Percentage2;

                if (progresInfo.Desc1 != null)
                    opisPracLabel1.Text = progresInfo.Desc1;
                if (progresInfo.Desc2 != null)
                    opisPracLabel2.Text = progresInfo.Desc2;
            }
        }

        private void WczytywanieWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            StanUI(true);
            // The count is of rows, so a file with three documents adds 3, and an unsupported file
            // adds 1.
            labelTotal.Text = "Wczytano " + plikiWczytane.Count + " dokumentów";
            opisPracLabel1.Text = "";
            opisPracLabel2.Text = "";

            // ItemsSource is cleared first because a plain List raises no change notifications.
            // Assigning the same reference again would not make the grid re-read it.
            dataGridView1.ItemsSource = null;
            dataGridView1.ItemsSource = plikiWczytane;
        }

        private void ReportProgres(string plik, int index, int total)
        {
            // The IsBusy checks let this helper report to whichever worker is currently running,
            // loading or import.
            if (wczytywanieWorker.IsBusy)
                wczytywanieWorker.ReportProgress(0, new ReportProgresDoubleInfo("Sprawdzanie plików (" + WczytywanyPlik + ")", index + 1, total));

            if (importWorker.IsBusy)
                importWorker.ReportProgress(0, new ReportProgresDoubleInfo("Sprawdzanie plików (" + WczytywanyPlik + ")", index + 1, total));
        }
        void ReportProgresChecking(int index, int total)
        {
            // Throws rather than returns so the caller can abort in the middle of a file.
            // WczytajPliki's catch blocks turn this exception into a logged stop of the file loop.
            if (wczytywanieWorker.CancellationPending || zatrzymano) throw new OperationCanceledException("Anulowano przez użytkownika");

            // This report carries no descriptions and a -1 in one percentage slot, so only one bar
            // is updated here.
            if (wczytywanieWorker.IsBusy)
                wczytywanieWorker.ReportProgress(0, new ReportProgresDoubleInfo(null, null, -1, Funkcje.LiczProcent(index, total)));
            if (importWorker.IsBusy)
                importWorker.ReportProgress(0, new ReportProgresDoubleInfo(null, null, -1, Funkcje.LiczProcent(index, total)));
        }
        #endregion
    }
}
