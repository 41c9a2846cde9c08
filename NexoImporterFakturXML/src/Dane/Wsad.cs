using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using zenrilor.PreEncjeERP;

namespace NexoImporterFakturXML
{
    /// <summary>
    /// Blokada wsadu: wyłączny lock na pliku w katalogu danych. Dwa przebiegi wsadowe
    /// na ten sam profil — lock trzyma jeden, drugi go nie dostaje.
    /// </summary>
    public sealed class BlokadaWsadu : IDisposable
    {
        private FileStream _uchwyt;
        public string Sciezka { get; }

        private BlokadaWsadu(FileStream uchwyt, string sciezka)
        {
            _uchwyt = uchwyt;
            Sciezka = sciezka;
        }

        private static string KatalogBlokad => Path.Combine(UstawieniaGlobalne.SciezkaDoDanych, "Blokady");

        /// <summary>Plik blokady przypięty do profilu (akcji importu).</summary>
        public static string SciezkaBlokady(string nazwaProfilu)
        {
            // Trimming and lower-casing make "Profil A " and "profil a" share one lock file; a
            // null name is treated as empty.
            var nazwa = (nazwaProfilu ?? "").Trim().ToLowerInvariant();
            using (var sha = SHA256.Create())
            {
                // The hash suffix keeps lock names apart when BezpiecznaNazwa cuts them to 40
                // characters or maps different characters to '_'. Six bytes give 12 hex digits.
                var hash = sha.ComputeHash(Encoding.UTF8.GetBytes(nazwa + "|import"));
                var plik = Wsad.BezpiecznaNazwa(nazwa, 40) + "_" + BitConverter.ToString(hash, 0, 6).Replace("-", "") + ".lock";
                return Path.Combine(KatalogBlokad, plik);
            }
        }

        /// <summary>Zajmuje blokadę profilu. Gdy inny przebieg już trzyma plik blokady — zwraca null.</summary>
        public static BlokadaWsadu Zajmij(string nazwaProfilu)
        {
            var sciezka = SciezkaBlokady(nazwaProfilu);
            Directory.CreateDirectory(KatalogBlokad);
            try
            {
                // FileShare.None makes a second open fail while this handle is alive.
                // DeleteOnClose removes the file when the handle closes, and FileMode.Create
                // reuses a file left behind.
                var uchwyt = new FileStream(sciezka, FileMode.Create, FileAccess.ReadWrite, FileShare.None, 1, FileOptions.DeleteOnClose);
                return new BlokadaWsadu(uchwyt, sciezka);
            }
            catch (IOException)
            {
                // A null result means the lock was not taken; the caller decides what to do with
                // the run.
                return null; // inna instancja przechowuje blokadę
            }
            catch (UnauthorizedAccessException)
            {
                // An access denial is reported the same way as a held lock.
                return null;
            }
        }

        public void Dispose()
        {
            // Repeated Dispose calls do nothing, because the handle is set to null after the first
            // one.
            try { _uchwyt?.Dispose(); } catch { }
            _uchwyt = null;
        }
    }
    /// <summary>
    /// Helpery i stałe wspólne dla triggera harmonogramowego (-wsad).
    /// </summary>
    public static class Wsad
    {
        // Kody wyjścia procesu -wsad.
        public const int KOD_OK = 0;
        public const int KOD_BLEDY_IMPORTU = 1;       // przebieg OK, ale import zgłosił błędy — do przejrzenia
        public const int KOD_BLAD_KRYTYCZNY = 2;      // błąd całego przebiegu 
        public const int KOD_JUZ_DZIALA = 3;          // inny wsad już pracuje na tym profilu 

        /// Bezpieczna nazwa profilu do nazwy pliku logu.
        public static string BezpiecznaNazwa(string nazwa, int maksDlugosc = 200)
        {
            // All unnamed profiles share the "bez_profilu" name, so they share log prefixes and
            // the critical-error file.
            if (string.IsNullOrWhiteSpace(nazwa)) return "bez_profilu";
            var zabronione = Path.GetInvalidFileNameChars();
            // Invalid file-name characters and spaces become '_', which keeps the length
            // unchanged; for example, "Mój profil" becomes "Mój_profil".
            var bezpieczna = new string(nazwa.Trim().Select(c => zabronione.Contains(c) || c == ' ' ? '_' : c).ToArray());
            return bezpieczna.Length <= maksDlugosc ? bezpieczna : bezpieczna.Substring(0, maksDlugosc);
        }

        /// <summary>Prefiks plików logu przebiegu w tle — łatwy do odszukania dla danego profilu.</summary>
        public static string PrefiksLogu(string nazwaProfilu)
            => "Batch_" + BezpiecznaNazwa(nazwaProfilu, 40);

        // ===================== Zgłaszanie problemów przebiegu w tle =====================
        // Tryb -wsad działa bez okna, więc problemy przebiegu trafiają do logu,
        // pliku błędu krytycznego i raportu e-mail.

        /// <summary>Przebieg się NIE odbył — zgłasza błąd krytyczny (log, plik markerów, e-mail).</summary>
        public static void ZglosBladKrytyczny(string nazwaProfilu, string wiadomosc, Exception ex = null)
        {
            // A logging failure is swallowed, so the marker file and the e-mail are still
            // attempted.
            try { LogManager.ZalogujTeraz("BŁĄD KRYTYCZNY: " + wiadomosc, ERodzajInfo.Blad); } catch { }
            ZapiszPlikBleduKrytycznego(nazwaProfilu, wiadomosc, ex);
            WyslijRaport(nazwaProfilu, "[BŁĄD KRYTYCZNY]", "Zaplanowane zadanie NIE zostało wykonane.", wiadomosc, ex);
        }

        /// <summary>
        /// Przebieg POMINIĘTY — wpis w logu i raport e-mail, bez pliku błędu krytycznego.
        /// </summary>
        public static void ZglosPominiete(string nazwaProfilu, string wiadomosc)
        {
            try { LogManager.ZalogujTeraz(wiadomosc, ERodzajInfo.Blad); } catch { }
            WyslijRaport(nazwaProfilu, "[POMINIĘTO]", "Ten przebieg został POMINIĘTY - nic nie zaimportowano.", wiadomosc, null);
        }

        private static void ZapiszPlikBleduKrytycznego(string nazwaProfilu, string wiadomosc, Exception ex)
        {
            try
            {
                Directory.CreateDirectory(UstawieniaGlobalne.SciezkaDoDanych);
                var plik = Path.Combine(UstawieniaGlobalne.SciezkaDoDanych, "blad_krytyczny_" + BezpiecznaNazwa(nazwaProfilu, 40) + ".log");
                // WriteAllText overwrites the file, so it holds only the latest critical error for
                // the profile.
                File.WriteAllText(plik,
                    $"[{DateTime.Now:yyyy-MM-dd HH:mm:ss}] Profil: \"{nazwaProfilu}\", akcja: \"import\"{Environment.NewLine}" +
                    wiadomosc + Environment.NewLine + Environment.NewLine + (ex != null ? ex.StackTrace : null), Encoding.UTF8);
            }
            catch { }
        }

        /// <summary>Wysyła raport e-mail z przebiegu w tle. Konfiguracja SMTP jest wspólna dla wszystkich profilów i akcji.</summary>
        private static void WyslijRaport(string nazwaProfilu, string prefiksTematu, string naglowek, string wiadomosc, Exception ex)
        {
            try
            {
                var smtpManager = new SmtpSettingsManager();
                var settings = smtpManager.Load();
                // With no settings, or with SMTP turned off, no e-mail is sent and nothing is
                // logged about it.
                if (settings == null || !settings.IsEnabled) return;

                var sb = new StringBuilder();
                sb.AppendLine("IMPORTER DOKUMENTÓW XML - raport z uruchomienia w tle");
                sb.AppendLine("=====================================================");
                sb.AppendLine(naglowek);
                sb.AppendLine();
                sb.AppendLine($"Profil:            {nazwaProfilu}");
                sb.AppendLine("Akcja:             import");
                sb.AppendLine($"Data uruchomienia: {DateTime.Now:yyyy-MM-dd HH:mm:ss}");
                sb.AppendLine($"Komputer:          {Environment.MachineName}");
                sb.AppendLine($"Konto Windows:     {Environment.UserName}");
                sb.AppendLine($"Wersja dodatku:    {UstawieniaGlobalne.Wersja}");
                sb.AppendLine();
                sb.AppendLine("PRZYCZYNA:");
                sb.AppendLine(wiadomosc);
                if (ex != null)
                {
                    sb.AppendLine();
                    sb.AppendLine("SZCZEGÓŁY TECHNICZNE:");
                    sb.AppendLine(ex.ToString());
                }

                // Logi bieżącej sesji w treści, plik aktywnego logu jako załącznik.
                var logi = LogManager.GetSesyjneLogi();
                if (logi != null && logi.Count > 0)
                {
                    sb.AppendLine();
                    sb.AppendLine("LOG Z TEGO URUCHOMIENIA (pełny log w załączniku):");
                    sb.AppendLine("=====================================================");
                    foreach (var w in logi)
                    {
                        // Entries with an empty message are left out of the mail body.
                        if (string.IsNullOrEmpty(w?.Wiadomosc)) continue;
                        sb.AppendLine($"[{w.Czas:yyyy-MM-dd HH:mm:ss}] [{w.RodzajInfo.ToString().ToUpper()}] {w.Wiadomosc}");
                    }
                }

                var temat = $"{prefiksTematu} Importer dokumentów XML - profil \"{nazwaProfilu}\"";
                // The async send runs on a thread-pool thread and is waited on synchronously, so
                // the wait does not need the calling thread's synchronization context to complete.
                bool wyslano = System.Threading.Tasks.Task.Run(() =>
                    new EmailSender().SendEmailAsync(settings, temat, sb.ToString(), false, LogManager.SciezkaAktywnegoLogu)
                ).GetAwaiter().GetResult();

                // Gdy e-mail nie został wysłany, zostawiamy wpis w logu.
                if (!wyslano && settings.IsEnabled)
                {
                    try { LogManager.ZalogujTeraz("Raport z trybu wsadowego NIE został wysłany — sprawdź konfigurację SMTP.", ERodzajInfo.Blad); } catch { }
                }
            }
            catch (Exception mailEx)
            {
                try { LogManager.ZalogujTeraz("Nie udało się wysłać raportu z trybu wsadowego: " + mailEx.Message, ERodzajInfo.Blad); } catch { }
            }
        }
    }
}
