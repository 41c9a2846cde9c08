/*
 * Maps incoming document data onto records of the InsERT nexo (Moria) API: it copies a delivery
 * address into an AddressData, looks up an existing assortment item for a document line, and
 * creates and saves a new assortment item from a line's data. The lookup sends the line to the
 * string-keyed ZnajdzTowar overload, with the key chosen by the static Ustawienia settings.
 * Creation reads VAT rates, units of measure, item kinds and templates through the shared static
 * managers and szablony. It reports success through the optional Worker. Every failure to save in
 * nexo becomes an exception carrying the text from Rozszerzenia.getBledy().
 */
using zenrilor.PreEncjeERP;
using erpLinker_EDI_XML;
using InsERT;
using InsERT.Moria.API;
using InsERT.Moria.Asortymenty;
using InsERT.Moria.DaneDomyslne;
using InsERT.Moria.ModelDanych;
using InsERT.Moria.Sfera;
using InsERT.Moria.Slowniki;
using InsERT.Mox.BazaDanych;
using InsERT.Mox.Core;
using InsERT.Mox.ObiektyBiznesowe;
using Microsoft.Data.SqlClient;
using System;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using static System.Net.WebRequestMethods;

namespace NexoHelper
{
    public static partial class NexoHelperCore
    {
        /// <summary>
        /// Copies six fields, one to one, from the parsed address into a new AddressData: name,
        /// street, city, postal code, country and phone. Nothing is checked or changed on the way,
        /// so empty values pass through as they are, and a null adres throws NullReferenceException
        /// on the first read.
        /// </summary>
        private static AddressData KonwertujAdresDostawy(PreAdres adres)
        {
            AddressData ad = new AddressData();

            ad.CompanyName = adres.Nazwa;

            ad.Street = adres.Ulica;

            ad.City = adres.Miasto;

            ad.PostCode = adres.Kod;

            ad.Country = adres.Panstwo;

            ad.Phone = adres.Telefon;

            return ad;

        }

        /// <summary>
        /// Wyszukuje towar w programie na podstawie otrzymanych informacji
        /// </summary>
        /// <param name="preTowar"></param>
        /// <returns>Znaleziony towar lub null jeśli nie znaleziono</returns>
        /// <exception cref="SystemException"></exception>
        /// <exception cref="Exception"></exception>
        public static Asortyment ZnajdzTowar(DocumentItem preTowar)
        {
            // Only the case branches that end in break leave the switch, and they reach the final
            // return with this value. That value can be null when the lookup found nothing.
            Asortyment asor = null;

            // The configured key decides which field of the line is searched and where. An empty
            // source field throws SystemException, while a search that runs and finds nothing
            // returns null. Only the Dowolne case can return null without searching at all.
            switch (Ustawienia.RozpoznajTowaryWg)
            {
                case ERozpoznajTowaryWg.Symbol:
                    if (preTowar.SKU.IsNotEmpty())
                    {
                        asor = ZnajdzTowar(preTowar.SKU, ERozpoznajTowaryWg.Symbol, true);
                    }
                    else
                    {
                        throw new SystemException("Nie można wyszukać towaru polu Symbol, ponieważ jest on pusty");
                    }
                    break;
                case ERozpoznajTowaryWg.KodKreskowy:
                    if (preTowar.EAN.IsNotEmpty())
                    {
                        asor = ZnajdzTowar(preTowar.EAN, ERozpoznajTowaryWg.KodKreskowy, true);
                    }
                    else
                    {
                        throw new SystemException("Nie można wyszukać towaru polu Kod kreskowy, ponieważ jest on pusty");
                    }
                    break;
                case ERozpoznajTowaryWg.NazwaTowaru:
                    if (preTowar.Name.IsNotEmpty())
                    {
                        asor = ZnajdzTowar(preTowar.Name, ERozpoznajTowaryWg.NazwaTowaru, true);
                    }
                    else
                    {
                        throw new SystemException("Nie można wyszukać towaru polu Nazwa, ponieważ jest ona pusta");
                    }
                    break;

                case ERozpoznajTowaryWg.SymbolUDostawcy:
                    if (preTowar.SKU.IsNotEmpty())
                    {
                        asor = ZnajdzTowar(preTowar.SKU, ERozpoznajTowaryWg.SymbolUDostawcy, true);
                    }
                    else
                    {
                        throw new SystemException("Nie można wyszukać towaru polu Symbol u Dostawcy, ponieważ jest on pusty");
                    }
                    break;
                // Opis and Uwagi prefer Description and fall back to SKU. A line with Description
                // "red mug" and SKU "M-1" is searched as "red mug".
                case ERozpoznajTowaryWg.Opis:
                    if (preTowar.SKU.IsNotEmpty() || preTowar.Description.IsNotEmpty())
                    {
                        asor = ZnajdzTowar((preTowar.Description.IsNotEmpty() ? preTowar.Description : preTowar.SKU), ERozpoznajTowaryWg.Opis, true);
                    }
                    else
                    {
                        throw new SystemException("Nie można wyszukać towaru polu Opis, ponieważ jest on pusty");
                    }
                    break;
                case ERozpoznajTowaryWg.Uwagi:
                    if (preTowar.SKU.IsNotEmpty() || preTowar.Description.IsNotEmpty())
                    {
                        asor = ZnajdzTowar((preTowar.Description.IsNotEmpty() ? preTowar.Description : preTowar.SKU), ERozpoznajTowaryWg.Uwagi, true);
                    }
                    else
                    {
                        throw new SystemException("Nie można wyszukać towaru polu Uwagi, ponieważ jest ono puste");
                    }
                    break;

                // The custom fields PW1 to PW8 prefer SKU and fall back to EAN. A line with an
                // empty SKU and EAN "5901234" is searched as "5901234" in the chosen field.
                case ERozpoznajTowaryWg.PW1:
                    if (preTowar.SKU.IsNotEmpty() || preTowar.EAN.IsNotEmpty())
                    {
                        asor = ZnajdzTowar((preTowar.SKU.IsNotEmpty() ? preTowar.SKU : preTowar.EAN), ERozpoznajTowaryWg.PW1, true);
                    }
                    else
                    {
                        throw new SystemException("Nie można wyszukać towaru polu Pole własne 1, ponieważ jest ono puste");
                    }
                    break;
                case ERozpoznajTowaryWg.PW2:
                    if (preTowar.SKU.IsNotEmpty() || preTowar.EAN.IsNotEmpty())
                    {
                        asor = ZnajdzTowar((preTowar.SKU.IsNotEmpty() ? preTowar.SKU : preTowar.EAN), ERozpoznajTowaryWg.PW2, true);
                    }
                    else
                    {
                        throw new SystemException("Nie można wyszukać towaru polu Pole własne 2, ponieważ jest ono puste");
                    }
                    break;
                case ERozpoznajTowaryWg.PW3:
                    if (preTowar.SKU.IsNotEmpty() || preTowar.EAN.IsNotEmpty())
                    {
                        asor = ZnajdzTowar((preTowar.SKU.IsNotEmpty() ? preTowar.SKU : preTowar.EAN), ERozpoznajTowaryWg.PW3, true);
                    }
                    else
                    {
                        throw new SystemException("Nie można wyszukać towaru polu Pole własne 3, ponieważ jest ono puste");
                    }
                    break;
                case ERozpoznajTowaryWg.PW4:
                    if (preTowar.SKU.IsNotEmpty() || preTowar.EAN.IsNotEmpty())
                    {
                        asor = ZnajdzTowar((preTowar.SKU.IsNotEmpty() ? preTowar.SKU : preTowar.EAN), ERozpoznajTowaryWg.PW4, true);
                    }
                    else
                    {
                        throw new SystemException("Nie można wyszukać towaru polu Pole własne 4, ponieważ jest ono puste");
                    }
                    break;
                case ERozpoznajTowaryWg.PW5:
                    if (preTowar.SKU.IsNotEmpty() || preTowar.EAN.IsNotEmpty())
                    {
                        asor = ZnajdzTowar((preTowar.SKU.IsNotEmpty() ? preTowar.SKU : preTowar.EAN), ERozpoznajTowaryWg.PW5, true);
                    }
                    else
                    {
                        throw new SystemException("Nie można wyszukać towaru polu Pole własne 5, ponieważ jest ono puste");
                    }
                    break;
                case ERozpoznajTowaryWg.PW6:
                    if (preTowar.SKU.IsNotEmpty() || preTowar.EAN.IsNotEmpty())
                    {
                        asor = ZnajdzTowar((preTowar.SKU.IsNotEmpty() ? preTowar.SKU : preTowar.EAN), ERozpoznajTowaryWg.PW6, true);
                    }
                    else
                    {
                        throw new SystemException("Nie można wyszukać towaru polu Pole własne 6, ponieważ jest ono puste");
                    }
                    break;
                case ERozpoznajTowaryWg.PW7:
                    if (preTowar.SKU.IsNotEmpty() || preTowar.EAN.IsNotEmpty())
                    {
                        asor = ZnajdzTowar((preTowar.SKU.IsNotEmpty() ? preTowar.SKU : preTowar.EAN), ERozpoznajTowaryWg.PW7, true);
                    }
                    else
                    {
                        throw new SystemException("Nie można wyszukać towaru polu Pole własne 7, ponieważ jest ono puste");
                    }
                    break;
                case ERozpoznajTowaryWg.PW8:
                    if (preTowar.SKU.IsNotEmpty() || preTowar.EAN.IsNotEmpty())
                    {
                        asor = ZnajdzTowar((preTowar.SKU.IsNotEmpty() ? preTowar.SKU : preTowar.EAN), ERozpoznajTowaryWg.PW8, true);
                    }
                    else
                    {
                        throw new SystemException("Nie można wyszukać towaru polu Pole własne 8, ponieważ jest ono puste");
                    }
                    break;
                // Same SKU-then-EAN choice as PW1 to PW8, except that the value is lower-cased
                // before the search.
                case ERozpoznajTowaryWg.PW_dowolne:
                    if (preTowar.SKU.IsNotEmpty() || preTowar.EAN.IsNotEmpty())
                    {
                        asor = ZnajdzTowar(((preTowar.SKU.IsNotEmpty() ? preTowar.SKU : preTowar.EAN).ToLower()), ERozpoznajTowaryWg.PW_dowolne, true);
                    }
                    else
                    {
                        throw new SystemException("Nie można wyszukać towaru polu Pole własne, ponieważ jest ono puste");
                    }
                    break;
                // Tries the line's fields one after another and returns the first match. For SKU
                // it tries Symbol and then any custom field. For EAN it tries the barcode and then
                // any custom field. For Name it tries the item name and then any custom field. For
                // Description it tries Opis, then Uwagi, then any custom field. Empty fields are
                // skipped, so a line with every field empty returns null and does not throw.
                case ERozpoznajTowaryWg.Dowolne:
                    if (preTowar.SKU.IsNotEmpty())
                    {
                        asor = ZnajdzTowar(preTowar.SKU, ERozpoznajTowaryWg.Symbol, true);
                        if (asor != null)
                            return asor;
                        asor = ZnajdzTowar(preTowar.SKU, ERozpoznajTowaryWg.PW_dowolne, true);
                        if (asor != null)
                            return asor;
                    }
                    if (preTowar.EAN.IsNotEmpty())
                    {
                        asor = ZnajdzTowar(preTowar.EAN, ERozpoznajTowaryWg.KodKreskowy, true);
                        if (asor != null)
                            return asor;
                        asor = ZnajdzTowar(preTowar.EAN, ERozpoznajTowaryWg.PW_dowolne, true);
                        if (asor != null)
                            return asor;
                    }
                    if (preTowar.Name.IsNotEmpty())
                    {
                        asor = ZnajdzTowar(preTowar.Name, ERozpoznajTowaryWg.NazwaTowaru, true);
                        if (asor != null)
                            return asor;
                        asor = ZnajdzTowar(preTowar.Name, ERozpoznajTowaryWg.PW_dowolne, true);
                        if (asor != null)
                            return asor;
                    }
                    if (preTowar.Description.IsNotEmpty())
                    {
                        asor = ZnajdzTowar(preTowar.Description, ERozpoznajTowaryWg.Opis, true);
                        if (asor != null)
                            return asor;
                        asor = ZnajdzTowar(preTowar.Description, ERozpoznajTowaryWg.Uwagi, true);
                        if (asor != null)
                            return asor;
                        asor = ZnajdzTowar(preTowar.Description, ERozpoznajTowaryWg.PW_dowolne, true);
                        return asor;
                    }
                    return asor;
                // Any other enum value, including one added later without a matching case here,
                // throws a plain Exception.
                default:
                    throw new Exception("Nie znaleziono klucza według, którego ma być wyszukiwany towar; ");
            }



            return asor;
        }

        /// <summary>
        /// Builds a new assortment item from the line and saves it. It returns true on success and
        /// throws on any failure, so it never returns false. It writes "szt" into the caller's
        /// UnitOfMeasure when that field is blank.
        /// </summary>
        public static bool DodajTowar(DocumentItem preTowar)
        {
            StawkaVat? newVat = null;
            // A non-blank TaxCode takes precedence over TaxRate. It is matched against each rate's
            // Symbol or Nazwa, trimmed and compared case-insensitively.
            if (!string.IsNullOrWhiteSpace(preTowar.TaxCode))
            {
                var podstStawkaVAT = preTowar.TaxCode.Trim();
                newVat = managerVat.Dane.Wszystkie().FirstOrDefault(x => x.Symbol.ToLower().Trim() == podstStawkaVAT.ToLower()
                                                        || x.Nazwa.ToLower().Trim() == podstStawkaVAT.ToLower());
                if (newVat == null)
                {

                    // Second attempt after normalizing the code: strip "%", turn "." into ",",
                    // then strip trailing zero groups from the longest to the shortest. For
                    // example "23.00%" becomes "23,00" and then "23", and "8.0" becomes "8,0" and
                    // then "8". The order matters, because removing ",0" first would leave "23,00"
                    // as "230".
                    podstStawkaVAT = podstStawkaVAT.Replace("%", "");
                    podstStawkaVAT = podstStawkaVAT.Replace(".", ",");
                    podstStawkaVAT = podstStawkaVAT.Replace(",000000", "");
                    podstStawkaVAT = podstStawkaVAT.Replace(",00000", "");
                    podstStawkaVAT = podstStawkaVAT.Replace(",0000", "");
                    podstStawkaVAT = podstStawkaVAT.Replace(",000", "");
                    podstStawkaVAT = podstStawkaVAT.Replace(",00", "");
                    podstStawkaVAT = podstStawkaVAT.Replace(",0", "");
                    podstStawkaVAT = podstStawkaVAT.Replace("00", "");
                    podstStawkaVAT = podstStawkaVAT.Replace("0,", "");
                    newVat = managerVat.Dane.Wszystkie().FirstOrDefault(x => x.Symbol.ToLower().Trim() == podstStawkaVAT.ToLower()
                                                        || x.Nazwa.ToLower().Trim() == podstStawkaVAT.ToLower());
                    if (newVat == null)
                    {
                        // Last attempt: the normalized text is parsed as a number and compared
                        // exactly with each rate's Stawka. Parsing uses the thread's current
                        // culture, so whether a remaining comma counts as a decimal separator
                        // depends on that culture.
                        if (decimal.TryParse(podstStawkaVAT, out decimal parsedStVat))
                        {
                            newVat = managerVat.Dane.Wszystkie().FirstOrDefault(x => x.Stawka == parsedStVat);
                        }
                    }
                }

            }
            else
            {
                // With no TaxCode, a numeric TaxRate is matched only by exact equality with
                // Stawka. There is no fallback to names here.
                if (preTowar.TaxRate != null)
                {
                    newVat = managerVat.Dane.Wszystkie().FirstOrDefault(x => x.Stawka == preTowar.TaxRate.Value);
                }
            }

            // Any rate still unresolved, whatever the path, falls back to the default rate, so the
            // item always gets some VAT rate unless Podstawowa itself is null.
            if (newVat == null)
            {
                newVat = managerVat.Podstawowa;
            }
            if (string.IsNullOrWhiteSpace(preTowar.UnitOfMeasure))
            {
                preTowar.UnitOfMeasure = "szt";
            }
            // The kind and its template are applied before any field below is set. Symbol, name,
            // VAT and unit are therefore written after the template fill, and the line's own
            // values are the last ones written.
            var asor = managerAsortymentow.Utworz();

            // The line's own Type takes precedence over the configured default kind. Komentarz
            // lines are created as services. A Type value outside these four cases sets neither
            // kind nor template.
            if (preTowar.Type != null)
            {
                switch (preTowar.Type)
                {
                    case EDocumentItemType.Towar:
                        asor.Dane.Rodzaj = managerRodzajuAsortymentu.DaneDomyslne.Towar;
                        asor.WypelnijNaPodstawieSzablonu(szablony.DaneDomyslne.Towar);
                        break;
                    case EDocumentItemType.Usluga:
                        asor.Dane.Rodzaj = managerRodzajuAsortymentu.DaneDomyslne.Usluga;
                        asor.WypelnijNaPodstawieSzablonu(szablony.DaneDomyslne.Usluga);
                        break;
                    case EDocumentItemType.Komentarz:
                        asor.Dane.Rodzaj = managerRodzajuAsortymentu.DaneDomyslne.Usluga;
                        asor.WypelnijNaPodstawieSzablonu(szablony.DaneDomyslne.Usluga);
                        break;
                    case EDocumentItemType.Komplet:
                        asor.Dane.Rodzaj = managerRodzajuAsortymentu.DaneDomyslne.Komplet;
                        asor.WypelnijNaPodstawieSzablonu(szablony.DaneDomyslne.Komplet);
                        break;
                }
            }
            else
            {
                // Used only when the line carries no Type. A setting outside these five cases
                // leaves the kind and template untouched.
                switch (Ustawienia.RodzajAsor)
                {
                    case ERodzajAsor.Towar:
                        asor.Dane.Rodzaj = managerRodzajuAsortymentu.DaneDomyslne.Towar;
                        asor.WypelnijNaPodstawieSzablonu(szablony.DaneDomyslne.Towar);
                        break;
                    case ERodzajAsor.Komplet:
                        asor.Dane.Rodzaj = managerRodzajuAsortymentu.DaneDomyslne.Komplet;
                        asor.WypelnijNaPodstawieSzablonu(szablony.DaneDomyslne.Komplet);
                        break;
                    case ERodzajAsor.Usluga:
                        asor.Dane.Rodzaj = managerRodzajuAsortymentu.DaneDomyslne.Usluga;
                        asor.WypelnijNaPodstawieSzablonu(szablony.DaneDomyslne.Usluga);
                        break;
                    case ERodzajAsor.Opakowanie:
                        asor.Dane.Rodzaj = managerRodzajuAsortymentu.DaneDomyslne.Opakowanie;
                        asor.WypelnijNaPodstawieSzablonu(szablony.DaneDomyslne.Opakowanie);
                        break;
                    case ERodzajAsor.Oplata:
                        asor.Dane.Rodzaj = managerRodzajuAsortymentu.DaneDomyslne.Oplata;
                        asor.WypelnijNaPodstawieSzablonu(szablony.DaneDomyslne.Oplata);
                        break;
                }
            }



            // Blank SKU or Name keeps whatever the template filled in, rather than writing an
            // empty value.
            if (!string.IsNullOrWhiteSpace(preTowar.SKU))
            {
                asor.Dane.Symbol = preTowar.SKU;
            }

            if (!string.IsNullOrWhiteSpace(preTowar.Name))
            {
                asor.Dane.Nazwa = preTowar.Name;
            }

            if (newVat is object)
            {
                asor.Dane.StawkaVatSprzedaz = newVat;
                asor.Dane.StawkaVatKupno = newVat;
            }

            // The unit is looked up by Symbol or Nazwa, case-insensitively but without trimming.
            // Aliases are tried next, and the first match wins.
            var newJM = managerJM.Dane.Wszystkie()
                .Where(x => x.Symbol.ToLower() == preTowar.UnitOfMeasure.ToLower()
                    || x.Nazwa.ToLower() == preTowar.UnitOfMeasure.ToLower()).FirstOrDefault();
            if (newJM == null)
            {
                newJM = managerJM.Dane.Wszystkie()
                        .Where(x => x.Aliasy.Any(a => a.Alias.ToLower() == preTowar.UnitOfMeasure.ToLower())).FirstOrDefault();
            }
            if (newJM != null)
            {
                // The basic unit is switched only when it differs by Id from the one the template
                // already set.
                if (asor.Dane.PodstawowaJednostkaMiaryAsortymentu.JednostkaMiary.Id != newJM.Id)
                {
                    asor.JednostkiMiary.UstawPodstawowaJednostkeMiary(newJM);
                }
            }
            else
            {
                // No unit matched, so a new one is created. Symbol and Nazwa both take the raw
                // text, and Precyzja is 0. The new unit becomes the item's basic unit only after
                // it has been saved successfully.
                using (IJednostkaMiary jm = managerJM.Utworz())
                {
                    jm.Dane.Symbol = preTowar.UnitOfMeasure;

                    jm.Dane.Nazwa = preTowar.UnitOfMeasure;

                    jm.Dane.Precyzja = 0;

                    if (jm.Zapisz())
                    {
                        asor.JednostkiMiary.UstawPodstawowaJednostkeMiary(jm.Dane);
                    }
                    else
                    {
                        // A failed unit save prints its errors and stops the whole item creation
                        // before the item is saved.
                        jm.WypiszBledy();

                        jm.Dispose();

                        throw new Exception("Nie udało się dodać jednostki miary \"" + preTowar.UnitOfMeasure + "\". Błąd z nexo: " + Rozszerzenia.getBledy());
                    }
                }
            }



            // The barcode is attached after the basic unit has been settled, so it goes onto the
            // item's final basic unit. It is added to that unit's code list and also made the
            // unit's primary code.
            if (preTowar.EAN.IsNotEmpty())
            {
                var ean = new KodKreskowy();
                ean.Kod = preTowar.EAN;

                asor.Dane.PodstawowaJednostkaMiaryAsortymentu.KodyKreskowe.Add(ean);
                asor.Dane.PodstawowaJednostkaMiaryAsortymentu.PodstawowyKodKreskowy = ean;

            }

            // UnitPrice is stored only as the record price. No sales prices are set here.
            if (preTowar.UnitPrice != null)
            {
                asor.Dane.CenaEwidencyjna = preTowar.UnitPrice.Value;
            }

            // PKWiU, CN code and GTU group each sit in their own try/catch. A value that fails to
            // apply is dropped silently, and the other fields and the save go ahead.
            try
            {
                if (!string.IsNullOrWhiteSpace(preTowar.PKWiU))
                {
                    asor.Dane.PKWiU = preTowar.PKWiU;
                }
            }
            catch (Exception)
            {
            }

            try
            {
                if (!string.IsNullOrWhiteSpace(preTowar.CodeCN))
                {
                    asor.Dane.KodCN = preTowar.CodeCN;
                }
            }
            catch (Exception)
            {
            }

            try
            {
                if (!string.IsNullOrWhiteSpace(preTowar.CodeGTU))
                {
                    // The GTU text is turned into a JPK VAT group by ZnajdzKodGTU. Any exception
                    // from that lookup is swallowed by the catch below.
                    asor.Dane.GrupaAsortymentuJpkVat = ZnajdzKodGTU(preTowar.CodeGTU);
                }
            }
            catch (Exception)
            {
            }

            // A rejected save prints the errors, releases the object and throws with the collected
            // error text, so nothing is logged and true is not returned.
            if (!asor.Zapisz())
            {
                asor.WypiszBledy();
                asor.Dispose();
                asor = null;
                throw new Exception(Rozszerzenia.getBledy());
            }
            // The log message reads Symbol and Nazwa before Dispose, while the object is still
            // usable. A progress value of -1 carries only the message, and when Worker is null
            // nothing is reported.
            Worker?.ReportProgress(-1, new WiadomoscLoga("Dodano asortyment: [" + asor.Dane.Symbol + "] " + asor.Dane.Nazwa, ERodzajInfo.Info));
            asor.Dispose();
            asor = null;
            return true;

        }
    }
}
