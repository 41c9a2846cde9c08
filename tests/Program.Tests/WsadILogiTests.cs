/*
 * Tests the windowless services: the per-profile batch lock, the licence check, the critical-error
 * file, the file log and e-mail sending. Tests that touch shared files use a GUID-based profile or
 * log name, so runs do not collide. The e-mail test pairs EmailSender with OdbierzWiadomosc, a
 * minimal SMTP server on a loopback port that records the whole conversation for the asserts.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using NexoImporterFakturXML;
using Xunit;
using zenrilor.PreEncjeERP;

namespace Program.Tests
{
    /// <summary>
    /// Usługi programu bez okien: blokada i zgłoszenia trybu wsadowego, licencja, dziennik i wysyłka e-mail
    /// </summary>
    public class WsadILogiTests
    {
        [Fact]
        public void BlokadaWsadu_DrugiPrzebiegTegoProfiluOdmowiony_DopokiPierwszyNieZwolni()
        {
            // A random profile name keeps this lock separate from any other run.
            string profil = "test_" + Guid.NewGuid().ToString("N");
            // Zajmij returns a handle while the profile is free and null while another handle
            // holds it; other profiles are independent.
            var pierwsza = BlokadaWsadu.Zajmij(profil);
            Assert.NotNull(pierwsza);
            Assert.Null(BlokadaWsadu.Zajmij(profil));
            using (var innyProfil = BlokadaWsadu.Zajmij(profil + "_inny"))
            {
                Assert.NotNull(innyProfil);
            }

            // Releasing the first handle frees the profile for the next Zajmij.
            pierwsza.Dispose();
            using (var kolejna = BlokadaWsadu.Zajmij(profil))
            {
                Assert.NotNull(kolejna);
            }
        }

        [Fact]
        public void CzyWaznaLicencja_Odmawia()
        {
            // With a key set, neither the NIP argument nor "demo" is accepted.
            UstawieniaGlobalne.PodanyKlucz = "KLUCZ-1234";
            Assert.False(UstawieniaGlobalne.CzyWaznaLicencja("5250000000"));
            Assert.False(UstawieniaGlobalne.CzyWaznaLicencja("demo"));
        }

        [Fact]
        public void ZglosBladKrytyczny_ZostawiaPlikBledu()
        {
            string profil = "test_" + Guid.NewGuid().ToString("N");
            // Writes blad_krytyczny_ plus the profile name plus .log under SciezkaDoDanych; the
            // test deletes it afterwards.
            Wsad.ZglosBladKrytyczny(profil, "Brak licencji All In", new Exception("x"));

            string plik = Path.Combine(UstawieniaGlobalne.SciezkaDoDanych, "blad_krytyczny_" + profil + ".log");
            Assert.Contains("Brak licencji All In", File.ReadAllText(plik));
            File.Delete(plik);
        }

        [Fact]
        public void LogManager_ZapisujeDoPlikuLogu()
        {
            LogManager.InicjalizujLogowanieDoPliku("Test_" + Guid.NewGuid().ToString("N"));
            LogManager.ZalogujTeraz("Wpis testowy dziennika", ERodzajInfo.Blad);

            // The active log path is taken before logging ends, and the entry must appear both in
            // that file and in the session log list.
            string plik = LogManager.SciezkaAktywnegoLogu;
            LogManager.ZakonczLogowanieDoPliku();
            Assert.Contains("Wpis testowy dziennika", File.ReadAllText(plik));
            Assert.Contains(LogManager.GetSesyjneLogi(), w => w.Wiadomosc == "Wpis testowy dziennika");
        }

        [Fact]
        public async Task EmailSender_WysylaPodsumowanieDoSerweraSmtp()
        {
            // Port 0 lets the system pick a free port, which is read back from LocalEndpoint.
            var serwer = new TcpListener(IPAddress.Loopback, 0);
            serwer.Start();
            // The server runs on its own task, so it is waiting for a connection while the sender
            // connects.
            var odebrano = Task.Run(() => OdbierzWiadomosc(serwer));

            var ustawienia = new SmtpSettings()
            {
                IsEnabled = true,
                Host = "127.0.0.1",
                Port = ((IPEndPoint)serwer.LocalEndpoint).Port,
                EnableSsl = false,
                SenderEmail = "importer@firma.example",
                RecipientEmail = "ksiegowosc@firma.example"
            };
            // SendEmailAsync reports success by returning true.
            bool wyslano = await new EmailSender().SendEmailAsync(ustawienia, "Podsumowanie importu", "Zaimportowano 2 z 3 plikow");

            Assert.True(wyslano);
            // The conversation is awaited only after sending, and the listener is stopped
            // afterwards.
            string wiadomosc = await odebrano;
            serwer.Stop();
            Assert.Contains("RCPT TO:<ksiegowosc@firma.example>", wiadomosc);
            Assert.Contains("Podsumowanie importu", wiadomosc);
            Assert.Contains("Zaimportowano 2 z 3", wiadomosc);
        }

        /// <summary>Najprostszy serwer SMTP: przyjmuje jedną wiadomość i zwraca całą rozmowę</summary>
        private static string OdbierzWiadomosc(TcpListener serwer)
        {
            // Accepts one client and talks ASCII with CRLF line ends, flushing each reply so the
            // client gets it at once.
            using (var klient = serwer.AcceptTcpClient())
            using (var strumien = klient.GetStream())
            using (var czytnik = new StreamReader(strumien, Encoding.ASCII))
            using (var pisarz = new StreamWriter(strumien, Encoding.ASCII) { AutoFlush = true, NewLine = "\r\n" })
            {
                var rozmowa = new StringBuilder();
                // Greets with 220, which an SMTP client waits for before sending EHLO.
                pisarz.WriteLine("220 localhost");
                string linia;
                while ((linia = czytnik.ReadLine()) != null)
                {
                    rozmowa.AppendLine(linia);
                    // Every command line is recorded. Greetings get 250, DATA gets 354, QUIT gets
                    // 221 and ends the loop, and anything else, such as MAIL FROM or RCPT TO, is
                    // accepted with 250.
                    if (linia.StartsWith("EHLO") || linia.StartsWith("HELO"))
                    {
                        pisarz.WriteLine("250 localhost");
                    }
                    else if (linia == "DATA")
                    {
                        pisarz.WriteLine("354 dalej");
                        // Body lines, including the subject and text, go into the same record
                        // until a lone dot, which itself is not recorded.
                        while ((linia = czytnik.ReadLine()) != null && linia != ".")
                        {
                            rozmowa.AppendLine(linia);
                        }
                        pisarz.WriteLine("250 przyjeto");
                    }
                    else if (linia == "QUIT")
                    {
                        pisarz.WriteLine("221 koniec");
                        break;
                    }
                    else
                    {
                        pisarz.WriteLine("250 OK");
                    }
                }
                // Returns the commands and the message body as one text for the Contains checks.
                return rozmowa.ToString();
            }
        }
    }
}
