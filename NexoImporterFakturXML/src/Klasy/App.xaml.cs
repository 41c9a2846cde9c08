using NexoHelper;
using zenrilor.PreEncjeERP;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Threading;

namespace NexoImporterFakturXML
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Held for the whole batch run. It is null in interactive mode and when the lock was not
        /// obtained.
        /// </summary>
        static BlokadaWsadu _blokadaWsadu = null;
        static bool _trybWsadowy = false;   // true = program uruchomiony z Harmonogramu zadań; niesie _profilWsadu
        static string _profilWsadu = "";

        /// <summary>
        /// Profil uruchomionego przebiegu wsadowego (pusty, gdy uruchomienie zwykłe).
        /// </summary>
        public static string ProfilWsadu
        {
            get { return _profilWsadu; }
        }

        /// <summary>
        /// Kończy proces z podanym kodem wyjścia, najpierw rozłączając sesję programu z Subiektem,
        /// zwalniając blokadę przebiegu wsadowego i zamykając otwarty plik logu.
        /// </summary>
        public static void ZakonczWsad(int kod)
        {
            // Each step has its own try, so one failing step does not stop the others or the exit.
            try { NexoHelperCore.ZakonczSfere(); } catch { }
            // Zwalniamy blokadę jawnie przed Environment.Exit, żeby kolejne uruchomienie tego profilu mogło wejść od razu.
            try { _blokadaWsadu?.Dispose(); } catch { }
            _blokadaWsadu = null;
            try { LogManager.ZakonczLogowanieDoPliku(); } catch { }

            // Ends the process even with ShutdownMode OnExplicitShutdown or a dialog open; code
            // after a ZakonczWsad call never runs.
            Environment.Exit(kod);
        }

        /// <summary>
        /// Zapisuje informację o nieobsłużonym wyjątku - zarówno do dziennika zdarzeń (LogManager) jak i do osobnego
        /// pliku batch_crash.log, żeby dało się ustalić przyczynę awarii również po cichym zamknięciu programu.
        /// </summary>
        static void ZapiszAwarie(string zrodlo, Exception ex)
        {
            // Both writes swallow their own errors, so a failing log cannot raise a second
            // exception inside a crash handler.
            try { LogManager.ZalogujTeraz($"BŁĄD KRYTYCZNY ({zrodlo}): {ex?.Message}", ERodzajInfo.KomunikatDlaProgramisty); } catch { }

            try
            {
                string crashFile = Path.Combine(UstawieniaGlobalne.SciezkaDoDanych, "batch_crash.log");
                Directory.CreateDirectory(UstawieniaGlobalne.SciezkaDoDanych);
                // Writes the whole exception text including the stack trace. ex is null when the
                // background handler gets an object that is not an Exception.
                File.AppendAllText(crashFile, $"[{DateTime.Now:yyyy-MM-dd HH:mm:ss}] Nieobsłużony błąd ({zrodlo}):{Environment.NewLine}{ex}{Environment.NewLine}{Environment.NewLine}");
            }
            catch { }
        }

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            // strony kodowe Windows (np. windows-1250 w deklaracjach XML i w CSV) dla całego programu, okna i wsadu
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);

            // Pierwszy handler - obsługa wyjątków głównego wątku UI (Dispatchera)
            this.DispatcherUnhandledException += (s, args) =>
            {
                ZapiszAwarie("wątek UI", args.Exception);
                // Marking it handled keeps WPF from ending the process on its own, so the log is
                // closed before the shutdown below.
                args.Handled = true;

                // Podczas przebiegu wsadowego (z Harmonogramu zadań) nie pokazujemy MessageBox - rejestrujemy błąd
                // w wynikach wsadu i wychodzimy z jawnym kodem wyjścia.
                if (_trybWsadowy)
                {
                    try { Wsad.ZglosBladKrytyczny(_profilWsadu, $"Przebieg wsadowy został przerwany nieoczekiwanym błędem: {args.Exception?.Message}", args.Exception); } catch { }
                    // Exit codes: 2 means the batch run failed, 3 means it was skipped because
                    // another run holds the profile.
                    ZakonczWsad(2);
                    return;
                }

                // Komunikat z informacją i ścieżką batch_crash.log pokazujemy tylko wtedy, gdy główne okno programu
                // jest widoczne i nie jest zminimalizowane.
                try
                {
                    Window mw = Application.Current.MainWindow;
                    if (mw != null && mw.IsVisible && mw.WindowState != WindowState.Minimized)
                    {
                        string crashFile = Path.Combine(UstawieniaGlobalne.SciezkaDoDanych, "batch_crash.log");
                        MessageBox.Show($"Wystąpił nieoczekiwany błąd i program zostanie zamknięty:\n\n{args.Exception?.Message}\n\n" +
                                        $"Szczegóły zapisano w pliku:\n{crashFile}", "Błąd krytyczny", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
                catch { }

                try { LogManager.ZakonczLogowanieDoPliku(); } catch { }

                this.Shutdown();
            };

            // Drugi handler - ostatnia deska ratunku dla wszelkich klas w tle
            AppDomain.CurrentDomain.UnhandledException += (s, args) =>
            {
                // Nothing can be marked handled here and the process still ends, so only the
                // record is written.
                ZapiszAwarie("wątek w tle", args.ExceptionObject as Exception);
            };

            // "dostosuj" in any letter case takes priority over all other arguments. Its window is
            // shown and startup ends there.
            List<string> args = e.Args.ToList();

            // 1. SPRAWDZENIE ARGUMENTU DOSTOSUJ (AKTUALIZACJA)
            if (args.Any(x => x.ToLower() == "dostosuj"))
            {
                // Szukamy PID-u w kolejności, chronimy przed przypadkowym przecięciem (IndexOutOfRange)
                if (args.Count > 1)
                {
                    int indexOf = args.FindIndex(x => x.ToLower() == "dostosuj");
                    // Sprawdzamy czy po słowie "dostosuj" rzeczywiście jest jakiś argument i czy to numer procesu
                    if (indexOf + 1 < args.Count && int.TryParse(args[indexOf + 1], out int pid))
                    {
                        // Upewniamy się, że stary proces zwolnił pliki i plik EXE
                        try
                        {
                            // Waits up to 5 s for the process that started the update, whose PID
                            // is passed by ElevateApp, then kills it so its files can be
                            // overwritten.
                            System.Diagnostics.Process oldProcess = System.Diagnostics.Process.GetProcessById(pid);
                            if (!oldProcess.WaitForExit(5000))
                            {
                                oldProcess.Kill();
                                oldProcess.WaitForExit();
                            }
                        }
                        catch (ArgumentException)
                        {
                            // Proces jest już wyłączony - kontynuujemy zwykły start okienka aktualizacji
                        }
                        catch (Exception)
                        {
                            // Brak uprawnień lub inny błąd przechwytywania - nie blokuj programu
                        }
                    }
                }

                StartWindow sw_update = new StartWindow(true);
                sw_update.ShowDialog();
                return;
            }

            // 2. PARSOWANIE ARGUMENTÓW LINII POLECEŃ 
            Dictionary<string, string> comm = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            try
            {
                // "-key value" pairs. A flag followed by another flag or placed last gets an empty
                // value, and a repeated key keeps its last value. E.g. "-profil A -x -profil B"
                // gives profil=B and x="". Words not starting with "-" are not stored.
                for (int i = 0; i < e.Args.Length; i++)
                {
                    string arg = e.Args[i];
                    if (arg.StartsWith("-"))
                    {
                        string key = arg;
                        string val = null;

                        // Jeśli kolejny argument nie jest flagą, to jest wartością (np. -dbname nazwa)
                        if (i + 1 < e.Args.Length && !e.Args[i + 1].StartsWith("-"))
                        {
                            val = e.Args[i + 1];
                            i++; // Przeskakujemy odczytaną wartość
                        }

                        comm[key] = val ?? string.Empty;
                    }
                }
            }
            catch (Exception commError)
            {
                MessageBox.Show("Błąd podczas parsowania argumentów linii poleceń: " + commError.Message + "\n\nProgram uruchomi się w trybie normalnym.", "Błąd argumentów", MessageBoxButton.OK, MessageBoxImage.Error);
                comm.Clear(); // Czyścimy w razie błędu, aby uruchomić program normalnie
            }

            // 3. DETEKCJA I URUCHOMIENIE TRYBU WSADOWEGO
            bool isWsadowy = e.Args.Any(a => a.StartsWith("-") || a.StartsWith("/"));
            // An argument starting with "/" also selects batch mode, although only "-" arguments
            // end up in comm.
            _trybWsadowy = isWsadowy;

            if (isWsadowy)
            {
                // Profil zadania harmonogramu (-profil) - określa cel wyników wsadu i prefiks logu
                string profilWsadu = comm.ContainsKey("-profil") ? comm["-profil"] : "domyslny";
                // -profil with no value or a blank one falls back to "domyslny".
                if (string.IsNullOrWhiteSpace(profilWsadu)) profilWsadu = "domyslny";
                _profilWsadu = profilWsadu;

                // W trybie wsadowym program kończy się wyłącznie jawnie
                this.ShutdownMode = ShutdownMode.OnExplicitShutdown;

                // Logi wsadu lecą do osobnego pliku, żeby nie zjadać dziennika normalnej pracy operatora
                LogManager.InicjalizujLogowanieDoPliku(Wsad.PrefiksLogu(profilWsadu));

                // Blokada: jeden egzemplarz na profil (żeby nakładające się uruchomienia harmonogramu nie importowały
                // tych samych dokumentów dwa razy). Jeśli blokady nie dało się założyć - logujemy to i idziemy dalej bez blokady.
                bool brakCelu = false;
                // Null means another run holds this profile; an exception means no lock could be
                // made. brakCelu tells the two apart.
                try { _blokadaWsadu = BlokadaWsadu.Zajmij(profilWsadu); }
                catch (Exception ex)
                {
                    brakCelu = true;
                    LogManager.ZalogujTeraz($"Nie udało się założyć blokady jednej instancji: {ex.Message}. Import będzie kontynuowany bez zabezpieczenia przed równoległym uruchomieniem.", ERodzajInfo.OstrzezenieIZapis);
                }

                if (_blokadaWsadu == null && !brakCelu)
                {
                    // Pominięte uruchomienie (import dla tego profilu już trwa) - rejestrujemy to w wynikach wsadu
                    Wsad.ZglosPominiete(profilWsadu, $"Pominięto uruchomienie - import dla profilu \"{profilWsadu}\" już trwa (żeby te same dokumenty nie weszły dwa razy). " +
                                                      "Jeśli to się powtarza, sprawdź, czy poprzedni przebieg nie zawiesił się i czy zadania w Harmonogramie nie nachodzą na siebie.");
                    ZakonczWsad(3);
                    return;
                }
            }

            // 4. URUCHOMIENIE WIDOKU
            if (!isWsadowy)
            {
                // ShowDialog blocks until the start window closes.
                StartWindow sw = new StartWindow(false);
                sw.ShowDialog();
            }
            else
            {
                // Only a false UruchomionoWsadowo ends the process here. Otherwise it runs until
                // something calls ZakonczWsad or Shutdown, because ShutdownMode is
                // OnExplicitShutdown.
                StartWindow sw_batch = new StartWindow(comm);

                // Nieudane uruchomienie wsadowe nie jest sukcesem przebiegu - zwracamy kod,
                // żeby harmonogram Windows nie uznał tego za powodzenie.
                if (!sw_batch.UruchomionoWsadowo)
                    ZakonczWsad(2);
            }
        }
    }
}
