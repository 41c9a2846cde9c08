/*
 * Collects SQL Server connection settings, a company database (podmiot), an operator and a NIP/key
 * pair, checks the license, and then either opens MainWindow or runs Dostosowywacz2 on a
 * BackgroundWorker when the process has administrator rights. Saved profiles live in application
 * settings as eight parallel ';'-joined lists, where element i of every list belongs to profile i.
 * PobierzDanePolaczeniaSQL turns the form into the connection string used by every query here: the
 * connection test, the version lookup and the operator list. The demo field is set by
 * SprawdzLicencje and read at launch. uruchomBylKlikniety blocks adaptation once a launch has
 * started. The dictionary constructor skips the interactive window and hands off to
 * HandleBatchStartup.
 */
using ApiNexoDodatki;
using InsERT;
using InsERT.Mox.Core;
using Microsoft.Data.SqlClient;
using Microsoft.Win32;
using NexoHelper;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Security.AccessControl;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace NexoImporterFakturXML
{
    /// <summary>
    /// Okno startowe pozwalające na ustawienie połączenia oraz dostosowanie do wersji nexo
    /// </summary>
    public partial class StartWindow : Window
    {
        private static string BladUruchamianiaNexo = "";
        
        // Minimalna wersja (w formacie wyniku GetVersion) programu Nexo, dla której działa ten moduł
        private static readonly decimal MinimalnaWersjaNexo = 62.0M;

        /// <summary>
        /// Gets a value indicating whether the application was launched with batch arguments and a profile was found.
        /// </summary>
        public bool UruchomionoWsadowo { get; private set; } = false;
        /// <summary>
        /// Replaced by a fresh LoadingWindow on each launch attempt in uruchomButton_Click. The
        /// loadW.Close() there runs even when the demo prompt is declined, so it closes whichever
        /// instance the field holds at that moment.
        /// </summary>
        private LoadingWindow loadW = new LoadingWindow();

        /// <summary>
        /// Set just before MainWindow is built and never reset in this class, so
        /// dostosujButton_Click_ver2 refuses to adapt until the program is started again.
        /// </summary>
        private bool uruchomBylKlikniety = false; // By uniknąć błędu DB locked przez databaseCasche

        #region Zmienne

        private static bool przekierowywac;
        /// <summary>
        /// Assigned only by the interactive constructor. When it is true, Window_Loaded tests the
        /// connection and starts adaptation straight away, provided the process has administrator
        /// rights.
        /// </summary>
        private readonly bool _dostosuj;
        /// <summary>
        /// Flag-to-value map used only by the batch constructor, with keys such as -serwer or
        /// -akcja. It stays null when the window is opened interactively.
        /// </summary>
        private readonly Dictionary<string, string> _batchArgs;

        /// <summary>
        /// Starts true and becomes false only in SprawdzLicencje, when the fetched key matches, has
        /// not expired and is not blocked. It is passed to MainWindow, and while true
        /// uruchomButton_Click asks before starting in demo mode.
        /// </summary>
        private bool demo = true;

        /// <summary>
        /// One of eight parallel profile lists. profileListBox shows the nipy list, so its
        /// SelectedIndex indexes all eight lists at once. Splitting an empty setting yields one
        /// empty element, so an empty setting shows up as one blank profile.
        /// </summary>
        private List<string> serwery = Properties.Settings.Default.serwery.Split(';').ToList();
        private List<string> sqlusery = Properties.Settings.Default.sqlusery.Split(';').ToList();
        private List<string> sqlpassy = Properties.Settings.Default.sqlpassy.Split(';').ToList();
        private List<string> podmioty = Properties.Settings.Default.podmioty.Split(';').ToList();
        /// <summary>
        /// Holds "T" or "N" for each profile. profileListBox_SelectionChanged treats only "T" as
        /// Windows authentication.
        /// </summary>
        private List<string> autentykacje = Properties.Settings.Default.autentykacje.Split(';').ToList();
        private List<string> nipy = Properties.Settings.Default.nipy.Split(';').ToList();
        private List<string> klucze = Properties.Settings.Default.klucze.Split(';').ToList();
        /// <summary>
        /// Holds the operator as the combo's displayed text (Nazwa) at the moment the profile was
        /// added, not the Login.
        /// </summary>
        private List<string> loginy = Properties.Settings.Default.loginy.Split(';').ToList();

        /// <summary>
        /// Operators of the current database, rebuilt by ZaladujLoginyPodmiotu and bound to
        /// operatorzyComboBox. Window_Loaded searches this list to restore the saved login.
        /// </summary>
        List<NexoUzytkownik> userzy = new List<NexoUzytkownik>();

        // WebView2 nie może być inicjalizowany od razu i będzie to robione w Window_Loaded

        private BackgroundWorker bgDostosowywania = new BackgroundWorker();
        private BackgroundWorker bgUruchamiania = new BackgroundWorker();
        /// <summary>
        /// Copied from textBoxNip on the UI thread before the worker starts, so the background
        /// thread can report adaptation errors under this NIP without reading the WPF text box,
        /// which it may not access.
        /// </summary>
        private string nipLicencji = "";

        #endregion


        /// <summary>
        /// Initializes a new instance of the NexoImporterFakturXML.StartWindow class.
        /// </summary>
        public StartWindow(bool dostosuj = false)
        {
            InitializeComponent();
            _dostosuj = dostosuj;
            // Each newly selected database updates the version label and reloads the operator list
            // through OnPodmiotyComboBoxChanged.
            podmiotyComboBox.SelectionChanged += OnPodmiotyComboBoxChanged;
            labelWersja.Text = "Wersja importera: " + UstawieniaGlobalne.Wersja;
            // async void and not awaited. The version lookup runs in the background and recolours
            // labelWersja whenever it returns, while the constructor carries on immediately.
            PobierzInfoWersji();

            // Progress actually reaches progressBar through the Dostosowywacz2.OnPostepPrac event
            // and the dispatcher, not through ReportProgress.
            bgDostosowywania.WorkerReportsProgress = true;
            // DoWork runs the adaptation on a thread-pool thread. RunWorkerCompleted comes back on
            // the UI thread, where it saves the outcome and unlocks the form.
            bgDostosowywania.DoWork += BgDostosowywania_DoWork;
            bgDostosowywania.RunWorkerCompleted += BgDostosowywania_RunWorkerCompleted;
            
            // Ręcznie inicjalizuj WebView2, bo naprawiło to problem instalatora
            InitializeWebView2Manually();
        }
        /// <summary>
        /// Set by each of the three WebView2 failure paths: the manual initializer, the
        /// InitializationCompleted event and setting Source. Window_Loaded reads it to skip
        /// navigation and show the fallback text instead.
        /// </summary>
        private bool _webViewInitializationFailed = false;

        /// <summary>
        /// Batch constructor: it does not call InitializeComponent, so no XAML controls are
        /// created. HandleBatchStartup builds and shows MainWindow itself.
        /// </summary>
        public StartWindow(System.Collections.Generic.Dictionary<string, string> args)
        {
            _batchArgs = args;
            try {
                // True only when HandleBatchStartup returns normally. Missing flags, a failed
                // license check or a lack of the All In license all throw and land in the catch.
                UruchomionoWsadowo = HandleBatchStartup();
            } catch (Exception ex) {
                UruchomionoWsadowo = false;
                // The failure is reported through Wsad.ZglosBladKrytyczny together with
                // App.ProfilWsadu and the exception message.
                NexoImporterFakturXML.Wsad.ZglosBladKrytyczny(NexoImporterFakturXML.App.ProfilWsadu, ex.Message, ex);
            }
        }

        /// <summary>
        /// Can be reached from WebView2 callbacks and from the catch of an async method, so it
        /// first checks dispatcher access. Off the UI thread the visibility switch is queued with
        /// BeginInvoke, and the method returns before the switch happens.
        /// </summary>
        private void HideWebViewAndShowFallback()
        {
            // Upewniamy się, że działamy na wątku UI
            if (!webView.CheckAccess())
            {
                webView.Dispatcher.BeginInvoke(new Action(() => 
                {
                    webView.Visibility = Visibility.Hidden;
                    webViewFallbackTextBlock.Visibility = Visibility.Visible;
                }));
            }
            else
            {
                webView.Visibility = Visibility.Hidden;
                webViewFallbackTextBlock.Visibility = Visibility.Visible;
            }
        }
        // Inicjalizuj ręcznie WebView2 -- jest to potrzebne, gdy user nie ma wbudowanego w Windows 
        // Lub używa LTSC edycji Windowsa 10/11
        // Potrzebny jest też do tego WebView2_Admin, bo inaczej dostawałem wyjątki uniemożliwiające korzystania z programu 
        // https://github.com/MicrosoftEdge/WebView2Feedback/issues/1633
        private async void InitializeWebView2Manually()
        {
            try
            {
                // Elevated and normal runs get separate WebView2 user-data folders under
                // SciezkaDoDanych. For example, a non-administrator run uses
                // SciezkaDoDanych\WebView2_Main.
                string podkatalog = UstawieniaGlobalne.IsAdministrator() ? "WebView2_Admin" : "WebView2_Main";
                string folder = Path.Combine(UstawieniaGlobalne.SciezkaDoDanych, podkatalog);
                // CreateDirectory does nothing when the folder already exists.
                Directory.CreateDirectory(folder);
                // A null browser folder makes WebView2 use the installed runtime, while the folder
                // chosen above serves as the user-data folder.
                var env = await Microsoft.Web.WebView2.Core.CoreWebView2Environment.CreateAsync(null, folder);
                // The constructor does not wait for this await, because the method is async void.
                // Any failure here is handled only by the catch below.
                await webView.EnsureCoreWebView2Async(env);
            }
            catch (Exception ex)
            {
                LogManager.Zaloguj("Błąd ręcznej inicjalizacji WebView2: " + ex.Message, true, ex);
                // Recording the failure lets Window_Loaded skip setting Source later.
                _webViewInitializationFailed = true;
                HideWebViewAndShowFallback();
            }
        }

        /// <summary>
        /// Compares the running version with the version reported by ApiZenrilor by removing the
        /// dots and comparing the results as integers. For example, 1.2.3 becomes 123 and 1.3.0
        /// becomes 130; since 123 &lt; 130, the label turns red, gets a "!" and a tooltip naming
        /// the new version. Equal values give green with an up-to-date tooltip. All errors,
        /// including network and parse failures, are swallowed, so the window works without this
        /// information.
        /// </summary>
        private async void PobierzInfoWersji()
        {
            try
            {
                // The web call runs on a thread-pool thread through Task.Run. After the await,
                // execution resumes on the UI thread, so the label can be changed below.
                UstawieniaGlobalne.InfoOWersji = await Task.Run(() => UstawieniaGlobalne.ApiZenrilor.PobierzInfoWersji(UstawieniaGlobalne.Pobierz_DaneDodatku().Symbol));
                // A null first element means no version information came back, and the label stays
                // as it is.
                if (UstawieniaGlobalne.InfoOWersji[0] != null)
                {
                    try
                    {
                        // int.Parse throws on any non-digit left after removing the dots. The
                        // inner catch then leaves the label uncoloured.
                        int wersjaAkt = int.Parse(UstawieniaGlobalne.Wersja.Replace(".", ""));
                        int wersjaSer = int.Parse(UstawieniaGlobalne.InfoOWersji[0].Replace(".", ""));
                        labelWersja.ToolTip = new ToolTip();
                        if (wersjaSer == wersjaAkt)
                        {
                            labelWersja.Foreground = Brushes.DarkGreen;
                            (labelWersja.ToolTip as ToolTip).Content = "Masz aktualna wersję importera";
                        }
                        else if (wersjaAkt < wersjaSer)
                        {
                            labelWersja.Foreground = Brushes.DarkRed;
                            labelWersja.Text = labelWersja.Text + "!";
                            (labelWersja.ToolTip as ToolTip).Content = "Dostępna jest nowsza wersja importera - " + UstawieniaGlobalne.InfoOWersji[0];
                        }
                    }
                    catch { }
                }
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Restores the last session from settings in this order: profile list, connection fields,
        /// saved operator, adapted version and license fields. If adaptation was completed earlier,
        /// it runs the connection test, which fills the database list and operators. It then points
        /// WebView2 at PromoLink unless initialization already failed, runs the administrator-only
        /// adaptation when the window was opened with dostosuj, and finally checks the license
        /// without forcing a server fetch.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            ladujNipy();
            try
            {
                serwerTextBox.Text = Properties.Settings.Default.serwer;
                autentykacjaCheckBox.IsChecked = Properties.Settings.Default.autentykacja;
                userTextBox.Text = Properties.Settings.Default.sqluser;
                hasloTextBox.Password = Properties.Settings.Default.sqlpass;
                podmiotyComboBox.Text = Properties.Settings.Default.podmiot;
                
                // The saved login is matched against either the Login or the Nazwa of each
                // operator. When nothing matches, the current selection is left alone.
                NexoUzytkownik u = userzy.Where(u => u.Login == Properties.Settings.Default.login || u.Nazwa == Properties.Settings.Default.login).FirstOrDefault();
                if (u != null)
                    operatorzyComboBox.SelectedItem = u;
                labelWersjaDostosowana.Content = Properties.Settings.Default.dostosowano_DoWersji;
                textBoxNip.Text = Properties.Settings.Default.nip;
                textBoxKlucz.Text = Properties.Settings.Default.klucz;

                // The connection test also reselects the saved database and loads its version
                // label and operators.
                if (Properties.Settings.Default.dostosowano == true)
                    testButton_Click(null, null);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

            // Inicjalizacja WebView2 (bezpieczne podejście dla deweloperów/użytkowników bez zasobów nie)
            if (!_webViewInitializationFailed)
            {
                try
                {
                    // Navigates only when no earlier WebView2 failure was recorded. An invalid
                    // PromoLink or an exception here switches to the fallback text.
                    webView.Source = new Uri(UstawieniaGlobalne.PromoLink);
                }
                catch (Exception wvex)
                {
                    LogManager.Zaloguj("Błąd podczas ustawiania Source w WebView2: " + wvex.Message, true, wvex);
                    _webViewInitializationFailed = true;
                    HideWebViewAndShowFallback();
                }
            }
            else
            {
                HideWebViewAndShowFallback();
            }

            if (_dostosuj)
            {
                // Adaptation needs administrator rights. The connection test runs first so that
                // podmiotyComboBox and the version label are filled before
                // dostosujButton_Click_ver2 reads them.
                if (UstawieniaGlobalne.IsAdministrator())
                {
                    testButton_Click(null, null);
                    
                    MessageBox.Show("Program został uruchomiony z uprawnieniami administratora. Teraz nastąpi próba dostosowywania.",
                        "Możesz dostosować", MessageBoxButton.OK, MessageBoxImage.Information);
                    // The null sender makes the handler skip ZapiszUstawieniaUI, because the form
                    // was just loaded from settings.
                    dostosujButton_Click_ver2(null, null);
                }
                else
                {
                    MessageBox.Show("Program NIE został uruchomiony z uprawnieniami administratora. Poproś administratora systemu o dostęp na czas dostosowywania.",
                        "Brak uprawnień administratora", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            // A null sender leads to SprawdzLicencje(false), so the cached license may be used
            // instead of a forced server fetch.
            buttonSprawdzLicencje_Click(null, null);
        }

        private void Window_ContentRendered(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Replaces the page with a short offline message only for the five connection-type errors
        /// listed below. Other failed navigations and all successful ones are left untouched.
        /// </summary>
        private void CoreWebView2_NavigationCompleted(object sender, Microsoft.Web.WebView2.Core.CoreWebView2NavigationCompletedEventArgs e)
        {
            if (!e.IsSuccess)
            {
                // Sprawdźmy, czy błąd dotyczy braku internetu (HostNameNotResolved = DNS)
                switch (e.WebErrorStatus)
                {
                    case Microsoft.Web.WebView2.Core.CoreWebView2WebErrorStatus.ConnectionAborted:
                    case Microsoft.Web.WebView2.Core.CoreWebView2WebErrorStatus.HostNameNotResolved:
                    case Microsoft.Web.WebView2.Core.CoreWebView2WebErrorStatus.Timeout:
                    case Microsoft.Web.WebView2.Core.CoreWebView2WebErrorStatus.ConnectionReset:
                    case Microsoft.Web.WebView2.Core.CoreWebView2WebErrorStatus.CannotConnect:
                        // Nadpisujemy stronę prostym HTML-em zamiast okna pop-up
                        try
                        {
                            string html = "<html><body style='font-family: Arial; text-align: center; margin-top: 50px;'>" +
                                          "Brak połączenia z serwerem promocji.<br/>Sprawdź swoje połączenie internetowe." +
                                          "</body></html>";
                            // Any exception here, for example when CoreWebView2 is not available,
                            // is ignored.
                            webView.CoreWebView2.NavigateToString(html);
                        }
                        catch { }
                        break;
                }
            }
        }

        /// <summary>
        /// Marking the event handled stops WebView2 from opening its own popup window. The
        /// requested URI goes to the shell's default handler instead.
        /// </summary>
        private void CoreWebView2_NewWindowRequested(object sender, Microsoft.Web.WebView2.Core.CoreWebView2NewWindowRequestedEventArgs e)
        {
            // Przechwytujemy próbę otwarcia nowego okna, aby uniknąć wbudowanego w EdgeWebView "Strona nie istnieje"
            e.Handled = true;
            try
            {
                // Używamy systemowego przeglądarki
                Process.Start(new ProcessStartInfo(e.Uri) { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show("Nie można otworzyć linku: " + ex.Message);
            }
        }

        #region Ustawienia

        /// <summary>
        /// Clears and refills the list box from nipy in list order, so after adding or removing a
        /// profile, list-box index i is again profile i in all parallel lists.
        /// </summary>
        private void ladujNipy()
        {
            profileListBox.Items.Clear();
            for (int i = 0; i < nipy.Count; ++i)
            {
                profileListBox.Items.Add(nipy[i]);
            }
        }
        /// <summary>
        /// Tworzy obiekt konstruktora ciągu połączenia z formularza
        /// </summary>
        /// <returns></returns>
        private SqlConnectionStringBuilder PobierzDanePolaczeniaSQL()
        {
            // Built fresh from the form on every call, so each query uses whatever is typed at
            // that moment.
            SqlConnectionStringBuilder sPolaczenia = new SqlConnectionStringBuilder();
            sPolaczenia.DataSource = serwerTextBox.Text;
            // With Windows authentication, the user name and password are left out of the
            // connection string entirely.
            if (autentykacjaCheckBox.IsChecked.Value)
                sPolaczenia.IntegratedSecurity = true;
            else
            {
                sPolaczenia.IntegratedSecurity = false;
                sPolaczenia.UserID = userTextBox.Text;
                sPolaczenia.Password = hasloTextBox.Password;
            }
            // The connection is unencrypted and the server certificate is accepted as is.
            // HandleBatchStartup builds its connection string with the same two settings.
            sPolaczenia.TrustServerCertificate = true;
            sPolaczenia.Encrypt = false;
            return sPolaczenia;
        }

        /// <summary>
        /// Opens a connection with the form settings, marks the status, and lists the server's
        /// databases. It keeps only names starting with Nexo_ that are not one of the listed system
        /// databases. For example, a server holding master, tempdb and Nexo_Demo shows only
        /// Nexo_Demo. If the saved database is among them it is reselected; otherwise, when nothing
        /// is selected, the first one is chosen. Any connection error sets the status to not
        /// connected and shows a message.
        /// </summary>
        private void testButton_Click(object sender, RoutedEventArgs e)
        {
            using (SqlConnection polaczenie = new SqlConnection())
            {
                polaczenie.ConnectionString = PobierzDanePolaczeniaSQL().ConnectionString;
                try
                {
                    polaczenie.Open();
                    statusLabel.Content = "Status: Połączony";
                    statusLabel.Foreground = new SolidColorBrush(Colors.DarkGreen);
                    // Clearing the items resets the selection, so the SelectedIndex assignments
                    // below always raise SelectionChanged.
                    podmiotyComboBox.Items.Clear();

                    DataTable schema = polaczenie.GetSchema();
                    // SqlClient's Databases schema collection returns one row per database, with
                    // its name in the database_name column.
                    schema = polaczenie.GetSchema("Databases");
                    foreach (DataRow row in schema.Rows)
                    {
                        string dbName = row.Field<string>("database_name");
                        if (!dbName.Equals("master") && !dbName.Equals("tempdb") && !dbName.Equals("model") && !dbName.Equals("msdb") && !dbName.Equals("InsERT_Launcher") && dbName.StartsWith("Nexo_"))
                        {
                            podmiotyComboBox.Items.Add(dbName);
                        }
                    }
                    if (podmiotyComboBox.Items.Contains(Properties.Settings.Default.podmiot))
                    {
                        // This already runs OnPodmiotyComboBoxChanged through SelectionChanged.
                        // The two calls below then load the version label and operators once more.
                        podmiotyComboBox.SelectedIndex = podmiotyComboBox.Items.IndexOf(Properties.Settings.Default.podmiot);
                        try
                        {
                            labelWersjaWybranegoPodmiotu.Content = WersjaPodmiotu(podmiotyComboBox.Text);
                        }
                        catch (Exception exc)
                        {
                            MessageBox.Show("Błąd podczas pobierania wersji podmiotu nexo: " + exc.Message);
                        }
                        ZaladujLoginyPodmiotu(podmiotyComboBox.Text);
                    }
                    else if(podmiotyComboBox.Items.Count > 0 && podmiotyComboBox.Text == "")
                    {
                        // Picks the first listed database when the saved one is missing and the
                        // combo shows no text.
                        podmiotyComboBox.SelectedIndex = 0;
                        ZaladujLoginyPodmiotu(podmiotyComboBox.Text);
                    }
                }
                catch (Exception ex)
                {
                    statusLabel.Content = "Status: Niepołączony";
                    statusLabel.Foreground = new SolidColorBrush(Colors.DarkRed);
                    MessageBox.Show(ex.Message, "Nie można połączyć", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                // The using block also disposes the connection. This explicit close and dispose
                // ignore any exception.
                try
                {
                    if (polaczenie.State == ConnectionState.Open)
                        polaczenie.Close();
                    polaczenie.Dispose();
                }
                catch (Exception ex)
                {
                }
            }
        }
        /// <summary>
        /// Reads operators that are not hidden and not in the recycle bin (Ukryty=0,
        /// IsInRecycleBin=0), sorted by Nazwa. It rebuilds userzy, binds it so the combo shows
        /// Nazwa and returns Login as SelectedValue, and selects the saved login or else the first
        /// operator. An empty database name does nothing. Any query error is swallowed, and the
        /// combo keeps whatever it showed before.
        /// </summary>
        private void ZaladujLoginyPodmiotu(string podmiot)
        {
            if (podmiot != ""  ) 
            {
                using (SqlConnection polaczenie = new SqlConnection())
                {
                    polaczenie.ConnectionString = PobierzDanePolaczeniaSQL().ConnectionString;
                    try
                    {
                        polaczenie.Open();
                        // A database name cannot be passed as a SQL parameter, so it is
                        // bracket-quoted with each ] doubled. For example, a]b becomes [a]]b].
                        using (SqlCommand polecenie = new SqlCommand("select Login, Nazwa from [" + podmiot.Replace("]", "]]") + "].[ModelDanychContainer].[Uzytkownicy] WHERE Ukryty=0 AND IsInRecycleBin=0 ORDER BY Nazwa", polaczenie))
                        {
                            using (SqlDataAdapter adapter = new SqlDataAdapter(polecenie))
                            {
                                using (DataTable dTable = new DataTable())
                                {
                                    adapter.Fill(dTable);
                                    // ItemsSource is detached before userzy is replaced, so the
                                    // combo never shows the old list mixed with the new one.
                                    operatorzyComboBox.ItemsSource = null;
                                    userzy = new List<NexoUzytkownik>();
                                    for (int counter = 0; counter < dTable.Rows.Count; counter++)
                                    {
                                        userzy.Add(new NexoUzytkownik(dTable.Rows[counter]["Login"].ToString(), dTable.Rows[counter]["Nazwa"].ToString()));
                                    }
                                    operatorzyComboBox.ItemsSource = userzy;
                                    operatorzyComboBox.DisplayMemberPath = "Nazwa";
                                    operatorzyComboBox.SelectedValuePath = "Login";
                                    
                                    // First-operator default, overridden just below when the saved
                                    // login exists in this database.
                                    if (operatorzyComboBox.Items.Count > 0)
                                        operatorzyComboBox.SelectedIndex = 0;

                                    // Unlike Window_Loaded, this match compares only Login, the
                                    // value ZapiszUstawieniaUI stores.
                                    NexoUzytkownik u = userzy.Where(u => u.Login == Properties.Settings.Default.login).FirstOrDefault();
                                    if (u != null)
                                        operatorzyComboBox.SelectedItem = u;
                                }
                            }

                        }
                    }
                    catch (Exception ex)
                    {
                    }
                    finally
                    {
                        if (polaczenie.State == ConnectionState.Open)
                            polaczenie.Close();
                    }
                }
            }
        }
        /// <summary>
        /// Zdarzenie zmiany zaznaczonego rekordu w comboboxie podmiotu - powinno aktualizować comboboxa operatorów.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnPodmiotyComboBoxChanged(object sender, SelectionChangedEventArgs e)
        {
            // Stays empty when the event only removed items, as when testButton_Click clears the
            // list. ZaladujLoginyPodmiotu then returns without doing anything.
            string selectedTest = "";
            if (e.AddedItems.Count > 0)
            { 
                selectedTest = e.AddedItems[0] as string;
                try
                {
                    // WersjaPodmiotu clears operatorzyComboBox.ItemsSource as a side effect, so it
                    // has to run before ZaladujLoginyPodmiotu refills the list.
                    labelWersjaWybranegoPodmiotu.Content = WersjaPodmiotu(selectedTest);
                }
                catch (Exception exc)
                {
                    MessageBox.Show("Błąd podczas pobierania wersji podmiotu nexo: " + exc.Message);
                }
            }
            ZaladujLoginyPodmiotu(selectedTest);
        }

        /// <summary>
        /// Launching requires a completed adaptation. The handler rechecks the license, warns if
        /// the selected database's version no longer contains the adapted version, and enforces
        /// MinimalnaWersjaNexo. It needs an operator and asks for confirmation in demo mode. It
        /// then stores the connection in DanePolaczeniaZeStartu, saves the form, hides this window
        /// and shows MainWindow modally. Without adaptation it shows the four-step setup
        /// instructions instead.
        /// </summary>
        private void uruchomButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (Properties.Settings.Default.dostosowano == true)
                {
                        // Runs SprawdzLicencje(false), so demo matches the current NIP and key
                        // before it is read below.
                        buttonSprawdzLicencje_Click(null, null);
                        MessageBoxResult wynik = MessageBoxResult.Yes;
                        if (Properties.Settings.Default.dostosowano_DoWersji != null && Properties.Settings.Default.dostosowano_DoWersji != "")
                        {
                            if (!labelWersjaWybranegoPodmiotu.Content.ToString().Contains(Properties.Settings.Default.dostosowano_DoWersji))
                            {
                                wynik = MessageBox.Show("Wersja wybranego podmiotu różni się od wersji, do której dostosowany jest Importer.\n\nAby dostosować program do wybranej wersji użyj przycisku \"Dostosuj do wersji podmiotu\".\n\nCzy na pewno chcesz kontynuować uruchamianie?", "Uwaga", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                            }
                        }
                        if (wynik == MessageBoxResult.Yes)
                        {
                            // The version comes from labelWersjaWybranegoPodmiotu. If the label
                            // cannot be parsed, such as (nie wybrano), the check passes and launch
                            // goes ahead.
                            if (WersjaNexoNowszaNiz(MinimalnaWersjaNexo))
                            {
                                // SelectedValue is the operator's Login, because SelectedValuePath
                                // is set to Login in ZaladujLoginyPodmiotu.
                                if (operatorzyComboBox.SelectedValue.ToString() != "") 
                                {
                                    // Asks for confirmation only in demo mode. With a valid
                                    // license the condition is true through demo == false, and no
                                    // dialog appears.
                                    if ((demo && MessageBox.Show("Brak ważnej licencji. Program zostanie uruchomiony w wersji demo. Czy chcesz kontynuować?", "Czy uruchomić demo?", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes) || demo == false)
                                    {
                                        loadW = new LoadingWindow();
                                        loadW.KomunikatLabel.Content = "Uruchamianie Subiekta nexo PRO.";
                                        loadW.ProgressBar.Visibility = System.Windows.Visibility.Hidden;
                                        loadW.Show();
                                        try
                                        {
                                            // The connection, operator login and operator password
                                            // are stored before MainWindow is created. MainWindow
                                            // itself receives only the demo flag, NIP, database
                                            // name and version label.
                                            DanePolaczeniaZeStartu.Ustaw(serwerTextBox.Text, podmiotyComboBox.Text, operatorzyComboBox.SelectedValue.ToString(), hasloOpTextBox.Password, autentykacjaCheckBox.IsChecked.Value, userTextBox.Text, hasloTextBox.Password);
                                            ZapiszUstawieniaUI();
                                            // From this point on, dostosujButton_Click_ver2
                                            // refuses to adapt until the program is restarted.
                                            uruchomBylKlikniety = true;
                                            var mainWindow = new MainWindow(demo, textBoxNip.Text, podmiotyComboBox.Text, labelWersjaWybranegoPodmiotu.Content.ToString());
                                            this.Hide();
                                            loadW.Hide();
                                            // ShowDialog blocks here until MainWindow closes, with
                                            // this window still hidden.
                                            mainWindow.ShowDialog();
                                        }
                                        catch (Exception ex)
                                        {
                                            loadW.Hide();
                                            System.Windows.MessageBox.Show(ex.Message, "Błąd uruchomienia nexo pro", MessageBoxButton.OK, MessageBoxImage.Error);
                                        }
                                    }
                                    // Runs whether or not the demo prompt was accepted, so the
                                    // loading window never stays open.
                                    loadW.Close();
                                }
                            }
                            else
                            {
                                // The "0" format prints 62.0M as 62. The outer catch shows this
                                // message in the launch-error box.
                                throw new Exception("Moduł przeznaczony jest do współpracy z nexo w wersji od " + MinimalnaWersjaNexo.ToString("0") + ". Należy zaktualizować nexo lub pobrać starszą wersję modułu.");
                            }
                        }
                }
                else
                {
                    MessageBox.Show("To Twoje pierwsze uruchomienie, więc musisz dostosować importer do wersji nexo. Zrobisz to następujaco:\n\n1. Ustaw parametry połączenia z serwerem bazy danych (takie same, jak przy uruchamianiu nexo).\n2. Naciśnij przycisk \"Testuj połączenie\", by sprawdzić poprawność parametrów.\n3. Wybierz podmiot, do którego importer ma się podłączyć.\n4. Naciśnij przycisk \"Dostosuj do wersji podmiotu\", aby dostosować program do Twojej wersji nexo.\n\nPo tej operacji będziesz mógł już korzystać z programu.", "Dostosuj program do nexo", MessageBoxButton.OK, MessageBoxImage.Information);
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show("Błąd podczas uruchamiania:\n\n" + ex.Message, "Błąd uruchamiania", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Copies the form into the single-session settings, not into the profile lists, and saves
        /// them. The ?. stores null for an empty database or operator selection instead of
        /// throwing. Any error is ignored.
        /// </summary>
        private void ZapiszUstawieniaUI()
        {
            try
            {
                Properties.Settings.Default.serwer = serwerTextBox.Text;
                Properties.Settings.Default.autentykacja = autentykacjaCheckBox.IsChecked.Value;
                Properties.Settings.Default.sqluser = userTextBox.Text;
                Properties.Settings.Default.sqlpass = hasloTextBox.Password;
                Properties.Settings.Default.podmiot = podmiotyComboBox.SelectedValue?.ToString();
                Properties.Settings.Default.login = operatorzyComboBox.SelectedValue?.ToString();
                Properties.Settings.Default.nip = textBoxNip.Text;
                Properties.Settings.Default.klucz = textBoxKlucz.Text;

                Properties.Settings.Default.Save();
                Properties.Settings.Default.Upgrade();
            }
            catch (Exception ex)
            {
            }
        }

        private void anulujButton_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Application.Current.Shutdown();
        }

        /// <summary>
        /// Loads profile i from the parallel lists into the form. SelectedIndex is -1 while
        /// ladujNipy clears the list, and that case is skipped. The database and operator are set
        /// by text, and the license is rechecked without forcing a server fetch.
        /// </summary>
        private void profileListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (profileListBox.SelectedIndex > -1)
            {
                serwerTextBox.Text = serwery[profileListBox.SelectedIndex];
                // "T" sets Windows authentication; any other value, including an empty element,
                // clears it.
                autentykacjaCheckBox.IsChecked = autentykacje[profileListBox.SelectedIndex] == "T" ? true : false;
                userTextBox.Text = sqlusery[profileListBox.SelectedIndex];
                hasloTextBox.Password = sqlpassy[profileListBox.SelectedIndex];
                podmiotyComboBox.Text = podmioty[profileListBox.SelectedIndex];
                operatorzyComboBox.Text = loginy[profileListBox.SelectedIndex];
                textBoxNip.Text = nipy[profileListBox.SelectedIndex];
                textBoxKlucz.Text = klucze[profileListBox.SelectedIndex];

                buttonSprawdzLicencje_Click(null, null);
            }
        }

        /// <summary>
        /// Appends the current form as a new profile to each of the eight lists, writes each list
        /// back as a ';'-joined string, saves, and refreshes the list box. There is no duplicate
        /// check, so adding the same form twice gives two identical profiles. The operator is
        /// stored as the combo's displayed Nazwa.
        /// </summary>
        private void dodajButton_Click(object sender, RoutedEventArgs e)
        {
            serwery.Add(serwerTextBox.Text);
            Properties.Settings.Default.serwery = String.Join(";", serwery.ToArray());
            sqlusery.Add(userTextBox.Text);
            Properties.Settings.Default.sqlusery = String.Join(";", sqlusery.ToArray());
            sqlpassy.Add(hasloTextBox.Password);
            Properties.Settings.Default.sqlpassy = String.Join(";", sqlpassy.ToArray());
            podmioty.Add(podmiotyComboBox.Text);
            Properties.Settings.Default.podmioty = String.Join(";", podmioty.ToArray());
            loginy.Add(operatorzyComboBox.Text);
            Properties.Settings.Default.loginy = String.Join(";", loginy.ToArray());
            nipy.Add(textBoxNip.Text);
            Properties.Settings.Default.nipy = String.Join(";", nipy.ToArray());
            klucze.Add(textBoxKlucz.Text);
            Properties.Settings.Default.klucze = String.Join(";", klucze.ToArray());
            // Authentication is stored as "T" or "N", the same values
            // profileListBox_SelectionChanged reads.
            if (autentykacjaCheckBox.IsChecked == true)
                autentykacje.Add("T");
            else
                autentykacje.Add("N");
            Properties.Settings.Default.autentykacje = String.Join(";", autentykacje.ToArray());

            Properties.Settings.Default.Save();
            Properties.Settings.Default.Upgrade();
            ladujNipy();
        }

        /// <summary>
        /// Removes element SelectedIndex from every list. SelectedIndex stays the same across all
        /// eight removals because ladujNipy, which clears the list box and resets the selection,
        /// runs only at the end.
        /// </summary>
        private void usunButton_Click(object sender, RoutedEventArgs e)
        {
            if (profileListBox.SelectedIndex > -1) 
            {
                MessageBoxResult messageBoxResult = MessageBox.Show("Czy na pewno chcesz usunąć profil " + profileListBox.SelectedItem + "?", "Czy usunąć?", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                if (messageBoxResult == MessageBoxResult.Yes)
                {
                    serwery.RemoveAt(profileListBox.SelectedIndex);
                    Properties.Settings.Default.serwery = String.Join(";", serwery.ToArray());
                    sqlusery.RemoveAt(profileListBox.SelectedIndex);
                    Properties.Settings.Default.sqlusery = String.Join(";", sqlusery.ToArray());
                    sqlpassy.RemoveAt(profileListBox.SelectedIndex);
                    Properties.Settings.Default.sqlpassy = String.Join(";", sqlpassy.ToArray());
                    podmioty.RemoveAt(profileListBox.SelectedIndex);
                    Properties.Settings.Default.podmioty = String.Join(";", podmioty.ToArray());
                    loginy.RemoveAt(profileListBox.SelectedIndex);
                    Properties.Settings.Default.loginy = String.Join(";", loginy.ToArray());
                    nipy.RemoveAt(profileListBox.SelectedIndex);
                    Properties.Settings.Default.nipy = String.Join(";", nipy.ToArray());
                    klucze.RemoveAt(profileListBox.SelectedIndex);
                    Properties.Settings.Default.klucze = String.Join(";", klucze.ToArray());
                    autentykacje.RemoveAt(profileListBox.SelectedIndex);
                    Properties.Settings.Default.autentykacje = String.Join(";", autentykacje.ToArray());

                    Properties.Settings.Default.Save();
                    Properties.Settings.Default.Upgrade();
                    ladujNipy();
                }
            }
        }

        /// <summary>
        /// With Windows authentication the SQL user and password are not used, so their fields are
        /// disabled. UI_ZmienStan(true) re-enables them regardless of this checkbox.
        /// </summary>
        private void autentykacjaCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            userTextBox.IsEnabled = false;
            hasloTextBox.IsEnabled = false;
        }

        private void autentykacjaCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            userTextBox.IsEnabled = true;
            hasloTextBox.IsEnabled = true;
        }
        #endregion

        /// <summary>
        /// Obsługa przycisku Dostosuj - sprawdzanie uprawnień, puszczanie wątku dostosowującego lub elevacja procesu w celu uzyskania uprawnień administratora.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dostosujButton_Click_ver2(object sender, RoutedEventArgs e)
        {
            // Only a real click, with a non-null sender, saves the form first. The call from
            // Window_Loaded skips that step.
            if(sender != null)
                ZapiszUstawieniaUI();

            if (uruchomBylKlikniety == true)
            {
                System.Windows.MessageBox.Show("Nastąpiła próba uruchomienia nexo, więc przed próbą dostosowania, należy uruchomić program ponownie.", "Uruchom ponownie", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            else 
            {
                try
                {
                    // Elevated path: lock the form, capture the NIP and the target version on the
                    // UI thread, hook up progress reporting, store the connection and start the
                    // worker.
                    if (UstawieniaGlobalne.IsAdministrator())
                    {
                        UI_ZmienStan(false);
                        nipLicencji = textBoxNip.Text;
                        // The target is the full four-part version read from the selected
                        // database, in the same form as labelWersjaWybranegoPodmiotu.
                        Dostosowywacz2.PorzadanaWersja = WersjaPodmiotu(podmiotyComboBox.Text);
                        Dostosowywacz2.OnPostepPrac += Dostosowywanie_OnPostepPrac;
                        DanePolaczeniaZeStartu.Ustaw(serwerTextBox.Text, podmiotyComboBox.Text, operatorzyComboBox.SelectedValue?.ToString(), hasloOpTextBox.Password, autentykacjaCheckBox.IsChecked.Value, userTextBox.Text, hasloTextBox.Password);
                        bgDostosowywania.RunWorkerAsync();
                    }
                    else
                    {
                        // Non-elevated path: dostosowano is saved as true together with the
                        // database version before ElevateApp. On the next start, Window_Loaded
                        // therefore runs the connection test and uruchomButton_Click treats the
                        // program as adapted.
                        MessageBox.Show("Do uruchomienia tej funkcji potrzebne są uprawnienia administratora systemu Windows.\n\nProgram uruchomi się teraz ponownie z żądaniem uprawnień administratora");
                        try
                        {
                            Properties.Settings.Default.dostosowano = true;
                            try
                            {
                                Properties.Settings.Default.dostosowano_DoWersji = WersjaPodmiotu(podmiotyComboBox.Text);
                                labelWersjaDostosowana.Content = Properties.Settings.Default.dostosowano_DoWersji;
                            }
                            catch (Exception) { }
                            
                            Properties.Settings.Default.Save();
                            Properties.Settings.Default.Upgrade();
                        }
                        catch { }
                        UstawieniaGlobalne.ElevateApp();
                    }
                }
                catch (Exception ex)
                {
                    // On any error the flag is saved as false, so uruchomButton_Click shows the
                    // setup instructions instead of launching.
                    try
                    {
                        Properties.Settings.Default.dostosowano = false;
                        try
                        {
                            Properties.Settings.Default.dostosowano_DoWersji = WersjaPodmiotu(podmiotyComboBox.Text);
                            labelWersjaDostosowana.Content = Properties.Settings.Default.dostosowano_DoWersji;
                        }
                        catch (Exception) { }

                        Properties.Settings.Default.Save();
                        Properties.Settings.Default.Upgrade();
                    }
                    catch { }
                    MessageBox.Show(ex.Message, "Błąd", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
        }

        /// <summary>
        /// Uruchamia dostosowanie w wątku tła
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BgDostosowywania_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // Runs on a thread-pool thread and reads only DanePolaczeniaZeStartu, which was
                // set on the UI thread before RunWorkerAsync.
                Dostosowywacz2.Dostosuj(Process.GetCurrentProcess().ProcessName, DanePolaczeniaZeStartu.Baza, DanePolaczeniaZeStartu.Serwer, DanePolaczeniaZeStartu.BazaUser, DanePolaczeniaZeStartu.BazaPassword, DanePolaczeniaZeStartu.Autentykacja);
                // A non-empty BladDostosowywania is sent to ApiZenrilor.WyslijLog with the add-on
                // symbol, NIP and version. The worker still finishes without an exception in that
                // case.
                if (Dostosowywacz2.BladDostosowywania != "")
                    UstawieniaGlobalne.ApiZenrilor.WyslijLog(UstawieniaGlobalne.Pobierz_DaneDodatku().Symbol, nipLicencji, UstawieniaGlobalne.Pobierz_DaneDodatku().Wersja, "", "dostosowywacz", Dostosowywacz2.BladDostosowywania);
            }
            catch (Exception ex)
            {
                // Rethrowing lets BackgroundWorker hand the exception to RunWorkerCompleted as
                // e.Error.
                throw;
            }
        }

        /// <summary>
        /// Runs on the UI thread after the worker ends. dostosowano becomes true whenever the
        /// worker raised no exception, even if BladDostosowywania or BledyPobierania are set. The
        /// handler then shows the outcome, unlocks the form, and reloads the version label and
        /// operators.
        /// </summary>
        private void BgDostosowywania_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                Properties.Settings.Default.dostosowano = e.Error == null;
                try
                {
                    Properties.Settings.Default.dostosowano_DoWersji = WersjaPodmiotu(podmiotyComboBox.Text);
                    labelWersjaDostosowana.Content = Properties.Settings.Default.dostosowano_DoWersji;
                }
                catch (Exception) { }

                Properties.Settings.Default.Save();
                Properties.Settings.Default.Upgrade();
            }
            catch { }

            try
            {
                // Outcomes are reported in this order: worker exception first, then package
                // download errors, then BladDostosowywania, and success only when both error
                // strings are empty.
                if (e.Error != null)
                    throw new Exception(e.Error.Message, e.Error);
                if (Dostosowywacz2.BledyPobierania != "") {
                    throw new Exception("Nie udało pobrać niektórych pakietów podmiotu nexo: " + Dostosowywacz2.BledyPobierania + "\n\nSprawdź, czy program posiada dostęp do tej ścieżki i nie jest używany przez inny proces.");
                }
                if (Dostosowywacz2.BladDostosowywania == "" && Dostosowywacz2.BledyPobierania == "")
                {
                    MessageBox.Show("Wygląda na to, że dostosowano poprawnie", "Dostosowano", MessageBoxButton.OK, MessageBoxImage.Information);
                }
                else 
                {
                    MessageBox.Show("Wystąpił błąd podczas dostosowywania: " + Dostosowywacz2.BladDostosowywania, "Błąd dostosowywania", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Wystąpił błąd podczas dostosowywania: " + ex.Message, "Błąd dostosowywania", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            // Runs after every outcome, because each message path above is caught.
            UI_ZmienStan(true);
            try
            {
                // WersjaPodmiotu clears the operator combo, so ZaladujLoginyPodmiotu must follow
                // it.
                labelWersjaWybranegoPodmiotu.Content = WersjaPodmiotu(podmiotyComboBox.Text);
            }
            catch (Exception exc)
            {
                MessageBox.Show("Błąd podczas pobierania wersji podmiotu nexo: " + exc.Message);
            }
            ZaladujLoginyPodmiotu(podmiotyComboBox.Text);
        }

        /// <summary>
        /// Zwraca string z informacją o wersji podmiotu podanym jako argument
        /// </summary>
        /// <param name="podmiot">string z nazwą bazy danych podmiotu</param>
        /// <returns></returns>
        private string WersjaPodmiotu(string podmiot)
        {
            // Returned unchanged when no database is given or the query fails, so the caller gets
            // the placeholder text rather than an exception from the query.
            string ver = "(nie wybrano)";
            if (podmiot != "")
            {
                using (SqlConnection polaczenie = new SqlConnection())
                {
                    polaczenie.ConnectionString = PobierzDanePolaczeniaSQL().ConnectionString;
                    try
                    {
                        polaczenie.Open();
                        // Same bracket quoting as in ZaladujLoginyPodmiotu, with each ] doubled.
                        using (SqlCommand polecenie = new SqlCommand("select VersionMajor, VersionMinor, VersionBuild, VersionRevision  from [" + podmiot.Replace("]", "]]") + "].[InsLauncher].[InstalledProducts]", polaczenie))
                        {
                            using (SqlDataAdapter adapter = new SqlDataAdapter(polecenie))
                            {
                                using (DataTable dTable = new DataTable())
                                {
                                    adapter.Fill(dTable);
                                    // Clears operatorzyComboBox as a side effect. Callers that
                                    // need the operators call ZaladujLoginyPodmiotu afterwards.
                                    operatorzyComboBox.ItemsSource = null;
                                    for (int counter = 0; counter < dTable.Rows.Count; counter++)
                                    {
                                        ver = dTable.Rows[counter]["VersionMajor"].ToString() + "." + dTable.Rows[counter]["VersionMinor"].ToString() + "." + dTable.Rows[counter]["VersionBuild"].ToString() + "." + dTable.Rows[counter]["VersionRevision"].ToString();
                                    }
                                }
                            }

                        }
                    }
                    catch (Exception ex)
                    {
                    }
                    finally
                    {
                        if (polaczenie.State == ConnectionState.Open)
                            polaczenie.Close();
                    }
                }
            }
            return ver;
        }

        /// <summary>
        /// Blokuje przyciski w oknie
        /// </summary>
        /// <param name="stan"></param>
        private void UI_ZmienStan(bool stan)
        {
            // Called with false before adaptation starts and with true when it ends. A true call
            // also re-enables the SQL user and password fields, whatever the Windows
            // authentication checkbox shows.
            uruchomButton.IsEnabled = stan;
            anulujButton.IsEnabled = stan;
            testButton.IsEnabled = stan;
            hasloOpTextBox.IsEnabled = stan;
            hasloTextBox.IsEnabled = stan;
            textBoxKlucz.IsEnabled = stan;
            textBoxNip.IsEnabled = stan;
            serwerTextBox.IsEnabled = stan;
            userTextBox.IsEnabled = stan;
            dodajButton.IsEnabled = stan;
            usunButton.IsEnabled = stan;
            autentykacjaCheckBox.IsEnabled = stan;
            buttonSprawdzLicencje.IsEnabled = stan;
            dostosujButton.IsEnabled = stan;
            podmiotyComboBox.IsEnabled = stan;
            operatorzyComboBox.IsEnabled = stan;
        }

        /// <summary>
        /// Funkcja reagująca na postęp prac dostosowywacza - ustawia wartość progressbara.
        /// </summary>
        /// <param name="idx">Aktualna operacja</param>
        /// <param name="suma">Ilość wszystkich operacji</param>
        private void Dostosowywanie_OnPostepPrac(int idx, int suma, string? opis = null)
        {
            // Uses integer percent. For example, idx 3 of suma 8 gives 300/8 = 37. suma 0 is
            // skipped to avoid dividing by zero, and results above 100 are ignored. The event
            // comes from the worker thread, so the update is queued to the UI dispatcher at Render
            // priority.
            if (suma > 0 && idx * 100 / suma <= 100)
            {
                Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Render, new System.Action(() => { progressBar.Value = idx * 100 / suma; }));
            }
        }

        /// <summary>
        /// Sprawdza tylko licencje - startuje gdy kliknięty przycisk "Sprawdź licencję" lub przy zapisywaniu ustawień
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonSprawdzLicencje_Click(object sender, RoutedEventArgs e)
        {
            // Resets all four labels to a neutral state before the check.
            labelStatusLicencji.Content = "Sprawdzanie licencji...";
            labelStatusLicencjiDo.Content = "";
            labelStatusLicencjiAllIn.Content = "Brak";
            labelStatusLicencjiDoAllIn.Content = "---";
            // A key of demo, in any case, skips the server entirely and leaves the demo field at
            // its previous value.
            if (textBoxKlucz.Text.ToLower() != "demo")
            {
                labelStatusLicencji.Foreground = System.Windows.Media.Brushes.DarkRed;
                labelStatusLicencjiDo.Foreground = System.Windows.Media.Brushes.DarkRed;
                labelStatusLicencjiAllIn.Foreground = System.Windows.Media.Brushes.DarkRed;
                labelStatusLicencjiDoAllIn.Foreground = System.Windows.Media.Brushes.DarkRed;
                // Jeżeli kliknięty przycisk "Sprawdź licencję", to wymuszamy pobranie licencji z serwera
                if (sender == null)
                    SprawdzLicencje(false);
                else
                    SprawdzLicencje(true);
            }
            else
            {
                labelStatusLicencji.Content = "DEMO";
                labelStatusLicencjiDo.Content = "";
                labelStatusLicencji.Foreground = System.Windows.Media.Brushes.DarkGreen;
                labelStatusLicencjiDo.Foreground = System.Windows.Media.Brushes.DarkGreen;
                labelStatusLicencjiAllIn.Foreground = System.Windows.Media.Brushes.DarkGreen;
                labelStatusLicencjiDoAllIn.Foreground = System.Windows.Media.Brushes.DarkGreen;
            }
            try
            {
                // NIP and key are saved after every check, whatever the result.
                Properties.Settings.Default.nip = textBoxNip.Text;
                Properties.Settings.Default.klucz = textBoxKlucz.Text;
                Properties.Settings.Default.Save();
            }
            catch { }
        }
        /// <summary>
        /// Sets demo to true first and clears it only when the returned key equals the entered key
        /// without spaces, WaznaDo is not before DataDzis, and the license is not blocked. The All
        /// In license is fetched only in that case and shown separately; it never affects demo. Any
        /// exception from the main fetch shows two connection-error messages.
        /// </summary>
        private void SprawdzLicencje(bool wymusPobranieZSerwera)
        {
            demo = true;
            // Pobieramy licencje
            try
            {
                // Spaces are removed, so ABCD 1234 becomes ABCD1234. That form is stored globally
                // and compared with the returned key.
                string podanyKluczZPol = textBoxKlucz.Text.Replace(" ","");
                UstawieniaGlobalne.PodanyKlucz = podanyKluczZPol;
                string formatDaty = "dd-MM-yyyy";
                ApiNexoDodatki.Licencja pobranaLicencja = UstawieniaGlobalne.ApiZenrilor.PobierzLicencjeNexo(textBoxNip.Text, UstawieniaGlobalne.Pobierz_DaneDodatku().Symbol, podanyKluczZPol, wymusPobranieZSerwera);
                // An empty or null key in the reply means there is no license for this NIP and
                // add-on symbol.
                if (pobranaLicencja.Klucz != "" && pobranaLicencja.Klucz != null)
                {
                    if (pobranaLicencja.Klucz == podanyKluczZPol)
                    {
                        // Expiry is judged against DataDzis from the license reply, not against
                        // the local clock.
                        if (pobranaLicencja.WaznaDo >= pobranaLicencja.DataDzis)
                        {
                            if (!pobranaLicencja.Zablokowana)
                            {
                                labelStatusLicencji.Content = "Aktywna";
                                if (pobranaLicencja.CzyBezterminowa)
                                    labelStatusLicencjiDo.Content = "dożywotnio";
                                else
                                    labelStatusLicencjiDo.Content = "do " + pobranaLicencja.WaznaDo.ToString(formatDaty);
                                demo = false;
                                labelStatusLicencji.Foreground = System.Windows.Media.Brushes.DarkGreen;
                                labelStatusLicencjiDo.Foreground = System.Windows.Media.Brushes.DarkGreen;

                                ApiNexoDodatki.Licencja pobranaLicencjaAllIn = null;
                                try
                                {
                                    pobranaLicencjaAllIn = UstawieniaGlobalne.ApiZenrilor.PobierzLicencjeAllInNexo(textBoxNip.Text, wymusPobranieZSerwera);
                                }
                                catch (Exception) { }
                                // All In errors are swallowed. The labels then keep Brak and ---,
                                // in red.
                                if (pobranaLicencjaAllIn != null && !String.IsNullOrWhiteSpace(pobranaLicencjaAllIn.Klucz))
                                {
                                    if (pobranaLicencjaAllIn.WaznaDo >= pobranaLicencjaAllIn.DataDzis && pobranaLicencjaAllIn.Zablokowana == false)
                                    {
                                        labelStatusLicencjiAllIn.Content = "Aktywna";
                                        labelStatusLicencjiDoAllIn.Content = "do " + pobranaLicencjaAllIn.WaznaDo.ToString(formatDaty);
                                        labelStatusLicencjiAllIn.Foreground = System.Windows.Media.Brushes.DarkGreen;
                                        labelStatusLicencjiDoAllIn.Foreground = System.Windows.Media.Brushes.DarkGreen;
                                    }
                                    else if (pobranaLicencjaAllIn.WaznaDo < pobranaLicencjaAllIn.DataDzis)
                                    {
                                        labelStatusLicencjiAllIn.Content = "Wygasła";
                                        labelStatusLicencjiDoAllIn.Content = pobranaLicencjaAllIn.WaznaDo.ToString(formatDaty);
                                    }
                                    else if (pobranaLicencjaAllIn.Zablokowana == true)
                                    {
                                        // Shows "Zablokowana:" with a colon only when a reason
                                        // follows in the second label.
                                        labelStatusLicencjiAllIn.Content = pobranaLicencjaAllIn.ZablokowanaPowod != "" ? "Zablokowana:" : "Zablokowana";
                                        labelStatusLicencjiDoAllIn.Content = pobranaLicencjaAllIn.ZablokowanaPowod;
                                    }
                                    
                                }
                            }
                            else
                            {
                                labelStatusLicencji.Content = pobranaLicencja.ZablokowanaPowod != "" ? "Zablokowana:" : "Zablokowana";
                                labelStatusLicencjiDo.Content = pobranaLicencja.ZablokowanaPowod;
                                demo = true;
                                labelStatusLicencjiDo.ToolTip = pobranaLicencja.ZablokowanaPowod;
                            }
                        }
                        else
                        {
                            labelStatusLicencji.Content = "Wygasła";
                            labelStatusLicencjiDo.Content = pobranaLicencja.WaznaDo.ToString(formatDaty);
                        }
                    }
                    else if (pobranaLicencja.Klucz != podanyKluczZPol && pobranaLicencja.WaznaDo >= pobranaLicencja.DataDzis)
                    {
                        labelStatusLicencji.Content = "Błędny klucz";
                        labelStatusLicencjiDo.Content = "";
                    }
                    else
                    {
                        labelStatusLicencji.Content = "Błąd licencji";
                        labelStatusLicencjiDo.Content = "";
                    }
                }
                else
                {
                    labelStatusLicencji.Content = "Brak takiej licencji";
                    labelStatusLicencjiDo.Content = "";
                    MessageBox.Show("Nie odnaleziono takiej licencji.\n\nJeżeli zakupiłeś klucz, to być może wpisujesz klucz z innego dodatku." +
                        "Czyli np. klucz z importera towarów wpisywany w programie do importu dokumentu, albo klucz zakupiony dla dodatku pod Subiekta GT, a uruchamiany na dodatku dla wersji nexo.",
                        "Brak takiej licencji", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
            catch (Exception ex)
            {
                labelStatusLicencji.Content = "Błąd pobrania licencji";
                labelStatusLicencjiDo.Content = "";
                MessageBox.Show("Program nie mógł połączyć się z serwerem licencji.\n\nSprawdź połączenie z internetem.\n\n" +
                    "Niektóre firewalle lub antywirusy mogą blokować połączenie z serwerem licencji. Czasem przez zaawansowane konfiguracje sieci (np. proxy) również nie udaje "+
                    "się ustanowić połączenia. Należy wtedy skontaktować się z administratorem sieci lokalnej lub dostawcą internetu.", "Brak połączenia", MessageBoxButton.OK, MessageBoxImage.Warning);
                MessageBox.Show("Szczegóły błędu podczas pobierania licencji:\n\n" + ex.Message, "Szczegóły błędu", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void Hyperlink_RequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri) { UseShellExecute = true });
                e.Handled = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Ignores the clicked link's own address and always opens UstawieniaGlobalne.LinkPobierz.
        /// </summary>
        private void Hyperlink_RequestNavigatePobierz(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start(new ProcessStartInfo(UstawieniaGlobalne.LinkPobierz) { UseShellExecute = true });
                e.Handled = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Ends the whole process with exit code 0 as soon as this window starts closing,
            // regardless of any other open window.
            Environment.Exit(0);
        }

        private void textBoxNip_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Enter in the NIP field checks the license with a null sender, so the server fetch is
            // not forced.
            if(e.Key == System.Windows.Input.Key.Enter)
                buttonSprawdzLicencje_Click(null, null);
        }

        private void podmiotyComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Uses the combo's Text rather than the event's AddedItems to pick the database.
            ZaladujLoginyPodmiotu(podmiotyComboBox.Text);
        }

        /// <summary>
        /// Returns true when the major.minor version in the label is at least the minimum. For
        /// example, 62.1 &gt;= 62.0 passes. Any parse error, such as from (nie wybrano), also
        /// returns true, so an unknown version does not block launch.
        /// </summary>
        private bool WersjaNexoNowszaNiz(decimal wersjaMinimalna)
        {
            try
            {
                var wersjaNexo = WyciagnijWersjeNexoZeStringa(labelWersjaWybranegoPodmiotu.Content.ToString());
                if (wersjaNexo >= wersjaMinimalna)
                    return true;
                return false;
            }
            catch (Exception ex)
            {
                return true;
            }
        }

        private decimal WyciagnijWersjeNexoZeStringa(string wersja)
        {
            int p1 = int.Parse(wersja.Substring(0, wersja.IndexOf(".")));
            int p2 = int.Parse(wersja.Substring(wersja.IndexOf("."), 2).Replace(".", ""));
            return (decimal)p1 + decimal.Divide(p2, 10);
        }
    }
}
