/*
 * Creates and updates business-partner records (Podmiot) from PreKlient input. DodajPodmiot
 * creates a company or person through managerPodmiotow, while AktualizujPodmiot gets the business
 * object for an existing entity. Both then fill it through WczytajDaneKontrahenta, save it and
 * dispose it. Each returns the entity read back by id from managerPodmiotow.Dane. A failed save
 * writes out the errors and throws an exception that carries the partner name and the text from
 * Rozszerzenia.getBledy().
 */
using System;
using System.Linq;
using InsERT.Moria.ModelDanych;
using zenrilor.PreEncjeERP;
using InsERT.Moria.Klienci;
using InsERT.Mox.ObiektyBiznesowe;
using InsERT.Mox.Core;
using InsERT.Moria.API;
using Microsoft.Data.SqlClient;
using InsERT.Mox.EntityFrameworkSupport;
using System.Data.Common;


namespace NexoHelper
{
    public static partial class NexoHelperCore
    {
        /// <summary>
        /// Any Typ other than Firma or Osoba falls back to creating a company.
        /// </summary>
        public static Podmiot DodajPodmiot(zenrilor.PreEncjeERP.PreKlient preKontrahent)
        {
            IPodmiot podmiot = null;
            if (preKontrahent.Typ == EPreKlientTyp.Firma) podmiot = managerPodmiotow.UtworzFirme();
            else if (preKontrahent.Typ == EPreKlientTyp.Osoba) podmiot = managerPodmiotow.UtworzOsobe();
            else podmiot = managerPodmiotow.UtworzFirme();
            if (Funkcje.IsNotEmpty(preKontrahent.Symbol))
            {
                // Symbol is cut to its first 64 characters, so a 70-character symbol keeps
                // characters 0 to 63.
                podmiot.Dane.Sygnatura.PelnaSygnatura = preKontrahent.Symbol.Length > 64 ? preKontrahent.Symbol.Substring(0, 64) : preKontrahent.Symbol;
            }
            // This adds an address to the new object before the data is copied;
            // WczytajDaneKontrahenta also creates AdresPodstawowy itself when it is still null.
            podmiot.DodajAdres();
            WczytajDaneKontrahenta(preKontrahent, podmiot.Dane);

            if (!podmiot.Zapisz())
            {
                podmiot.WypiszBledy();
                podmiot.Dispose();
                throw new Exception("Błąd podczas dodawania podmiotu " + preKontrahent.Nazwa + " - " + Rozszerzenia.getBledy());
            }
            else
            {
                // The id is read before Dispose, and the entity is then looked up again from
                // managerPodmiotow.Dane. FirstOrDefault returns null if no entity with that id is
                // found.
                int id = (int)podmiot.Dane.Id;
                podmiot.Dispose();
                return managerPodmiotow.Dane.Wszystkie().FirstOrDefault(x => x.Id == id);
            }
        }

        public static Podmiot AktualizujPodmiot(zenrilor.PreEncjeERP.PreKlient preKontrahent, Podmiot encjaPodmiotu)
        {
            // Znajdz gives the business object wrapping the passed entity; all changes and the
            // save go through it, not through encjaPodmiotu directly.
            IPodmiot podmiotManager = managerPodmiotow.Znajdz(encjaPodmiotu);
            try
            {

                WczytajDaneKontrahenta(preKontrahent, podmiotManager.Dane);
                if (!podmiotManager.Zapisz())
                {
                    podmiotManager.WypiszBledy();
                    podmiotManager.Dispose();
                    throw new Exception("Błąd podczas aktualizacji podmiotu " + preKontrahent.Nazwa + " - " + Rozszerzenia.getBledy());
                }
                else
                {
                    int id = (int)podmiotManager.Dane.Id;
                    podmiotManager.Dispose();
                    return managerPodmiotow.Dane.Wszystkie().FirstOrDefault(x => x.Id == id);
                }
            }
            catch (Exception ex)
            {
                // Exceptions, including the one thrown after a failed save, land here. Dispose is
                // attempted again, any error it raises is ignored, and the caught exception is
                // rethrown.
                try
                {
                    podmiotManager.Dispose();
                }
                catch { }
                throw ex;
            }
        }

        /// <summary>
        /// Source values overwrite target fields only when they are non-blank, so on an update
        /// empty input keeps the stored values. Any failure outside the two contact blocks is
        /// rethrown as a new Exception that carries only the original message.
        /// </summary>
        private static void WczytajDaneKontrahenta(zenrilor.PreEncjeERP.PreKlient preKontrahent, Podmiot podmiot)
        {
            try
            {
                if (podmiot.AdresPodstawowy == null) podmiot.AdresPodstawowy = new AdresPodmiotu();
                if (podmiot.AdresPodstawowy.Szczegoly == null) podmiot.AdresPodstawowy.Szczegoly = new AdresSzczegoly();
                if (!string.IsNullOrWhiteSpace(preKontrahent.NipCzysty)) podmiot.NIP = preKontrahent.NipCzysty;
                if (podmiot.JestFirma() && !string.IsNullOrWhiteSpace(preKontrahent.Nazwa)) podmiot.NazwaSkrocona = preKontrahent.Nazwa;
                if (podmiot.JestOsoba())
                {
                    if (!string.IsNullOrWhiteSpace(preKontrahent.OsobaImie))
                        podmiot.Osoba.Imie = preKontrahent.OsobaImie;
                    if (!string.IsNullOrWhiteSpace(preKontrahent.OsobaNazwisko))
                        podmiot.Osoba.Nazwisko = preKontrahent.OsobaNazwisko;
                    // PESEL is checked with IsNullOrEmpty, unlike the other fields, so a
                    // whitespace-only PESEL is still copied.
                    if (!String.IsNullOrEmpty(preKontrahent.OsobaPESEL))
                        podmiot.Osoba.PESEL = preKontrahent.OsobaPESEL;
                }
                if (!string.IsNullOrWhiteSpace(preKontrahent.NazwaPelna)) podmiot.AdresPodstawowy.Nazwa = preKontrahent.NazwaPelna;
                if (!string.IsNullOrWhiteSpace(preKontrahent.AdresGlowny?.Ulica)) podmiot.AdresPodstawowy.Szczegoly.Ulica = preKontrahent.AdresGlowny?.Ulica;
                if (!string.IsNullOrWhiteSpace(preKontrahent.AdresGlowny?.Miasto)) podmiot.AdresPodstawowy.Szczegoly.Miejscowosc = preKontrahent.AdresGlowny?.Miasto;
                if (!string.IsNullOrWhiteSpace(preKontrahent.AdresGlowny?.Kod)) podmiot.AdresPodstawowy.Szczegoly.KodPocztowy = preKontrahent.AdresGlowny?.Kod;

                if (!string.IsNullOrWhiteSpace(preKontrahent.AdresGlowny?.Panstwo))
                {
                    // The country is resolved by name. If no match is found, only a log message is
                    // reported through Worker, and the address and registration country are left
                    // unchanged.
                    Panstwo panstwo = GetPanstwo(preKontrahent.AdresGlowny.Panstwo);
                    if (panstwo != null)
                    {
                        podmiot.AdresPodstawowy.Panstwo = panstwo;
                        podmiot.PanstwoRejestracji = panstwo;
                        // For an EU member other than "polska" (compared in lower case) with a
                        // NIP, the plain NIP set earlier is cleared and the EU form is built. For
                        // example, KodPanstwaUE "DE" and NIP "123456789" give NIPUE "DE123456789".
                        if (panstwo.CzlonekUE && panstwo.Nazwa.ToLower() != "polska" && !String.IsNullOrWhiteSpace(preKontrahent.NipCzysty))
                        {
                            podmiot.NIP = "";
                            podmiot.NIPUE = panstwo.KodPanstwaUE + preKontrahent.NipCzysty;
                            podmiot.PodatnikUE = true;
                        }
                    }
                    else
                    {
                        Worker?.ReportProgress(0, new WiadomoscLoga("Błąd ustawiania Państwa dla kontrahenta. Państwo o nazwie \"" + preKontrahent.AdresGlowny.Panstwo + "\" nie istnieje w bazie Subiekta", ERodzajInfo.LOG_DETALE));
                    }
                }

                // Both flags are set to true on every call, for new and updated partners alike.
                podmiot.MozliwoscNegocjacjiCeny = true;
                podmiot.ZezwalajNaKredytKupiecki = true;

                #region kontakt

                try
                {
                    // An e-mail contact is added only when no existing "e-mail" contact matches
                    // it, ignoring spaces and letter case. Errors in each contact block are
                    // swallowed, so a failed e-mail step does not stop the phone step.
                    if (!String.IsNullOrWhiteSpace(preKontrahent.Email) &&
                    podmiot.Kontakty.Where(k => k.Rodzaj.Nazwa == "e-mail" && k.Wartosc.Replace(" ", "").ToLower() == preKontrahent.Email.Replace(" ", "").ToLower()).FirstOrDefault() == null)
                    {
                        Kontakt kontakt = new Kontakt();
                        podmiot.Kontakty.Add(kontakt);
                        kontakt.Rodzaj = rodzajeKontaktuManager.Email;
                        kontakt.Wartosc = preKontrahent.Email.Replace(" ", "");
                        // The new contact becomes primary only if no e-mail contact in the
                        // collection is already marked primary.
                        if (podmiot.Kontakty.Where(k => k.Rodzaj.Nazwa == "e-mail" && k.Podstawowy).FirstOrDefault() == null) kontakt.Podstawowy = true;
                        else kontakt.Podstawowy = false;
                    }
                }
                catch (Exception ex) { }
                try
                {
                    // Phones match when they are equal after removing spaces and hyphens, so
                    // "600-100 200" matches "600100200". The value is stored in that stripped
                    // form.
                    if (!String.IsNullOrWhiteSpace(preKontrahent.Telefon) &&
                    podmiot.Kontakty.Where(k => k.Rodzaj.Nazwa == "telefon" && k.Wartosc.Replace(" ", "").Replace("-", "") == preKontrahent.Telefon.Replace(" ", "").Replace("-", "")).FirstOrDefault() == null)
                    {
                        Kontakt kontakt = new Kontakt();
                        podmiot.Kontakty.Add(kontakt);
                        kontakt.Rodzaj = rodzajeKontaktuManager.Telefon;
                        kontakt.Wartosc = preKontrahent.Telefon.Replace(" ", "").Replace("-", "");
                        if (podmiot.Kontakty.Where(k => k.Rodzaj.Nazwa == "telefon" && k.Podstawowy).FirstOrDefault() == null) kontakt.Podstawowy = true;
                        else kontakt.Podstawowy = false;
                    }
                }
                catch (Exception ex) { }
                #endregion
            }
            catch (Exception ex)
            {
                throw new Exception("Błąd podczas uzupełniania danych Podmiotu: " + ex.Message);
            }
        }

    }
}
