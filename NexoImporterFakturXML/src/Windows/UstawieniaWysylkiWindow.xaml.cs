/*
 * Dialog for editing SMTP notification settings. Window_Loaded reads the file into one
 * SmtpSettings instance, and LoadSettingsToUi copies it into the controls. SaveSettingsFromUi
 * copies the controls back into that same instance. The test button sends from these in-memory
 * values without writing the file. Only the save button persists them and closes with DialogResult
 * true.
 */
using System;
using System.Diagnostics.Eventing.Reader;
using System.Windows;
using System.Windows.Controls;

namespace NexoImporterFakturXML
{
    public partial class UstawieniaWysylkiWindow : Window
    {
        private readonly SmtpSettingsManager _settingsManager;
        private SmtpSettings _settings;

        public UstawieniaWysylkiWindow(SmtpSettingsManager settingsManager)
        {
            InitializeComponent();
            _settingsManager = settingsManager;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Every handler uses _settings, which stays null until this load runs.
            _settings = _settingsManager.Load();
            LoadSettingsToUi();
            // Przyciski zawsze klikalne — uzupełnienie danych SMTP nie może wymagać restartu programu
            btnTest.IsEnabled = true;
        }

        private void LoadSettingsToUi()
        {
            chkIsEnabled.IsChecked = _settings.IsEnabled;
            rbTylkoBledy.IsChecked = _settings.TylkoBledy;
            // Only rbTylkoBledy is read back on save, so this radio button matters only through
            // its pairing with the other.
            rbKazdyImport.IsChecked = !_settings.TylkoBledy;
            txtHost.Text = _settings.Host;
            txtPort.Text = _settings.Port.ToString();
            chkSsl.IsChecked = _settings.EnableSsl;
            txtUsername.Text = _settings.Username;
            // The getter decrypts here; a password that cannot be decrypted shows as an empty box.
            txtPassword.Password = _settings.Password;
            txtSenderEmail.Text = _settings.SenderEmail;
            txtRecipientEmail.Text = _settings.RecipientEmail;
        }

        private void SaveSettingsFromUi()
        {
            _settings.IsEnabled = chkIsEnabled.IsChecked ?? false;
            _settings.TylkoBledy = rbTylkoBledy.IsChecked ?? false;
            _settings.Host = txtHost.Text;
            _settings.EnableSsl = chkSsl.IsChecked ?? false;
            _settings.Username = txtUsername.Text;
            _settings.Password = txtPassword.Password;
            _settings.SenderEmail = txtSenderEmail.Text;
            _settings.RecipientEmail = txtRecipientEmail.Text;

            // A non-numeric or empty port, such as "abc", becomes 587. Numbers are not
            // range-checked, so "0" is stored as typed.
            if (int.TryParse(txtPort.Text, out int port))
                _settings.Port = port;
            else
                _settings.Port = 587;
        }

        private async void btnTest_Click(object sender, RoutedEventArgs e)
        {
            btnTest.IsEnabled = false;
            btnTest.Content = "Wysyłanie...";

            try
            {
                // Zawsze zapisuj dane z pól formularza, zanim w ogóle sprawdzisz czy są puste!
                // W przeciwnym razie test odpala sprawdzenie na nieaktualnych polach w ustawieniach.
                SaveSettingsFromUi();

                if (string.IsNullOrEmpty(_settings.Host) ||
                    string.IsNullOrEmpty(_settings.SenderEmail) ||
                    string.IsNullOrEmpty(_settings.RecipientEmail))
                {
                    MessageBox.Show(
                        "Aby przetestować wysyłkę, musisz uzupełnić pola: Host, E-mail nadawcy oraz E-mail odbiorcy.",
                        "Brak danych",
                        MessageBoxButton.OK,
                        MessageBoxImage.Warning);
                    btnTest.IsEnabled = true;
                    btnTest.Content = "Testuj wysyłkę";
                    return;
                }

                var emailSender = new EmailSender();
                // forceSend makes SendEmailAsync send even when notifications are disabled, and
                // throw instead of returning false on timeout or SMTP errors. Every failure
                // therefore reaches the catch, and the success box appears only when no exception
                // occurred.
                await emailSender.SendEmailAsync(
                    _settings,
                    "Wiadomość testowa z Importera dokumentów XML do Subiekta nexo PRO",
                    "To jest testowa wiadomość wysłana z Importera dokumentów XML do Subiekta nexo PRO.",
                    forceSend: true);

                MessageBox.Show(
                    "Wiadomość testowa wysłana pomyślnie!",
                    "Test OK",
                    MessageBoxButton.OK,
                    MessageBoxImage.Information);
            }
            catch (Exception ex)
            {
                // Non-critical, so a failed test triggers neither a tray balloon nor an error
                // e-mail.
                LogManager.Zaloguj("BŁĄD: Test wysyłki e-mail nie powiódł się: " + ex.Message, czyKrytyczny: false, ex: ex);
                MessageBox.Show(
                    $"Wysyłka nie powiodła się:\n\n{ex.Message}",
                    "Błąd testu",
                    MessageBoxButton.OK,
                    MessageBoxImage.Error);
            }
            finally
            {
                // The finally block also runs after the early return for missing fields.
                btnTest.IsEnabled = true;
                btnTest.Content = "Testuj wysyłkę";
            }
        }

        private void btnZapisz_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                SaveSettingsFromUi();
                // If Save throws, the window stays open with the edited values still in the
                // controls.
                _settingsManager.Save(_settings);
                DialogResult = true;
                Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    "Błąd zapisu ustawień: " + ex.Message,
                    "Błąd",
                    MessageBoxButton.OK,
                    MessageBoxImage.Error);
            }
        }

        private void btnAnuluj_Click(object sender, RoutedEventArgs e)
        {
            // The file is left untouched; edits made here or applied by a test remain only in this
            // window's instance.
            DialogResult = false;
            Close();
        }
    }
}
