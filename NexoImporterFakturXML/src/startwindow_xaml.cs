/*
 * Implements the batch path of StartWindow. HandleBatchStartup reads command-line flags from
 * _batchArgs and can Base64-decode the passwords. It requires a valid base license and an active
 * All In license, reads the database version, stores the connection in DanePolaczeniaZeStartu, and
 * opens MainWindow with the profile and action. Any failure is rethrown to the batch constructor,
 * which reports it. The file also attaches the WebView2 navigation and new-window handlers once
 * the core finishes initializing, or switches to the fallback text if that fails.
 */
#pragma warning disable CS1591

using ApiNexoDodatki;
using Microsoft.Data.SqlClient;
using Microsoft.Web.WebView2.Core;
using NexoHelper;
using System;
using System.Collections.Generic;
using System.Windows;

namespace NexoImporterFakturXML {
    
    
    /// <summary>
    /// StartWindow
    /// </summary>
    public partial class StartWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector {

        /// <summary>
        /// Deszyfruje hasło zakodowane w formacie Base64 (jawny tekst)
        /// </summary>
        /// <param name="base64EncodedData">Zakodowane hasło w formacie Base64</param>
        /// <returns>Oryginalne hasło</returns>
        private string Decrypt(string base64EncodedData) {
            // Null or empty input returns an empty string, so a missing -haslo and the empty
            // -sqlpass default both pass through without error.
            if (string.IsNullOrEmpty(base64EncodedData))
                return string.Empty;
            try {
                // Plain Base64 decoding read as UTF-8, so the caller receives the password text
                // with non-ASCII characters intact.
                var base64EncodedBytes = Convert.FromBase64String(base64EncodedData);
                return System.Text.Encoding.UTF8.GetString(base64EncodedBytes);
            } catch (FormatException) {
                // Non-Base64 input stops batch startup with this message, wrapped again by the
                // caller.
                throw new Exception("Hasło przekazane z flagą -enc nie jest poprawnym formatem Base64.");
            }
        }

        /// <summary>
        /// Obsługuje automatyczne uruchomienie aplikacji w trybie wsadowym (z argumentami)
        /// </summary>
        /// <returns>true, jeśli tryb wsadowy został pomyślnie obsłużony; false, jeśli aplikacja powinna uruchomić się normalnie.</returns>
        private bool HandleBatchStartup() {
            // Marks the start of a batch run in the log, before any argument is checked.
            LogManager.Zaloguj($"--- Importer dokumentów XML {UstawieniaGlobalne.Wersja}: rozpoczęto tryb WSADOWY ---");
            try {
                // Flags that are missing fall back to the defaults given here: sqluser sa, sqlpass
                // empty, nip and klucz demo. -autentykacja and -enc are tested only by presence,
                // so their values are ignored.
                string serwer = DictionaryExtensions.GetValueOrDefault<string, string>(_batchArgs, "-serwer", null);
                string baza = DictionaryExtensions.GetValueOrDefault<string, string>(_batchArgs, "-baza", null);
                string login = DictionaryExtensions.GetValueOrDefault<string, string>(_batchArgs, "-login", null);
                string haslo = DictionaryExtensions.GetValueOrDefault<string, string>(_batchArgs, "-haslo", null);
                bool autentykacja = _batchArgs.ContainsKey("-autentykacja");
                string sqluser = DictionaryExtensions.GetValueOrDefault<string, string>(_batchArgs, "-sqluser", "sa");
                string sqlpass = DictionaryExtensions.GetValueOrDefault<string, string>(_batchArgs, "-sqlpass", "");
                bool haslaZakodowane = _batchArgs.ContainsKey("-enc");
                // Server, database and operator login are mandatory. -haslo may be omitted.
                if (string.IsNullOrEmpty(serwer) || string.IsNullOrEmpty(baza) || string.IsNullOrEmpty(login))
                    throw new Exception("Brak wymaganych parametrów wsadowych: -serwer, -baza, -login.");

                string nip = DictionaryExtensions.GetValueOrDefault<string, string>(_batchArgs, "-nip", "demo");
                string klucz = DictionaryExtensions.GetValueOrDefault<string, string>(_batchArgs, "-klucz", "demo");
                string profilWsadu = DictionaryExtensions.GetValueOrDefault<string, string>(_batchArgs, "-profil", null);
                string akcja = DictionaryExtensions.GetValueOrDefault<string, string>(_batchArgs, "-akcja", null);
                if (string.IsNullOrEmpty(akcja))
                    throw new Exception("Brak wymaganego parametru wsadowego: -akcja.");

                // The log line lists connection and action flags but no passwords.
                LogManager.Zaloguj($"HandleBatchStartup: Parametry: Serwer={serwer}, Baza={baza}, Login={login}, Akcja={akcja}, Profil={profilWsadu ?? "(brak)"}");
                // Decoding happens after logging and before the passwords are used for the
                // connection or stored.
                if (haslaZakodowane) {
                    try {
                        haslo = Decrypt(haslo);
                        sqlpass = Decrypt(sqlpass);
                        LogManager.Zaloguj("HandleBatchStartup: Hasła pomyślnie zdeszyfrowane (Base64).");
                    } catch (Exception encex) {
                        throw new Exception("Błąd podczas deszyfrowania haseł (Base64): " + encex.Message);
                    }
                }

                // 0. Sprawdzenie podstawowej licencji (PRO)
                bool demo = true;
                // A demo key, in any case, skips the license server and keeps demo true. Any other
                // key forces a server fetch, as the last argument is true.
                if (klucz.ToLower() != "demo") {
                    try {
                        UstawieniaGlobalne.PodanyKlucz = klucz;
                        var licencjaBaza = UstawieniaGlobalne.ApiZenrilor.PobierzLicencjeNexo(nip, UstawieniaGlobalne.Pobierz_DaneDodatku().Symbol, klucz, true);
                        // Same three conditions as SprawdzLicencje: exact key match, not expired
                        // against DataDzis, and not blocked. The key is compared exactly as given,
                        // without removing spaces.
                        if (licencjaBaza.Klucz == klucz && licencjaBaza.WaznaDo >= licencjaBaza.DataDzis && !licencjaBaza.Zablokowana) {
                            demo = false;
                        }
                    } catch (Exception exlb) {
                        demo = true;
                        // Overwrites batch_license_warning.log in SciezkaDoDanych, and the run
                        // continues with demo true.
                        System.IO.File.WriteAllText(System.IO.Path.Combine(UstawieniaGlobalne.SciezkaDoDanych, "batch_license_warning.log"), "Nie udało się zweryfikować licencji w trybie wsadowym. Program uruchomi się w trybie DEMO.\nBłąd: " + exlb.Message);
                    }
                }

                if (demo) {
                    LogManager.Zaloguj("Nie udało się zweryfikować licencji podstawowej.");
                } else {
                    LogManager.Zaloguj("Licencja podstawowa zweryfikowana pomyślnie.");
                }

                // 1. Sprawdzenie licencji 'All In'
                LogManager.Zaloguj("HandleBatchStartup: Weryfikacja licencji 'All In'...");
                bool czyMaAllIn = false;
                // All In is looked up only with a valid base license and without forcing a server
                // fetch. Its errors are logged, not thrown.
                if (!demo) {
                    try {
                        var licencjaAllIn = UstawieniaGlobalne.ApiZenrilor.PobierzLicencjeAllInNexo(nip, false);
                        if (licencjaAllIn != null && licencjaAllIn.Klucz != null && licencjaAllIn.WaznaDo >= licencjaAllIn.DataDzis && !licencjaAllIn.Zablokowana) {
                            czyMaAllIn = true;
                            LogManager.Zaloguj("HandleBatchStartup: Potwierdzono aktywną licencję 'All In'.");
                        }
                    } catch (Exception exi) {
                        LogManager.Zaloguj("HandleBatchStartup: Błąd podczas sprawdzania licencji 'All In': " + exi.Message);
                    }
                }
                
                // Without All In the batch run stops here, so a run with a demo or invalid key
                // always ends at this point.
                if (!czyMaAllIn) {
                    LogManager.Zaloguj("Tryb wsadowy oraz obsługa profili wymagają aktywnej licencji 'All In'. Operacja przerwana.");
                    throw new Exception("Tryb wsadowy (Batch) oraz obsługa profili wymagają aktywnej licencji 'All In'.");
                }

                // 2. Sprawdzenie wersji Nexo (zgodnie z wersją ręcznego uruchomienia)
                string wersja = "(nie pobrano)";
                // Built like PobierzDanePolaczeniaSQL: SQL login unless -autentykacja is present,
                // no encryption, server certificate accepted.
                SqlConnectionStringBuilder polaczenie = new SqlConnectionStringBuilder {
                    DataSource = serwer
                };
                if (autentykacja) 
                    polaczenie.IntegratedSecurity = true;
                else {
                    polaczenie.UserID = sqluser;
                    polaczenie.Password = sqlpass;
                }
                polaczenie.TrustServerCertificate = true;
                polaczenie.Encrypt = false;

                using (SqlConnection conn = new SqlConnection(polaczenie.ConnectionString)) {
                    try {
                        conn.Open();
                        // Only the first row is read. Any failure leaves (nie pobrano), overwrites
                        // batch_version_warning.log, and startup continues.
                        using (SqlCommand cmd = new SqlCommand($"select VersionMajor, VersionMinor, VersionBuild, VersionRevision from [{baza.Replace("]", "]]")}].[InsLauncher].[InstalledProducts]", conn)) {
                            using (SqlDataReader reader = cmd.ExecuteReader()) {
                                if (reader.Read()) {
                                    wersja = $"{reader["VersionMajor"]}.{reader["VersionMinor"]}.{reader["VersionBuild"]}.{reader["VersionRevision"]}";
                                }
                            }
                        }
                    } catch (Exception exv) {
                        // Ignoruj błędy związane z pobraniem wersji
                        System.IO.File.WriteAllText(System.IO.Path.Combine(UstawieniaGlobalne.SciezkaDoDanych, "batch_version_warning.log"), $"Nie udało się pobrać wersji nexo z bazy '{baza}'.\nBłąd: {exv.Message}");;
                    }
                }

                // 3. Ustawienie globalnych danych połączenia
                DanePolaczeniaZeStartu.Ustaw(serwer, baza, login, haslo, autentykacja, sqluser, sqlpass);

                LogManager.Zaloguj("HandleBatchStartup: Uruchamianie MainWindow...");
                // The batch overload of MainWindow also gets profilWsadu and akcja. The window
                // becomes the application's main window and is shown non-modally, so this method
                // returns true right away.
                var mainWindow = new MainWindow(demo, nip, baza, wersja, profilWsadu, akcja);
                Application.Current.MainWindow = mainWindow;
                mainWindow.Show();
                return true;
            } catch (Exception) {
                throw; // Rzucamy do Wsad.cs
            }
        }

        /// <summary>
        /// Raised when WebView2 finishes creating its core. On failure it sets the same flag as the
        /// manual initializer and shows the fallback text. Otherwise it attaches the offline-page
        /// and new-window handlers, which need CoreWebView2 to exist and so cannot be attached
        /// earlier.
        /// </summary>
        private void WebView_CoreWebView2InitializationCompleted(object sender, CoreWebView2InitializationCompletedEventArgs e)
        {
            if (!e.IsSuccess)
            {
                LogManager.Zaloguj("Błąd inicjalizacji WebView2 (zdarzenie Completed): " + e.InitializationException?.Message, true, e.InitializationException);
                _webViewInitializationFailed = true;
                HideWebViewAndShowFallback();
                return;
            }

            try
            {
                webView.CoreWebView2.NavigationCompleted += CoreWebView2_NavigationCompleted;
                webView.CoreWebView2.NewWindowRequested += CoreWebView2_NewWindowRequested;
            }
            catch (Exception ex)
            {
                // A failure to subscribe is only logged. The page still shows, but without the
                // offline message and the external-browser handling.
                LogManager.Zaloguj("Błąd podczas subskrybowania zdarzeń CoreWebView2: " + ex.Message, true, ex);
            }
        }
    }
}

#pragma warning restore CS1591
