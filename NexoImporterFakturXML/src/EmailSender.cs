using System;
using System.Collections.Generic;
using System.Threading;
using System.Linq;
using System.Threading.Tasks;
using System.Net; // Dla ICredentialsByHost
using System.Net.Mail;
using System.IO;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace NexoImporterFakturXML
{
    /// <summary>
    /// Sends plain-text mail through SmtpClient. Only forced sends throw; all other failures are
    /// logged and reported as false.
    /// </summary>
    public class EmailSender
    {
        // Limit czasu dla wysyłki: gdy serwer SMTP nie odpowiada, operacja nie może
        // bez końca blokować wątku wywołującego. Time-out nigdy nie jest "OK" — logujemy błąd i kończymy.
        private const int TIMEOUT_SMTP_MS = 60_000;

        // Zamek do globalnej zmiennej ServicePointManager
        private static readonly object _zamekTls = new object();
        // Licznik aktywnych wysyłek — ostatnia przywraca oryginalny callback,
        // dzięki czemu ustawienie nie zostaje na stałe, jeżeli wysyłka zakończy się wyjątkiem.
        private static int _wysylekWTrakcie;
        /// <summary>
        /// These three statics are process-wide because ServicePointManager is. Read or change them
        /// only under _zamekTls.
        /// </summary>
        private static RemoteCertificateValidationCallback _oryginalnyCallbackTls;

        /// <summary>
        /// Otwiera załącznik w trybie udostępnionego odczytu i kopiuje go do osobnego strumienia.
        /// Nadawca ma prawo odczytu, ale nie blokuje dostępu do pliku od strony Importera.
        /// </summary>
        private static Attachment OtworzZalacznik(string sciezka)
        {
            // A missing or empty path gives null, so the mail goes out without an attachment. A
            // using block on null is allowed in C#.
            if (string.IsNullOrWhiteSpace(sciezka) || !File.Exists(sciezka)) return null;

            try
            {
                byte[] dane;
                // FileShare.ReadWrite lets this open a log file that LogManager is still appending
                // to.
                using (var zrodlo = new FileStream(sciezka, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (var kopia = new MemoryStream())
                {
                    // The bytes are copied into memory so the file handle is closed before the
                    // send, which can take up to 60 s.
                    zrodlo.CopyTo(kopia);
                    dane = kopia.ToArray();
                }

                // The content type is fixed to UTF-8 text because the attachment is a log file
                // written with the default UTF-8 encoding.
                return new Attachment(new MemoryStream(dane), Path.GetFileName(sciezka), "text/plain; charset=utf-8");
            }
            catch (Exception ex)
            {
                LogManager.Zaloguj("Nie udało się dołączyć załącznika " + sciezka + ": " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Licznikowo ustawia na czas wysyłki callback walidacji certyfikatu SSL, który akceptuje tylko poprawne certyfikaty.
        /// Ostatni wychodzący wątek przywraca zapisany callback — ustawienie nie zostaje na stałe.
        /// </summary>
        private static IDisposable BezWalidacjiCertyfikatu()
        {
            lock (_zamekTls)
            {
                // The post-increment means only the first concurrent send saves the original
                // callback and installs the replacement. Later sends just raise the count.
                if (_wysylekWTrakcie++ == 0)
                {
                    _oryginalnyCallbackTls = ServicePointManager.ServerCertificateValidationCallback;
                    // The callback accepts a certificate only when SslPolicyErrors is None.
                    ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;
                }
            }
            return new PrzywrocWalidacje();
        }

        private sealed class PrzywrocWalidacje : IDisposable
        {
            public void Dispose()
            {
                lock (_zamekTls)
                {
                    // The > 0 guard keeps an extra Dispose from driving the counter negative and
                    // restoring the callback while another send is running.
                    if (_wysylekWTrakcie > 0 && --_wysylekWTrakcie == 0)
                        ServicePointManager.ServerCertificateValidationCallback = _oryginalnyCallbackTls;
                }
            }
        }

        /// <summary>
        /// Wysyła e-mail, opcjonalnie z załącznikiem. Wszystkie połączenia SMTP
        /// są limitowane czasem oczekiwania, żeby zablokowany serwer nie zatrzymywał
        /// kolejnych wpisów kończących operację krytyczną.
        /// </summary>
        public async Task<bool> SendEmailAsync(SmtpSettings settings, string subject, string body, bool forceSend = false, string sciezkaZalacznika = null)
        {
            // A disabled configuration returns false silently unless forceSend, which the test
            // button uses.
            if (settings == null || (!settings.IsEnabled && !forceSend))
                return false;

            if (string.IsNullOrEmpty(settings.Host) || string.IsNullOrEmpty(settings.SenderEmail) || string.IsNullOrEmpty(settings.RecipientEmail))
            {
                LogManager.Zaloguj("BŁĄD E-MAIL: Host, Nadawca lub Odbiorca nie jest skonfigurowany.");
                // A forced send throws so the caller can show the reason. Ordinary sends only log
                // it.
                if (forceSend)
                    throw new InvalidOperationException("Konfiguracja SMTP jest niekompletna. Uzupełnij pola Host, Nadawca i Odbiorca.");
                return false;
            }

            try
            {
                using (BezWalidacjiCertyfikatu())
                {
                    using (var client = new SmtpClient(settings.Host, settings.Port))
                    {
                        client.EnableSsl = settings.EnableSsl;

                        // With no username the client keeps its default credential behaviour.
                        if (!string.IsNullOrEmpty(settings.Username))
                        {
                            client.UseDefaultCredentials = false;
                            client.Credentials = new NetworkCredential(settings.Username, settings.Password);
                        }

                        var mailMessage = new MailMessage
                        {
                            From = new MailAddress(settings.SenderEmail),
                            Subject = subject,
                            Body = body,
                            IsBodyHtml = false
                        };

                        using (mailMessage)
                        {
                            // MailAddressCollection.Add(string) nie uznaje średnika za separator,
                            // a "Alias <a>; Dwa <b>" wywala FormatException i kasuje zdarzenie krytyczne.
                            // Zamieniamy średniki na przecinki tylko w prostej formie, bez nazw i cudzysłowów.
                            string odbiorca = settings.RecipientEmail.Trim().TrimEnd(';', ',');
                            if (odbiorca.IndexOf('<') < 0 && odbiorca.IndexOf('"') < 0)
                                odbiorca = odbiorca.Replace(';', ',');

                            // For example, two plain addresses separated by a semicolon and ending
                            // with one become a comma-separated pair.
                            mailMessage.To.Add(odbiorca);
                            // A Guid in N format is 32 hex digits, followed by the sender's
                            // domain, giving a unique Message-ID per send.
                            mailMessage.Headers.Add("Message-ID", $"<{Guid.NewGuid():N}@{mailMessage.From.Host}>");

                            using (var zalacznik = OtworzZalacznik(sciezkaZalacznika))
                            {
                                if (zalacznik != null)
                                    mailMessage.Attachments.Add(zalacznik);

                                // When the token fires, SendMailAsync throws
                                // OperationCanceledException, which the first catch handles.
                                using (var limitCzasu = new CancellationTokenSource(TIMEOUT_SMTP_MS))
                                {
                                    await client.SendMailAsync(mailMessage, limitCzasu.Token).ConfigureAwait(false);
                                }
                            }
                        }
                    }
                }

                // True is returned only after SendMailAsync has completed.
                return true;
            }
            catch (OperationCanceledException)
            {
                // Serwer SMTP nie odpowiedział w zadanym czasie. To nie jest sukces:
                // user musi wiedzieć, że e-mail nie dotarł nikomu, inaczej jest to szkodliwa luka w monitoringu IT.
                string powodCzasu = $"serwer SMTP {settings.Host}:{settings.Port} nie odpowiedział w ciągu {TIMEOUT_SMTP_MS / 1000} s";
                LogManager.Zaloguj($"KRYTYCZNY BŁĄD E-MAIL: {powodCzasu}.");

                if (forceSend)
                    throw new TimeoutException("Nie udało się wysłać wiadomości — " + powodCzasu + ".");
                return false;
            }
            catch (Exception ex)
            {
                // This logs as non-critical. A critical entry would make LogManager send another
                // email from inside this failure.
                LogManager.Zaloguj("KRYTYCZNY BŁĄD E-MAIL: Nie można wysłać wiadomości: " + ex.Message, ex: ex);

                if (forceSend)
                    throw;

                return false;
            }
        }
    }
}
