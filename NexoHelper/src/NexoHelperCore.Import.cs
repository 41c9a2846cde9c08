/*
 * Imports one document into the ERP database, either from a PreDokument or from an EDocument,
 * saves it and returns the saved document's full internal signature. Both paths follow the same
 * steps. They pick the branch and the warehouse, find or create the counterparty, refuse a
 * document already recorded for that counterparty, number and warehouse, and fill in missing
 * items. They then create the business object, prepare it and save it. The private helpers find,
 * add or update Podmiot records, and the PreDokument payer and recipient helpers can replace the
 * issuer through a ref parameter. Most failures are rethrown as an Exception with a Polish
 * message, while counterparty update errors are only logged through Worker.
 */
using erpLinker_EDI_XML;
using InsERT.Moria.ModelDanych;
using InsERT.Moria.ModelOrganizacyjny;
using InsERT.Moria.Sfera;
using InsERT.Mox.EntityFrameworkSupport;
using InsERT.Mox.ObiektyBiznesowe;
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.InteropServices;
using System.Transactions;
using zenrilor.PreEncjeERP;
using static zenrilor.PreEncjeERP.Funkcje;

namespace NexoHelper
{
    /// <summary>
    /// Zestaw funkcji importujących
    /// </summary>
    public static partial class NexoHelperCore
    {
        /// <summary>
        /// Importuje dokument i go zapisuje.
        /// </summary>
        /// <param name="preDokument"></param>
        /// <returns>Numer dokumentu</returns>
        public static string ImportujFakture(PreDokument preDokument, bool demo)
        {
            // The branch comes only from the settings symbol, never from the file.
            JednostkaOrganizacyjna oddzial = ZnajdzJednostkeOrganizacyjna(Ustawienia.OddzialSymbol);
            // Settings win when MagazynNadpisuj is on or the file gives a blank warehouse. For
            // example, file "MAG2" with override off gives "MAG2", while a blank file value gives
            // Ustawienia.MagazynSymbol.
            string szukanyMagazyn = Ustawienia.MagazynNadpisuj || string.IsNullOrWhiteSpace(preDokument.Magazyn)
                ? Ustawienia.MagazynSymbol
                : preDokument.Magazyn;

            // Both sides are lowered, so "mag2" matches "MAG2"; the first match over all
            // warehouses is taken.
            Magazyn magazyn = magazynyManager.Dane.Wszystkie()
                .Where(m => m.Symbol.ToLower() == szukanyMagazyn.ToLower())
                .FirstOrDefault();
            // An unknown warehouse stops the import before any counterparty is searched for or
            // created.
            if (magazyn == null)
            {
                throw new Exception($"Nie znaleziono magazynu \"{szukanyMagazyn}\"");
            }

            Podmiot docelowyWystawca = null;

            PreKlient prePodmiot = preDokument.Klient;

            // The default type must be in place before PrzygotujPodmiot and PrzygotujOdbiorce,
            // because both read TypDokumentu.Value.
            preDokument.TypDokumentu = preDokument.TypDokumentu ?? Ustawienia.DomyslnyTypDokumentu;

            // szukamy/tworzymy w bazie podmiot, który wystawi dokument
            // jeżeli nie ma podmiotu na dokumencie (m.in. None, PZ), zwracamy null
            docelowyWystawca = PrzygotujPodmiot(preDokument, docelowyWystawca, prePodmiot);
            // The payer is resolved before the recipient, and each may replace docelowyWystawca
            // through ref. The recipient link therefore works on the issuer already returned by
            // the payer link, and the final issuer is what the duplicate check and UtworzDokument
            // see.
            Podmiot docelowyPlatnik = PrzygotujPlatnika(preDokument, ref docelowyWystawca);
            Podmiot docelowyNabywca = PrzygotujOdbiorce(preDokument, ref docelowyWystawca);

            // szukamy czy istnieje już taki dokument dla danego podmiotu i magazynu (BD-66)
            string istnieje = SprawdzCzyIstniejeDokument(preDokument, docelowyWystawca, magazyn);
            // A non-empty result is the number of the matching existing document, and the import
            // aborts instead of saving a second copy.
            if (Funkcje.IsNotEmpty(istnieje))
            {
                throw new Exception($"Istnieje już dokument od tego kontrahenta z tym numerem i na tym samym magazynie: {istnieje}");
            }

            // w pozycjach dokumentu zarówno towar, jak i kwoty, które nie są planowane, uzupełniamy dodatkowymi informacjami
            UzupelnijTowary(preDokument, demo);

            if (preDokument.TypDokumentu == null)
            {
                preDokument.TypDokumentu = Ustawienia.DomyslnyTypDokumentu;
            }

            dynamic obiektBiznesowy = null;
            // The object is dynamic, so Dane, Zapisz and Dispose are resolved at run time on
            // whatever UtworzDokument returns for the type.
            obiektBiznesowy = UtworzDokument(preDokument, docelowyWystawca, docelowyPlatnik);

            // wystawca musi być ustawiany przed pozycjami, bo na to czeka stawka VAT
            UstawOdbiorce(obiektBiznesowy, docelowyNabywca, docelowyPlatnik);



            // próba ustawienia parametru z niezmanikuralnego okna o dodaniu faktury
            // niestety, czasem nie ma parametru albo się nie zapisuje; błędów nie wywalamy
            try
            {
                // One of two fixed GUIDs is written to OperacjePrzeliczaniaPozycji, depending on
                // whether the setting is true or false. A null setting leaves the object's own
                // value, and every exception here is swallowed so the import goes on.
                if (Ustawienia.DokumentLiczonyOdNetto == true)
                    try
                    {
                        obiektBiznesowy.Dane.OperacjePrzeliczaniaPozycji = Guid.Parse("1A2B199C-38D5-4E2D-94AC-9D9F63D2CD12");
                    }
                    catch (Exception ex)
                    {
                        // można zignorować, czasem jest problem
                    }
                else if (Ustawienia.DokumentLiczonyOdNetto == false)
                    try
                    {
                        obiektBiznesowy.Dane.OperacjePrzeliczaniaPozycji = Guid.Parse("7995085B-2B24-4020-8607-6085D018B509");
                    }
                    catch (Exception ex)
                    {
                        // można zignorować, czasem jest problem
                    }
            }
            catch (Exception ex)
            {
                // można zignorować, czasem jest problem
            }


            // Preparation receives the demo flag, the resolved warehouse and the branch, and fills
            // the object before the save below.
            PrzygotujDokument(demo, obiektBiznesowy, preDokument, magazyn, oddzial);

            // Cancellation is checked after preparation and before Zapisz, so stopping at this
            // point saves nothing.
            if (Worker?.CancellationPending ?? false)
            {
                throw new Exception($"Zatrzymano przez użytkownika");
            }
            else if (obiektBiznesowy.Zapisz() == false)
            {
                // Validation errors are written out and gathered by Rozszerzenia, and their text
                // goes into the exception after the object is disposed.
                Rozszerzenia.WypiszBledy(obiektBiznesowy as IObiektBiznesowy);
                obiektBiznesowy.Dispose();
                throw new Exception($"Błąd zapisu dokumentu {preDokument.PodajNumer}: {Rozszerzenia.getBledy()}");
            }

            // The signature is read from the object's data before Dispose releases it.
            string result = (string)obiektBiznesowy.Dane.NumerWewnetrzny.PelnaSygnatura;
            obiektBiznesowy.Dispose();

            return result;
        }

        /// <summary>
        /// Importuje dokument EDocument i go zapisuje.
        /// </summary>
        /// <param name="eDocument"></param>
        /// <returns>Numer dokumentu</returns>
        public static string ImportujDokument(EDocument eDocument, bool demo)
        {
            JednostkaOrganizacyjna oddzial = ZnajdzJednostkeOrganizacyjna(Ustawienia.OddzialSymbol);
            string szukanyMagazyn = Ustawienia.MagazynNadpisuj || string.IsNullOrWhiteSpace(eDocument.Warehouse)
                ? Ustawienia.MagazynSymbol
                : eDocument.Warehouse;

            Magazyn magazyn = magazynyManager.Dane.Wszystkie()
                .Where(m => m.Symbol.ToLower() == szukanyMagazyn.ToLower())
                .FirstOrDefault();
            if (magazyn == null)
            {
                throw new Exception($"Nie znaleziono magazynu \"{szukanyMagazyn}\"");
            }

            // kontrahent z pliku: dla dokumentów, w których router ustawia dostawcę (FZ, PZ, ZD), sprzedawca, gdy go podano; inaczej nabywca
            AddressData kontrahent = eDocument.Buyer;
            // For Invoice, PurchaseInvoice, DispatchNote and PurchaseOrder, a non-empty seller
            // becomes the counterparty. Other types, or an empty seller, keep the buyer; a
            // PurchaseInvoice with no seller falls back to Buyer.
            if ((eDocument.Type == EDocumentType.Invoice || eDocument.Type == EDocumentType.PurchaseInvoice
                || eDocument.Type == EDocumentType.DispatchNote || eDocument.Type == EDocumentType.PurchaseOrder)
                && eDocument.Seller != null && !eDocument.Seller.IsEmpty())
            {
                kontrahent = eDocument.Seller;
            }

            // szukamy/tworzymy w bazie podmiot, który wystawi dokument (kontrahent z pliku albo podmiot o ustawionym symbolu)
            Podmiot docelowyWystawca = null;
            // A symbol in settings replaces the file's counterparty entirely, and a symbol that is
            // not found is an error rather than a fallback.
            if (!string.IsNullOrWhiteSpace(Ustawienia.UstawiajPodmiotOSymbolu))
            {
                docelowyWystawca = ZnajdzPodmiot(Ustawienia.UstawiajPodmiotOSymbolu, ERozpoznajKontrahentaWg.Dowolny);
                if (docelowyWystawca == null)
                {
                    throw new Exception($"Nie znaleziono podmiotu w bazie Subiekta podmiotu \"{Ustawienia.UstawiajPodmiotOSymbolu}\"");
                }
            }
            else if (kontrahent == null || kontrahent.IsEmpty())
            {
                // Missing counterparty data fails only for types that require one; otherwise the
                // issuer stays null. Type.Value throws if the file has no type.
                if (CzyWymagaPodmiotu(eDocument.Type.Value))
                {
                    throw new Exception("Brak danych kontrahenta w pliku");
                }
            }
            else
            {
                try
                {
                    // Search errors are rewrapped so the message says which stage failed.
                    docelowyWystawca = ZnajdzKontrahenta(kontrahent);
                }
                catch (Exception ex)
                {
                    throw new Exception($"Błąd podczas wyszukiwania kontrahenta: {ex.Message}");
                }
                if (docelowyWystawca == null)
                {
                    try
                    {
                        // When no match exists, a new record is created from the file's address
                        // data.
                        docelowyWystawca = DodajPodmiot(kontrahent);
                    }
                    catch (Exception ex)
                    {
                        throw new Exception($"Błąd podczas dodawania kontrahenta: {ex.Message}");
                    }
                }
                else
                {
                    try
                    {
                        // The update runs only when enabled, and its failure is logged at progress
                        // 0 without stopping the import.
                        if (Ustawienia.AktualizujKontrahentow)
                        {
                            docelowyWystawca = AktualizujPodmiot(kontrahent, docelowyWystawca);
                        }
                    }
                    catch (Exception ex)
                    {
                        Worker?.ReportProgress(0, new WiadomoscLoga($"Błąd podczas aktualizacji kontrahenta: {ex.Message}"));
                    }
                    // The primary phone is applied to every found counterparty, whether or not the
                    // update ran or succeeded.
                    docelowyWystawca = UstawTelefonPodstawowy(docelowyWystawca, kontrahent.Phone);
                }
            }

            // płatnik z pliku, gdy podano go osobno
            Podmiot docelowyPlatnik = null;
            // A payer is used only when the file gives non-empty data; it is looked up and, if
            // absent, added. On this path it is not linked to the issuer as a branch.
            if (eDocument.Payer != null && !eDocument.Payer.IsEmpty())
            {
                try
                {
                    docelowyPlatnik = ZnajdzKontrahenta(eDocument.Payer) ?? DodajPodmiot(eDocument.Payer);
                }
                catch (Exception ex)
                {
                    throw new Exception($"Błąd podczas ustawiania płatnika: {ex.Message}");
                }
            }

            // szukamy czy istnieje już taki dokument dla danego podmiotu i magazynu (BD-66)
            string istnieje = SprawdzCzyIstniejeDokument(eDocument, docelowyWystawca, magazyn);
            // A non-empty result names the existing document, and the import stops here.
            if (Funkcje.IsNotEmpty(istnieje))
            {
                throw new Exception($"Istnieje już dokument od tego kontrahenta z tym numerem i na tym samym magazynie: {istnieje}");
            }

            // w pozycjach dokumentu uzupełniamy brakujące towary
            UzupelnijTowary(eDocument, demo);

            dynamic obiektBiznesowy = null;
            // The issuer may be null here for types that do not require a counterparty.
            obiektBiznesowy = UtworzDokument(eDocument, docelowyWystawca, docelowyPlatnik);

            // próba ustawienia parametru z niezmanikuralnego okna o dodaniu faktury
            // niestety, czasem nie ma parametru albo się nie zapisuje; błędów nie wywalamy
            try
            {
                // This uses the same two fixed GUIDs as the PreDokument path, with a single catch
                // around both branches.
                if (Ustawienia.DokumentLiczonyOdNetto == true)
                    obiektBiznesowy.Dane.OperacjePrzeliczaniaPozycji = Guid.Parse("1A2B199C-38D5-4E2D-94AC-9D9F63D2CD12");
                else if (Ustawienia.DokumentLiczonyOdNetto == false)
                    obiektBiznesowy.Dane.OperacjePrzeliczaniaPozycji = Guid.Parse("7995085B-2B24-4020-8607-6085D018B509");
            }
            catch (Exception ex)
            {
                // można zignorować, czasem jest problem
            }

            // The selected counterparty address is passed on as well, so preparation works from
            // the same party chosen above.
            PrzygotujDokument(demo, obiektBiznesowy, eDocument, magazyn, oddzial, kontrahent);

            if (Worker?.CancellationPending ?? false)
            {
                throw new Exception($"Zatrzymano przez użytkownika");
            }
            else if (obiektBiznesowy.Zapisz() == false)
            {
                Rozszerzenia.WypiszBledy(obiektBiznesowy as IObiektBiznesowy);
                obiektBiznesowy.Dispose();
                // The number comes from PodajNumerEDocument because EDocument has no PodajNumer
                // member.
                throw new Exception($"Błąd zapisu dokumentu {PodajNumerEDocument(eDocument)}: {Rozszerzenia.getBledy()}");
            }

            string result = (string)obiektBiznesowy.Dane.NumerWewnetrzny.PelnaSygnatura;
            obiektBiznesowy.Dispose();

            return result;
        }

        /// <summary>
        /// The incoming podmiot is either overwritten or returned as given. It comes in as null
        /// from ImportujFakture, so a file without a client and a type not requiring one yields
        /// null.
        /// </summary>
        static Podmiot PrzygotujPodmiot(PreDokument preDokument, Podmiot podmiot, PreKlient prePodmiot)
        {
            if (!string.IsNullOrWhiteSpace(Ustawienia.UstawiajPodmiotOSymbolu))
            {
                try
                {
                    // The settings symbol is searched by any criterion, and a failed search is
                    // rewrapped.
                    podmiot = ZnajdzPodmiot(Ustawienia.UstawiajPodmiotOSymbolu, ERozpoznajKontrahentaWg.Dowolny);
                }
                catch (Exception ex)
                {
                    throw new Exception($"Błąd podczas wyszukiwania kontrahenta: {ex.Message}");
                }

                if (podmiot == null)
                {
                    throw new Exception($"Nie znaleziono podmiotu w bazie Subiekta podmiotu \"{Ustawienia.UstawiajPodmiotOSymbolu}\"");
                }
            }
            // gdy nie ustawiamy podmiotu ogólnego, szukamy w nagłówku
            else
            {
                // nie znaleziono podmiotu - to potencjalnie błąd:
                // dla PW i PZ jest podmiot ogólny
                // dla paragonu jest podmiot ogólny
                if (prePodmiot == null)
                {
                    // Only types flagged by CzyWymagaPodmiotu turn a missing client into an error;
                    // the others fall through with podmiot unchanged.
                    if (CzyWymagaPodmiotu(preDokument.TypDokumentu.Value))
                    {
                        throw new Exception("Brak danych kontrahenta w pliku");
                    }
                }

                if (prePodmiot != null)
                {
                    try
                    {
                        // The header client is searched with ZnajdzKontrahenta, not with the
                        // symbol-first ZnajdzPodmiotDodatkowy used for payer and recipient.
                        podmiot = ZnajdzKontrahenta(preDokument.Klient);
                    }
                    catch (Exception ex)
                    {
                        throw new Exception($"Błąd podczas wyszukiwania kontrahenta: {ex.Message}");
                    }
                    if (podmiot == null)
                    {
                        try
                        {
                            // A client that is not found is added from the file data, and an add
                            // error is rewrapped.
                            podmiot = DodajPodmiot(preDokument.Klient);
                        }
                        catch (Exception ex)
                        {
                            throw new Exception($"Błąd podczas dodawania kontrahenta: {ex.Message}");
                        }
                    }
                    else
                    {
                        try
                        {
                            // An update needs a non-blank name in the file as well as the setting,
                            // so a record matched by other fields is not updated when the file has
                            // no name.
                            if (!string.IsNullOrWhiteSpace(preDokument.Klient.Nazwa) && Ustawienia.AktualizujKontrahentow)
                            {
                                podmiot = AktualizujPodmiot(preDokument.Klient, podmiot);
                            }
                        }
                        catch (Exception ex)
                        {
                            Worker?.ReportProgress(0, new WiadomoscLoga($"Błąd podczas aktualizacji kontrahenta: {ex.Message}"));
                        }
                        // The phone is set on every found client, regardless of the update
                        // outcome.
                        podmiot = UstawTelefonPodstawowy(podmiot, preDokument.Klient.Telefon);
                    }
                }
            }

            return podmiot;
        }

        /// <summary>
        /// Used for the payer and the recipient: it finds the record, adds it when missing, and
        /// otherwise updates it if allowed. Unlike PrzygotujPodmiot, it does not set the phone.
        /// </summary>
        private static Podmiot ZnajdzLubDodajPodmiot(PreKlient prePodmiot)
        {
            Podmiot result = null;
            try
            {
                // The search goes through the symbol, then PESEL/email/name, then NIP chain below.
                result = ZnajdzPodmiotDodatkowy(prePodmiot);
            }
            catch (Exception ex)
            {
                throw new Exception($"Błąd podczas wyszukiwania kontrahenta: {ex.Message}");
            }
            if (result == null)
            {
                try
                {
                    result = DodajPodmiot(prePodmiot);
                }
                catch (Exception ex)
                {
                    throw new Exception($"Błąd podczas dodawania kontrahenta: {ex.Message}");
                }
            }
            else if (Ustawienia.AktualizujKontrahentow && !string.IsNullOrWhiteSpace(prePodmiot.Nazwa))
            {
                try
                {
                    result = AktualizujPodmiot(prePodmiot, result);
                }
                catch (Exception ex)
                {
                    // An update failure is only logged with the counterparty name, and the found
                    // record is still returned.
                    Worker?.ReportProgress(0, new WiadomoscLoga($"Błąd podczas aktualizacji kontrahenta {prePodmiot.Nazwa}: {ex.Message}"));
                }
            }

            return result;
        }
        /// <summary>
        /// Znajduje podmiot po symbolu lub zwraca null
        /// </summary>
        /// <param name="prePodmiot"></param>
        /// <returns></returns>
        private static Podmiot ZnajdzPodmiotDodatkowy(PreKlient prePodmiot)
        {
            // A symbol has priority and is trimmed, so " K1 " together with a NIP is searched only
            // as "K1" by symbol.
            if (!string.IsNullOrWhiteSpace(prePodmiot.Symbol))
            {
                return ZnajdzPodmiot(prePodmiot.Symbol.Trim(), ERozpoznajKontrahentaWg.Symbol);
            }
            // szukanie osób prywatnych po PESELu (możliwe, że także oddziałów, albo w ogóle oddziałów kontrahentów)
            else if (string.IsNullOrWhiteSpace(prePodmiot.NIP) && string.IsNullOrWhiteSpace(prePodmiot.NIPUE))
            {
                // With both NIP fields blank, the lookup uses PESEL, email and name.
                return ZnajdzPodmiotBezNIP(prePodmiot.OsobaPESEL, prePodmiot.Email, prePodmiot.Nazwa);
            }
            else
            {
                // Reached only when there is no symbol and at least one NIP field is set.
                return ZnajdzKontrahenta(prePodmiot);
            }
        }

        private static bool CzyPodanoPodmiot(PreKlient prePodmiot)
        {
            // A null party or six blank fields count as not given; any single non-blank field,
            // even an email alone, counts as given.
            return prePodmiot != null && (
                !string.IsNullOrWhiteSpace(prePodmiot.Symbol)
                || !string.IsNullOrWhiteSpace(prePodmiot.NIP)
                || !string.IsNullOrWhiteSpace(prePodmiot.Nazwa)
                || !string.IsNullOrWhiteSpace(prePodmiot.NIPUE)
                || !string.IsNullOrWhiteSpace(prePodmiot.Email)
                || !string.IsNullOrWhiteSpace(prePodmiot.OsobaPESEL));
        }

        /// <summary>
        /// Sprawdza, czy na nagłówku dokumentu wstawiono kod odbiorcy.
        /// Jeżeli tak, wyszukuje go i uzupełnia informację o nabywcy dokumentu.
        /// Jeżeli nie ma kodu, zwraca null.
        /// </summary>
        /// <param name="preDokument">dokument dotarły z pliku</param>
        /// <param name="nabywca">docelowy nabywca</param>
        /// <returns></returns>
        private static Podmiot PrzygotujOdbiorce(PreDokument preDokument, ref Podmiot nabywca)
        {
            // With no recipient data, null is returned and the caller's issuer stays as it was.
            if (!CzyPodanoPodmiot(preDokument.Odbiorca))
            {
                return null;
            }

            // For types outside TypyZOdbiorcaPreEncje the recipient is dropped with a warning
            // rather than an exception.
            if (!TypyZOdbiorcaPreEncje.Contains(preDokument.TypDokumentu.Value))
            {
                Worker?.ReportProgress(0, new WiadomoscLoga($"Odbiorca z pliku pominięty - dokument {preDokument.TypDokumentu.ToString()} nie ma osobnego odbiorcy",
                    ERodzajInfo.Warning));
                return null;
            }

            try
            {
                Podmiot odbiorca = ZnajdzLubDodajPodmiot(preDokument.Odbiorca);
                if (odbiorca == null)
                {
                    throw new Exception("Nie udało się znaleźć i automatycznie dodać odbiorcy");
                }
                // The recipient is linked with the flag false, while the payer uses true. The
                // returned Podmiot replaces the caller's issuer.
                nabywca = PowiazJakoOddzial(nabywca, odbiorca, preDokument.Odbiorca.IdentyfikatorWewnetrzny, false);
                return odbiorca;
            }
            catch (Exception ex)
            {
                // Every failure, including the explicit not-found case, is rewrapped with the
                // recipient context.
                throw new Exception($"Błąd podczas ustawiania Odbiorcy na dokumencie: {ex.Message}");
            }
        }


        private static Podmiot PrzygotujPlatnika(PreDokument preDokument, ref Podmiot nabywca)
        {
            // Structured payer data takes priority over the plain Platnik text field.
            if (CzyPodanoPodmiot(preDokument.PlatnikDane))
            {
                try
                {
                    Podmiot platnik = ZnajdzLubDodajPodmiot(preDokument.PlatnikDane);
                    // The payer link may replace the caller's issuer before the recipient step
                    // runs.
                    nabywca = PowiazJakoOddzial(nabywca, platnik, preDokument.PlatnikDane.IdentyfikatorWewnetrzny, true);
                    return platnik;
                }
                catch (Exception ex)
                {
                    throw new Exception($"Błąd podczas ustawiania płatnika: {ex.Message}");
                }
            }
            else
            {
                // A blank Platnik string means no separate payer.
                if (string.IsNullOrWhiteSpace(preDokument.Platnik))
                {
                    return null;
                }

                Podmiot platnik = null;
                try
                {
                    // The trimmed text is matched by any criterion; there is no fallback to the
                    // name.
                    platnik = ZnajdzPodmiot(preDokument.Platnik.Trim(), ERozpoznajKontrahentaWg.Dowolny);
                }
                catch (Exception ex)
                {
                    throw new Exception($"Błąd podczas wyszukiwania płatnika \"{ preDokument.Platnik}\": {ex.Message}");
                }
                if (platnik == null)
                {
                    // nie szukamy do nazwy, bo jak ktoś nie wpisał poprawnie płatnika, to ustawianie nabywcy to misunderstanding
                    // bezpieczniej nie ustawić i czekać na manual intervention - już tak miał co najmniej jeden klient
                    Worker?.ReportProgress(0, new WiadomoscLoga($"Nie znaleziono w kartotece płatnika \"{preDokument.Platnik}\" (NIP albo symbol) - dokument bez innego płatnika, płaci nabywca"
                        , ERodzajInfo.Warning));

                    // nie rzucamy błędu, bo w sytuacji, gdy dostaniemy sytuację, w której nie ma płatnika, 
                    // a wykorzystujemy Preenkje gdzie jest zawsze pole dla płatnika - to założenie, że jest
                    // inny płatnik niż nabywca, byłoby incorrect (a błędnzie ustawiłoby nam inną rzeczy)
                }
                // A payer that is not found returns null after the warning, so the document is
                // issued without a separate payer and the issuer is unchanged.
                return platnik;
            }
        }

        private static void UstawPlatnika(InsERT.Moria.ModelDanych.Dokument dane, Podmiot platnik)
        {
            // A null payer leaves dane.Platnik untouched; otherwise the Aktualny value of the
            // Podmiot is assigned.
            if (platnik != null)
            {
                dane.Platnik = platnik.Aktualny;
            }
        }

    }
}
