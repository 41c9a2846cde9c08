// Zastępnik (stand-in) klienta usługi internetowej producenta (ApiNexoDodatki): licencje, informacja o wersji, dziennik
// użycia i sugestie. Serwera producenta tu nie ma: licencji nie przyznaje nigdy (żaden klucz nie jest ważny, dla żadnego NIP-u),
// a pozostałe wywołania obsługuje na tym komputerze - to, co program wysyła, dopisuje do plików w katalogu podanym w konstruktorze,
// informację o wersji czyta z tego katalogu, a jako adres IP podaje własny adres komputera.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;

namespace ApiNexoDodatki
{
    public class ApiZenrilor
    {
        private readonly string folder;

        public ApiZenrilor(string sciezkaDoDanych)
        {
            folder = sciezkaDoDanych;
        }

        /// <summary>Licencja dodatku dla NIP-u: zawsze odmowa (licencja bez klucza)</summary>
        public Licencja PobierzLicencjeNexo(string nip, string symbolDodatku, string klucz, bool wymusZSerwera)
        {
            return new Licencja();
        }

        /// <summary>Licencja "All In" dla NIP-u: zawsze odmowa (licencja bez klucza)</summary>
        public Licencja PobierzLicencjeAllInNexo(string nip, bool wymusZSerwera)
        {
            return new Licencja();
        }

        /// <summary>Informacja o najnowszej wersji dodatku z pliku info_wersji_[symbol].txt (wiersz = element); bez pliku - brak informacji</summary>
        public string[] PobierzInfoWersji(string symbol)
        {
            string plik = Path.Combine(folder, "info_wersji_" + symbol + ".txt");
            return File.Exists(plik) ? File.ReadAllLines(plik) : new string[1];
        }

        public void WyslijLog(string symbol, string nip, string wersja, string ip, string host, string baza)
        {
            Dopisz("log_uzycia.txt", symbol, nip, wersja, ip, host, baza);
        }

        public bool WyslijSugestie(string wiadomosc, string wersja, string symbol, string kategoria, string nip, string email, string telefon, string rodzaj)
        {
            Dopisz("sugestie.txt", rodzaj, symbol, wersja, kategoria, nip, email, telefon, wiadomosc);
            return true;
        }

        /// <summary>Adres IPv4 tego komputera</summary>
        public string GetPublicIP()
        {
            return Dns.GetHostAddresses(Dns.GetHostName()).First(a => a.AddressFamily == AddressFamily.InterNetwork).ToString();
        }

        private void Dopisz(string plik, params string[] pola)
        {
            Directory.CreateDirectory(folder);
            File.AppendAllText(Path.Combine(folder, plik), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\t" + string.Join("\t", pola) + Environment.NewLine);
        }
    }

    public class Licencja
    {
        public string Klucz { get; set; } = "";
        public DateTime WaznaDo { get; set; }
        public DateTime DataDzis { get; set; } = DateTime.Today;
        public bool Zablokowana { get; set; }
        public string ZablokowanaPowod { get; set; } = "";
        public bool CzyBezterminowa { get; set; }
    }

    public class DaneProgramu
    {
        public string Symbol { get; set; }
        public string Wersja { get; set; }
        public string Nazwa { get; set; }
    }
}
