/*
 * Central logger: each entry goes into a capped in-memory session buffer, is appended to a log
 * file on a thread-pool thread, and is passed to OnLogAdded subscribers.
 * InicjalizujLogowanieDoPliku opens a timestamped session file. Before it runs, or after
 * ZakonczLogowanieDoPliku, lines go to a daily fallback file. Zaloguj with the critical flag also
 * shows a tray balloon through a lazily created NotificationManager. It then sends an e-mail
 * synchronously through EmailSender, using settings reloaded from disk. File appends from all
 * threads share one lock, while the session buffer is guarded by locking the list itself.
 */
using zenrilor.PreEncjeERP;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Threading;

namespace NexoImporterFakturXML
{
    public static class LogManager
    {
        // Ścieżka do katalogu logów
        public static string SciezkaDoLogow { get; private set; }

        // Ścieżka do aktualnie otwartego pliku logu — używana np. jako załącznik e-maila z błędem
        public static string SciezkaAktywnegoLogu => sciezkaPlikuLoga;

        /// <summary>
        /// Null means no session file is open; ZapiszDoPliku then writes to the daily
        /// Log_yyyy-MM-dd.log in SciezkaDoLogow.
        /// </summary>
        private static string sciezkaPlikuLoga = null;
        private static readonly object _logLock = new object();
        /// <summary>
        /// Used only on the critical path of Zaloguj, which calls Load on every critical entry, so
        /// settings saved in the settings window apply without a restart.
        /// </summary>
        private static readonly SmtpSettingsManager _smtpSettingsManager;
        private static readonly EmailSender _emailSender;
        /// <summary>
        /// Created on the first critical entry, not in the static constructor.
        /// </summary>
        private static NotificationManager _notificationManager = null;

        // Akumuluje wszystkie wiadomości bieżącej sesji importu dla widoku "Sesja Importu"
        private static readonly List<WiadomoscLoga> _sesyjneLogi = new();

        /// <summary>
        /// Raised for every accepted entry, and also for entries with an empty message, which are
        /// neither buffered nor written to the file.
        /// </summary>
        public static event Action<WiadomoscLoga> OnLogAdded;

        /// <summary>Zwraca listę logów aktualnej sesji (nie czyści bufora).</summary>
        public static IReadOnlyList<WiadomoscLoga> GetSesyjneLogi()
        {
            // The copy is taken under the list lock, so callers can enumerate it while other
            // threads keep adding entries.
            lock (_sesyjneLogi)
                return new List<WiadomoscLoga>(_sesyjneLogi).AsReadOnly();
        }

        /// <summary>Czyści bufor sesji (np. przy Reset lub nowym imporcie).</summary>
        public static void WyczyscSesje()
        {
            lock (_sesyjneLogi) _sesyjneLogi.Clear();
            // An entry with a null message goes only to subscribers, through the empty-message
            // branch of DodajLog's logic.
            OnLogAdded?.Invoke(new WiadomoscLoga(null, ERodzajInfo.LogiSystemInformacja));
        }

        static LogManager()
        {
            // The static constructor runs before the first member access, so
            // UstawieniaGlobalne.SciezkaDoDanych must already be usable at that point.
            SciezkaDoLogow = Path.Combine(UstawieniaGlobalne.SciezkaDoDanych, "logi");
            _smtpSettingsManager = new SmtpSettingsManager();
            _emailSender = new EmailSender();
        }

        public static void InicjalizujLogowanieDoPliku(string prefix = "Log")
        {
            try
            {
                Directory.CreateDirectory(SciezkaDoLogow);
                // The name has one-second resolution, so two initialisations within the same
                // second get the same path and append to one file.
                string nazwaPliku = $"{prefix}_{DateTime.Now:yyyy-MM-dd_HH-mm-ss}.log";
                sciezkaPlikuLoga = Path.Combine(SciezkaDoLogow, nazwaPliku);

                DodajLog(new WiadomoscLoga($"--- Rozpoczęto logowanie (Tryb: {prefix}) ---", ERodzajInfo.LogiSystemStart));
            }
            catch (Exception ex)
            {
                // The file log itself is unavailable here, so the Windows Application event log is
                // the only record; the path is reset so later lines use the daily fallback.
                EventLog.WriteEntry("Application", "Błąd krytyczny loggera NexoImporterFakturXML: Nie można utworzyć pliku logu: " + ex.Message, EventLogEntryType.Error);
                sciezkaPlikuLoga = null;
            }
        }

        public static void ZakonczLogowanieDoPliku()
        {
            // Entries already queued keep the session path they captured; later entries go to the
            // daily fallback file.
            sciezkaPlikuLoga = null;
        }

        public static void DodajLog(WiadomoscLoga log)
        {
            if (log == null) return;

            if (string.IsNullOrEmpty(log.Wiadomosc))
            {
                OnLogAdded?.Invoke(log);
                return;
            }

            lock (_sesyjneLogi)
            {
                _sesyjneLogi.Add(log);
                // The buffer is capped at 10000 entries; the 10001st entry drops the oldest.
                if (_sesyjneLogi.Count > 10000)
                    _sesyjneLogi.RemoveAt(0);
            }

            // The path is read now, not inside the work item, so an entry stays in the session it
            // was logged under even if the file path changes before the pool runs it.
            string sciezkaSesji = sciezkaPlikuLoga;
            // Each line is written on a separate pool work item, so the file order can differ from
            // call order; the timestamp in each line comes from log.Czas.
            ThreadPool.QueueUserWorkItem(state =>
            {
                ZapiszDoPliku(log, sciezkaSesji);
            });

            // Subscribers are called on the logging thread, possibly before the line reaches the
            // file.
            OnLogAdded?.Invoke(log);
        }

        /// <summary>
        /// Synchronous variant: the line is on disk when the call returns. Unlike DodajLog, it does
        /// not apply the 10000-entry cap.
        /// </summary>
        public static void ZalogujTeraz(string wiadomosc, ERodzajInfo rodzaj = ERodzajInfo.LogiSystemOstrzezenie)
        {
            if (string.IsNullOrEmpty(wiadomosc)) return;

            var log = new WiadomoscLoga(wiadomosc, rodzaj);
            lock (_sesyjneLogi) _sesyjneLogi.Add(log);
            ZapiszDoPliku(log, sciezkaPlikuLoga);
            OnLogAdded?.Invoke(log);
        }

        private static void ZapiszDoPliku(WiadomoscLoga log, string sciezka)
        {
            try
            {
                if (string.IsNullOrEmpty(sciezka))
                {
                    Directory.CreateDirectory(SciezkaDoLogow);
                    // Fallback file per calendar day, used whenever no session file path was
                    // passed in.
                    sciezka = Path.Combine(SciezkaDoLogow, $"Log_{DateTime.Now:yyyy-MM-dd}.log");
                }

                string typText = log.RodzajInfo.ToString().ToUpper();
                string logText = $"[{log.Czas:yyyy-MM-dd HH:mm:ss.fff}] [{typText}] {log.Wiadomosc}";

                // One lock serialises appends from all pool threads, whichever file they target.
                lock (_logLock)
                {
                    File.AppendAllText(sciezka, logText + Environment.NewLine);
                }
            }
            catch { }
        }

        public static void Zaloguj(string wiadomosc, bool czyKrytyczny = false, Exception ex = null)
        {
            if (string.IsNullOrEmpty(wiadomosc)) return;

            ERodzajInfo rodzaj = czyKrytyczny ? ERodzajInfo.LogiSystemBlad : ERodzajInfo.LogiSystemInformacja;
            string finalMsg = wiadomosc;
            // Only the exception message is added, not its type or stack trace.
            if (ex != null) finalMsg += Environment.NewLine + "Szczegóły: " + ex.Message;

            DodajLog(new WiadomoscLoga(finalMsg, rodzaj));

            if (czyKrytyczny)
            {
                string wiadomoscEmail = $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} | !!! BŁĄD KRYTYCZNY !!! {Environment.NewLine}{finalMsg}";

                try
                {
                    if (_notificationManager == null)
                        _notificationManager = new NotificationManager();
                    // The balloon gets the raw message without the exception details appended
                    // above.
                    _notificationManager.ShowNotification("Błąd Importera dokumentów XML do Subiekta nexo PRO", wiadomosc);
                }
                catch (Exception uex)
                {
                    DodajLog(new WiadomoscLoga("BŁĄD: Nie można pokazać powiadomienia systemowego: " + uex.Message, ERodzajInfo.LogiSystemBlad));
                }

                try
                {
                    var settings = _smtpSettingsManager.Load();

                    // Task.Run plus a blocking GetResult makes the caller wait until
                    // SendEmailAsync finishes, up to its SMTP timeout. Because forceSend is false,
                    // a disabled or incomplete configuration returns false instead of throwing.
                    bool emailWyslany = System.Threading.Tasks.Task.Run(async () =>
                        await _emailSender.SendEmailAsync(
                            settings,
                            "Błąd - Log z Importera dokumentów XML do Subiekta nexo PRO",
                            wiadomoscEmail)
                        .ConfigureAwait(false)
                    ).GetAwaiter().GetResult();

                    if (emailWyslany)
                    {
                        DodajLog(new WiadomoscLoga(
                            "INFO: Wysłano e-mail z powiadomieniem o błędzie krytycznym na adres: " + settings.RecipientEmail,
                            ERodzajInfo.LogiSystemInformacja));
                    }
                    else if (settings.IsEnabled)
                    {
                        DodajLog(new WiadomoscLoga(
                            "UWAGA: E-mail z powiadomieniem o błędzie krytycznym NIE został wysłany.",
                            ERodzajInfo.LogiSystemOstrzezenie));
                    }
                }
                catch (Exception uex)
                {
                    // Exceptions that arrive wrapped are unwrapped one level so the log shows the
                    // underlying message.
                    var inner = uex.InnerException ?? uex;
                    DodajLog(new WiadomoscLoga("BŁĄD: Nie można wysłać e-maila: " + inner.Message, ERodzajInfo.LogiSystemBlad));
                }
            }
        }
    }
}
