/*
 * Copies a contractor's name, tax number, address, e-mail, phone and bank account from an incoming
 * AddressData record into a nexo IPodmiot, and builds an AddressData record back from a stored
 * Podmiot. The fill path first decides company or private person, which the caller passes in and
 * CzyFirma can work out. It then writes fields only where the input is non-blank, so existing
 * values survive empty input. Lookups use static managers and helpers of the partial class
 * (countries, contact kinds, SWIFT codes, NIP cleanup). ZnajdzKontrahenta picks the search order
 * from Ustawienia, and NipZKodemKraju prefixes EU country codes before NIP searches.
 */
using erpLinker_EDI_XML;
using InsERT.Moria.API;
using InsERT.Moria.Bank;
using InsERT.Moria.Klienci;
using InsERT.Moria.ModelDanych;
using Microsoft.Data.SqlClient;
using Microsoft.VisualBasic;
using NexoHelper;
using System;
using System.Linq;
using Kontakt = InsERT.Moria.ModelDanych.Kontakt;
using Podmiot = InsERT.Moria.ModelDanych.Podmiot;

namespace NexoHelper
{
    public static partial class NexoHelperCore
    {
        /// <summary>
        /// Blank input fields never clear existing values; each field is only overwritten when the
        /// record supplies text. The contact and bank sections each have their own swallowing
        /// try/catch, so a failure there does not stop later sections. Errors elsewhere, including
        /// the unknown-EU-country exception, reach the outer catch and are rethrown carrying only
        /// the message.
        /// </summary>
        private static void WczytajDaneKontrahenta(AddressData preKontrahent, IPodmiot podmiot, bool czyFirma)
        {
            try
            {
                if (czyFirma)
                {
                    // A missing primary address is created, so the field writes below always have
                    // an address to fill.
                    AdresPodmiotu adresiFirmy = podmiot.Dane.AdresPodstawowy;
                    if (adresiFirmy == null)
                        adresiFirmy = podmiot.DodajAdres(null);

                    if (adresiFirmy.Szczegoly == null)
                        adresiFirmy.Szczegoly = new AdresSzczegoly();

                    if (!string.IsNullOrWhiteSpace(preKontrahent.CompanyName))
                        adresiFirmy.Nazwa = preKontrahent.CompanyName;

                    if (!string.IsNullOrWhiteSpace(preKontrahent.Street))
                        adresiFirmy.Szczegoly.Ulica = preKontrahent.Street;

                    if (!string.IsNullOrWhiteSpace(preKontrahent.StreetNumber))
                        adresiFirmy.Szczegoly.NrDomu = preKontrahent.StreetNumber;

                    if (!string.IsNullOrWhiteSpace(preKontrahent.PostCode))
                        adresiFirmy.Szczegoly.KodPocztowy = preKontrahent.PostCode;

                    if (!string.IsNullOrWhiteSpace(preKontrahent.City))
                        adresiFirmy.Szczegoly.Miejscowosc = preKontrahent.City;

                    // A country lookup failure must not abort the fill: an unknown name is
                    // reported to the Worker as an error entry, and any exception is ignored.
                    try
                    {
                        if (!string.IsNullOrWhiteSpace(preKontrahent.Country))
                        {
                            var panstwoAdresu = GetPanstwo(preKontrahent.Country);
                            if (panstwoAdresu != null)
                            {
                                adresiFirmy.Panstwo = panstwoAdresu;
                            }
                            else
                            {
                                if (NexoHelperCore.Worker != null)
                                {
                                    NexoHelperCore.Worker.ReportProgress(0, new zenrilor.PreEncjeERP.WiadomoscLoga($"Błąd ustawiania Państwa dla kontrahenta. Państwo o nazwie \"{preKontrahent.Country}\" nie istnieje w bazie Subiekta", zenrilor.PreEncjeERP.ERodzajInfo.Blad));
                                }
                            }
                        }
                    }
                    catch (System.Exception) { }

                    //jeżeli pierwszy znak numeru VAT jest literą to załóżmy, że NIP wewnątrz-unijny
                    if (!string.IsNullOrWhiteSpace(preKontrahent.TaxID) && preKontrahent.TaxID.Length > 2)
                    {
                        // TaxID values of two characters or fewer are skipped entirely. Example:
                        // "DE 123-456" gives code "DE" and NIPUE "DE123456", while
                        // "PL123-456-78-90" goes to NIP_SameCyfry with "1234567890". An EU code
                        // with no matching KodPanstwaUE throws, which the outer catch turns into a
                        // failure of the whole fill.
                        if (char.IsLetter(preKontrahent.TaxID[0]) && char.IsLetter(preKontrahent.TaxID[1]))
                        {
                            var podatnikUE_kodPanstwa = string.Concat(preKontrahent.TaxID[0], preKontrahent.TaxID[1]).ToUpper();
                            var podatnikUE_NIP = preKontrahent.TaxID.Substring(2).Replace("-", "").Replace(" ", "");
                            if (podatnikUE_kodPanstwa != "PL")
                            {
                                var panstwo = managerPanstw.Dane.Wszystkie().FirstOrDefault(x => x.KodPanstwaUE.ToUpper() == podatnikUE_kodPanstwa);
                                if (panstwo != null)
                                {
                                    podmiot.Dane.PodatnikUE = true;
                                    podmiot.Dane.PanstwoRejestracji = panstwo;
                                    podmiot.Dane.NIPUE = podatnikUE_kodPanstwa + podatnikUE_NIP;
                                }
                                else
                                {
                                    throw new System.Exception($"Nie udało się dodać numeru VATIN, nie znaleziono Państwa o kodzie \"{podatnikUE_kodPanstwa}\"");
                                }
                            }
                            else
                            {
                                podmiot.Dane.NIP = NIP_SameCyfry(podatnikUE_NIP);
                            }
                        }
                        else
                        {
                            // No two-letter prefix means a domestic number, passed whole to
                            // NIP_SameCyfry.
                            podmiot.Dane.NIP = NIP_SameCyfry(preKontrahent.TaxID);
                        }
                    }

                    // The company name is written only when the entity really is a company.
                    if (podmiot.Dane.JestFirma() && !string.IsNullOrWhiteSpace(preKontrahent.CompanyName))
                    {
                        podmiot.Dane.NazwaSkrocona = preKontrahent.CompanyName;
                        podmiot.Dane.Firma.Nazwa = preKontrahent.CompanyName;
                    }
                }
                else
                {
                    // Private-person branch: nothing in it is written unless a first or last name
                    // is present.
                    AdresPodmiotu adresiFirmy = podmiot.Dane.AdresPodstawowy;
                    if (adresiFirmy == null)
                        adresiFirmy = podmiot.DodajAdres(null);

                    if (!string.IsNullOrWhiteSpace(preKontrahent.FirstName) || !string.IsNullOrWhiteSpace(preKontrahent.LastName))
                    {
                        // With only a last name the concatenation starts with a space; the address
                        // name is trimmed, but NazwaSkrocona takes the untrimmed text.
                        string nazwaZbudowana = preKontrahent.FirstName + " " + preKontrahent.LastName;
                        adresiFirmy.Nazwa = nazwaZbudowana.Trim();
                        podmiot.Dane.NazwaSkrocona = nazwaZbudowana;

                        if (!string.IsNullOrWhiteSpace(preKontrahent.FirstName))
                            podmiot.Dane.Osoba.Imie = preKontrahent.FirstName;

                        if (!string.IsNullOrWhiteSpace(preKontrahent.LastName))
                            podmiot.Dane.Osoba.Nazwisko = preKontrahent.LastName;

                        if (!string.IsNullOrWhiteSpace(preKontrahent.PESEL))
                            podmiot.Dane.Osoba.PESEL = preKontrahent.PESEL;

                        if (!string.IsNullOrWhiteSpace(preKontrahent.TaxID))
                            podmiot.Dane.NIP = NIP_SameCyfry(preKontrahent.TaxID);

                        if (!string.IsNullOrWhiteSpace(preKontrahent.Street))
                            adresiFirmy.Szczegoly.Ulica = preKontrahent.Street;

                        if (!string.IsNullOrWhiteSpace(preKontrahent.StreetNumber))
                            adresiFirmy.Szczegoly.NrDomu = preKontrahent.StreetNumber;

                        if (!string.IsNullOrWhiteSpace(preKontrahent.PostCode))
                            adresiFirmy.Szczegoly.KodPocztowy = preKontrahent.PostCode;

                        if (!string.IsNullOrWhiteSpace(preKontrahent.City))
                            adresiFirmy.Szczegoly.Miejscowosc = preKontrahent.City;
                    }
                }

                #region Podstawowe

                // These two flags are set on every call, in both branches.
                podmiot.Dane.MozliwoscNegocjacjiCeny = true;
                podmiot.Dane.ZezwalajNaKredytKupiecki = true;

                #endregion

                #region E-mail i kontakty

                try
                {
                    if (!string.IsNullOrEmpty(preKontrahent.Email))
                    {
                        if (podmiot.Dane.Kontakty.Where(k => k.Rodzaj.Nazwa == "e-mail" && k.Wartosc.Replace(" ", "").ToLower() == preKontrahent.Email.Replace(" ", "").ToLower()).FirstOrDefault() == null)
                        {
                            var kontaktEmail = new Kontakt();
                            // The contact is in the collection before the primary check runs
                            // below. It becomes primary only when no e-mail contact already
                            // carries that flag.
                            podmiot.Dane.Kontakty.Add(kontaktEmail);

                            kontaktEmail.Rodzaj = rodzajeKontaktuManager.Email;
                            kontaktEmail.Wartosc = preKontrahent.Email.Replace(" ", "");

                            if (podmiot.Dane.Kontakty.Where(k => k.Rodzaj.Nazwa == "e-mail" && k.Podstawowy).FirstOrDefault() == null)
                            {
                                kontaktEmail.Podstawowy = true;
                            }
                            else
                            {
                                kontaktEmail.Podstawowy = false;
                            }
                        }
                    }

                }
                catch (System.Exception) { }
                try
                {
                    if (!string.IsNullOrWhiteSpace(preKontrahent.Phone))
                    {
                        // Phone duplicates are compared with spaces and dashes removed, but case
                        // is not folded; the stored value is normalised the same way.
                        if (podmiot.Dane.Kontakty.Where(k => k.Rodzaj.Nazwa == "telefon" && k.Wartosc.Replace(" ", "").Replace("-", "") == preKontrahent.Phone.Replace(" ", "").Replace("-", "")).FirstOrDefault() == null)
                        {
                            var kontaktTelefon = new Kontakt();
                            podmiot.Dane.Kontakty.Add(kontaktTelefon);

                            kontaktTelefon.Rodzaj = rodzajeKontaktuManager.Telefon;
                            kontaktTelefon.Wartosc = preKontrahent.Phone.Replace(" ", "").Replace("-", "");

                            if (podmiot.Dane.Kontakty.Where(k => k.Rodzaj.Nazwa == "telefon" && k.Podstawowy).FirstOrDefault() == null)
                            {
                                kontaktTelefon.Podstawowy = true;
                            }
                            else
                            {
                                kontaktTelefon.Podstawowy = false;
                            }
                        }
                    }
                }
                catch (System.Exception) { }

                #endregion

                #region Rachunki Bankowe

                try
                {
                    if (!String.IsNullOrWhiteSpace(preKontrahent.BankAccount_Number))
                    {

                        // Separators are stripped before the duplicate check against
                        // NumerBezSeparatorow, case-insensitively, so an existing account with the
                        // same number is not added twice.
                        var numerOczyszczony = preKontrahent.BankAccount_Number.Replace("-", "").Replace(" ", "");

                        if (podmiot.Dane.Rachunki.FirstOrDefault(x => x.NumerBezSeparatorow.ToLower() == numerOczyszczony.ToLower()) == null)
                        {
                            var nowyRachunek = new RachunekBankowy();
                            podmiot.Dane.Rachunki.Add(nowyRachunek);

                            //Właścicielem kniowego rachunku jest podmiot
                            nowyRachunek.Numer = numerOczyszczony;
                            string nazwaRachunku = preKontrahent.BankAccount_Name;
                            // The account name falls back to the BIC, then to an empty string.
                            if (string.IsNullOrWhiteSpace(nazwaRachunku)) nazwaRachunku = preKontrahent.BankAccount_BIC;
                            if (string.IsNullOrWhiteSpace(nazwaRachunku)) nazwaRachunku = "";
                            nowyRachunek.Nazwa = nazwaRachunku;

                            if (!string.IsNullOrWhiteSpace(preKontrahent.BankAccount_BIC))
                            {
                                // An existing SWIFT entry is matched by code ignoring case. When
                                // none exists, one is created through the manager, saved and
                                // disposed. It is then reloaded by its new Id, so the account
                                // links to the instance returned by the manager's data set.
                                var SWIFT = kodySWIFTManager.Dane.Wszystkie().FirstOrDefault(x => x.Kod.ToLower() == preKontrahent.BankAccount_BIC.ToLower());
                                if (SWIFT == null)
                                {
                                    SWIFT = new KodSWIFT();
                                    SWIFT.NazwaBanku = nazwaRachunku;
                                    SWIFT.Kod = preKontrahent.BankAccount_BIC;
                                    IKodSWIFT noweSWIFT = kodySWIFTManager.Utworz();
                                    noweSWIFT.Dane.NazwaBanku = nazwaRachunku;
                                    noweSWIFT.Dane.Kod = preKontrahent.BankAccount_BIC;
                                    noweSWIFT.Zapisz();

                                    int noweSWIFTId = noweSWIFT.Dane.Id;
                                    noweSWIFT.Dispose();

                                    SWIFT = kodySWIFTManager.Dane.Wszystkie().FirstOrDefault(x => x.Id == noweSWIFTId);
                                }
                                if (SWIFT != null)
                                {
                                    nowyRachunek.KodSWIFT = SWIFT;
                                }
                            }

                        }
                    }
                }
                catch (System.Exception) { }

                #endregion

            }
            catch (System.Exception sx)
            {
                throw new System.Exception("Błąd podczas uzupełniania danych Podmiotu: " + sx.Message);
            }
        }



        #region PobierzEmail

        /// <summary>
        /// Sorting by Podstawowy descending puts primary contacts first, so a primary e-mail wins
        /// over others. The result is null when Kontakty is null or has no e-mail.
        /// </summary>
        public static string PobierzEmail(Podmiot podmiot)
        {
            return podmiot.Kontakty?
            .OrderByDescending(x => x.Podstawowy)?
            .Where(x => x.Rodzaj.Nazwa == "e-mail")?
            .FirstOrDefault()?.Wartosc;
        }
        #endregion

        #region PobierzNumerTelefonu

        /// <summary>
        /// Same rule as PobierzEmail, for contacts of kind "telefon".
        /// </summary>
        public static string PobierzNumerTelefon(Podmiot podmiot)
        {

            return podmiot.Kontakty?
            .OrderByDescending(x => x.Podstawowy)?
            .Where(x => x.Rodzaj.Nazwa == "telefon")?
            .FirstOrDefault()?.Wartosc;
        }
        #endregion



        /// <summary>
        /// Builds a house/flat string. Examples: "12" and "3" give "12/3", only a flat "3" gives
        /// "3", and a null address gives "". With both parts blank, NrDomu is returned as it is,
        /// which may be null.
        /// </summary>
        private static string GetStreetNumber(AdresSzczegoly adres)
        {
            if (adres != null)
            {
                if (!string.IsNullOrWhiteSpace(adres.NrDomu) && !string.IsNullOrWhiteSpace(adres.NrLokalu))
                {
                    return adres.NrDomu + "/" + adres.NrLokalu;
                }
                else if (string.IsNullOrWhiteSpace(adres.NrLokalu))
                {
                    return adres.NrDomu;
                }
                else if (!string.IsNullOrWhiteSpace(adres.NrLokalu))
                {
                    return adres.NrLokalu;
                }
            }
            return "";
        }

        /// <summary>
        /// Reverse of WczytajDaneKontrahenta for address, name, contacts and tax number. PESEL and
        /// bank data are not copied back. A null podmiot gives null.
        /// </summary>
        private static AddressData KonwertujAdresNaEDocument(Podmiot? podmiot)
        {

            if (podmiot != null)
            {
                var rozliczenieEdocument = new AddressData()
                {
                    City = podmiot.AdresPodstawowy?.Szczegoly?.Miejscowosc,
                    CompanyName = podmiot.NazwaSkrocona,
                    Country = podmiot.AdresPodstawowy?.Panstwo?.Nazwa,
                    Email = NexoHelperCore.PobierzEmail(podmiot),
                    Phone = NexoHelperCore.PobierzNumerTelefon(podmiot),
                    FirstName = podmiot.Osoba?.Imie,
                    LastName = podmiot.Osoba?.Nazwisko,
                    PostCode = podmiot.AdresPodstawowy?.Szczegoly?.KodPocztowy,
                    Street = podmiot.AdresPodstawowy?.Szczegoly?.Ulica,
                    StreetNumber = GetStreetNumber(podmiot.AdresPodstawowy?.Szczegoly),

                };


                // The formatted domestic NIP takes precedence; NIPUE is used only when it is
                // blank.
                if (!string.IsNullOrWhiteSpace(podmiot.NIPSformatowany))
                {
                    rozliczenieEdocument.TaxID = podmiot.NIPSformatowany;
                }
                else if (!string.IsNullOrWhiteSpace(podmiot.NIPUE))
                {
                    rozliczenieEdocument.TaxID = podmiot.NIPUE;
                }

                return rozliczenieEdocument;

            }

            return null;
        }


        /// <summary>
        /// Picks a display name by priority: company name, then "First Last", a single name part,
        /// tax ID, e-mail, and finally "---" when all are blank.
        /// </summary>
        private static string PobierzNazweAddressData(AddressData data)
        {
            if (!string.IsNullOrWhiteSpace(data.CompanyName))
            {
                return data.CompanyName;
            }
            else if (!string.IsNullOrWhiteSpace(data.FirstName) && !string.IsNullOrWhiteSpace(data.LastName))
            {
                return data.FirstName + " " + data.LastName;
            }
            else if (!string.IsNullOrWhiteSpace(data.FirstName))
            {
                return data.FirstName;
            }
            else if (!string.IsNullOrWhiteSpace(data.LastName))
            {
                return data.LastName;
            }
            else if (!string.IsNullOrWhiteSpace(data.TaxID))
            {
                return data.TaxID;
            }
            else if (!string.IsNullOrWhiteSpace(data.Email))
            {
                return data.Email;
            }


            return "---";
        }

        /// <summary>
        /// A tax ID or company name means a company even when person names are also present. Only
        /// names mean a private person. A record with none of these counts as a company.
        /// </summary>
        private static bool CzyFirma(AddressData data)
        {
            if (!string.IsNullOrWhiteSpace(data.TaxID))
            {
                return true;
            }
            else if (!string.IsNullOrWhiteSpace(data.CompanyName))
            {
                return true;
            }
            else if (!string.IsNullOrWhiteSpace(data.FirstName))
            {
                return false;
            }
            else if (!string.IsNullOrWhiteSpace(data.LastName))
            {
                return false;
            }


            return true;
        }

        /// <summary>
        /// Returns NIP unchanged when the country or NipCzysty is blank, when NIP already starts
        /// with a letter, or when the country is unknown, outside the EU, or named "polska".
        /// Otherwise the EU code is prefixed, e.g. "DE" with NipCzysty "123456" gives "DE123456".
        /// </summary>
        private static string NipZKodemKraju(zenrilor.PreEncjeERP.PreKlient preKontrahent)
        {
            // jeżeli nie ma adres lub NIP to zostaw taki jaki jest
            if (string.IsNullOrWhiteSpace(preKontrahent.AdresGlowny?.Panstwo) || string.IsNullOrWhiteSpace(preKontrahent.NipCzysty))
                return preKontrahent.NIP;

            //jeżeli pierwszy znak to litera, to załóż że NIP jest już z kodem kraju
            if (char.IsLetter(preKontrahent.NIP.Trim()[0]))
                return preKontrahent.NIP;

            var kraj = GetPanstwo(preKontrahent.AdresGlowny.Panstwo);
            if (kraj == null || !kraj.CzlonekUE || kraj.Nazwa.ToLower() == "polska")
                return preKontrahent.NIP;

            return kraj.KodPanstwaUE + preKontrahent.NipCzysty;
        }

        /// <summary>
        /// Szuka podmiotu w bazie danych. W zależności od ustawień poszukuje według symbolu [SYMBOL], lub wg NIP [NIP], wg imienia i nazwiska [OSOBA_ZYCZNA], wg nazwy firmy [FIRMA], lub próbuje za pomocą wszystkich kryteriów
        /// </summary>
        /// <returns>Zwraca obiekt Podmiot, o ile rozpoznanie wymienionymi kruteriami nie wywoła błędu. Jeżeli nie rozpoznano podmiotu zwraca wartość null. W razie wykrycia błędu rzuca wyjątkiem.</returns>
        public static Podmiot ZnajdzKontrahenta(zenrilor.PreEncjeERP.PreKlient preKontrahent)
        {
            Podmiot podmiot = null;
            // A setting value not handled by any case leaves podmiot null, so the method returns
            // null.
            switch (Ustawienia.RozpoznajKontrahentaWg)
            {


                case ERozpoznajKontrahentaWg.Symbol:

                    // In single-criterion modes an empty required field throws instead of
                    // returning null.
                    if (string.IsNullOrEmpty(preKontrahent.Symbol))
                        throw new System.SystemException("Puste pole symbol kontrahenta");
                    podmiot = ZnajdzPodmiot(preKontrahent.Symbol, ERozpoznajKontrahentaWg.Symbol);
                    break;


                case ERozpoznajKontrahentaWg.Nazwa:

                    if (string.IsNullOrEmpty(preKontrahent.Nazwa))
                        throw new System.SystemException("Puste pole Nazwa Kontrahenta");
                    podmiot = ZnajdzPodmiot(preKontrahent.Nazwa, ERozpoznajKontrahentaWg.Nazwa);
                    break;

                case ERozpoznajKontrahentaWg.NIP:

                    if (string.IsNullOrEmpty(preKontrahent.NIP))
                        throw new System.SystemException("Puste pole NIP");
                    // NIP searches get the country-prefixed form and the name, both passed to
                    // ZnajdzPodmiotWgNIP.
                    podmiot = ZnajdzPodmiotWgNIP(NipZKodemKraju(preKontrahent), preKontrahent.Nazwa);
                    break;

                case ERozpoznajKontrahentaWg.PESEL:

                    if (string.IsNullOrEmpty(preKontrahent.OsobaPESEL))
                        throw new System.SystemException("Puste pole PESEL");
                    podmiot = ZnajdzPodmiot(preKontrahent.OsobaPESEL, ERozpoznajKontrahentaWg.PESEL);
                    break;

                case ERozpoznajKontrahentaWg.EMail:

                    if (string.IsNullOrEmpty(preKontrahent.Email))
                        throw new System.SystemException("Puste pole E-mail");
                    podmiot = ZnajdzPodmiot(preKontrahent.Email, ERozpoznajKontrahentaWg.EMail);
                    break;

                // Tries criteria in a fixed order and stops at the first hit: symbol, prefixed
                // NIP, raw NIP searched as a symbol, PESEL, e-mail, then name. Empty fields are
                // skipped rather than throwing.
                case ERozpoznajKontrahentaWg.Dowolny:
                    if (!string.IsNullOrEmpty(preKontrahent.Symbol))
                        podmiot = ZnajdzPodmiot(preKontrahent.Symbol, ERozpoznajKontrahentaWg.Symbol);
                    if (podmiot == null && !string.IsNullOrEmpty(preKontrahent.NIP))
                        podmiot = ZnajdzPodmiotWgNIP(NipZKodemKraju(preKontrahent), preKontrahent.Nazwa);
                    if (podmiot == null && !string.IsNullOrEmpty(preKontrahent.NIP))
                        podmiot = ZnajdzPodmiot(preKontrahent.NIP, ERozpoznajKontrahentaWg.Symbol);
                    if (podmiot == null && !string.IsNullOrEmpty(preKontrahent.OsobaPESEL))
                        podmiot = ZnajdzPodmiot(preKontrahent.OsobaPESEL, ERozpoznajKontrahentaWg.PESEL);
                    if (podmiot == null && !string.IsNullOrEmpty(preKontrahent.Email))
                        podmiot = ZnajdzPodmiot(preKontrahent.Email, ERozpoznajKontrahentaWg.EMail);
                    if (podmiot == null && !string.IsNullOrEmpty(preKontrahent.Nazwa))
                        podmiot = ZnajdzPodmiot(preKontrahent.Nazwa, ERozpoznajKontrahentaWg.Nazwa);

                    break;

            }
            return podmiot;
        }


    }


}
