/*
 * Helpers used while importing documents into nexo. They look up an existing document by its
 * external number for a given party and warehouse, and classify document types by whether they
 * need a party, payments or a delivery method. They also convert and apply margin-procedure kinds
 * and per-line margin cost, set a document's recipient and payer, find a party without a tax
 * number, and link a party as a branch of the buyer. All of it runs on shared static members (the
 * document and party managers, Ustawienia, and the optional Worker that receives log messages).
 * Failures are raised as plain Exception with a readable message.
 */
using zenrilor.PreEncjeERP;
using InsERT;
using InsERT.Moria.DaneDomyslne;
using InsERT.Moria.Dokumenty;
using InsERT.Moria.Dokumenty.Logistyka;
using InsERT.Moria.Klienci;
using InsERT.Moria.ModelDanych;
using InsERT.Mox.Core;
using InsERT.Mox.ObiektyBiznesowe;
using System;
using System.Linq;

namespace NexoHelper
{
    public static partial class NexoHelperCore
    {
        #region FUNKCJE POMOCNICZE

        /// <summary>
        /// Returns the full signature of the internal number of the first matching document, or
        /// null. Null also comes back when the number is blank, when podmiot or magazyn is null, or
        /// when the type is not one of those in the switch.
        /// </summary>
        public static string SprawdzCzyIstniejeDokument(PreDokument preDokument, Podmiot podmiot, Magazyn magazyn)
        {
            // Normalizes the number by trimming it and lowering its case, so " FV/12 " becomes
            // "fv/12". A null PodajNumer stays null, and the guard below then skips every lookup.
            var numerDok = preDokument.PodajNumer?.Trim()?.ToLower();

            if (!string.IsNullOrWhiteSpace(numerDok) && podmiot != null && magazyn != null)
            {
                // Each handled type queries the manager for its own document kind. PzZewnatrzAwizo
                // and PzZewnętrzne (spelled with ę) both search pzManager. PzZewnetrzne without
                // the ę is a separate member and reaches default.
                switch (preDokument.TypDokumentu)
                {
                    case ETypDokumentu_HandloMag.DokumentDz:
                        // The stored external number is lowered and trimmed the same way, so
                        // "FV/12 " in nexo matches "fv/12". Only the first match is used, even if
                        // several documents share the number.
                        var existingDZ = zakDokManager.Dane.Wszystkie()
                            .Where(x => x.Podmiot.Id == podmiot.Id && x.MagazynId == magazyn.Id && x.NumerZewnetrzny.ToLower().Trim() == numerDok).FirstOrDefault();

                        // With no matching document, the null-conditional makes the method return
                        // null.
                        return existingDZ?.NumerWewnetrzny.PelnaSygnatura;

                    case ETypDokumentu_HandloMag.FakturaDs:
                        var existingDS = spDokManager.Dane.Wszystkie()
                            .Where(x => x.Podmiot.Id == podmiot.Id && x.MagazynId == magazyn.Id && x.NumerZewnetrzny.ToLower().Trim() == numerDok).FirstOrDefault();

                        return existingDS?.NumerWewnetrzny.PelnaSygnatura;

                    case ETypDokumentu_HandloMag.ZamowienieKlienta:
                    case ETypDokumentu_HandloMag.ZamowienieKlientaVAT:
                        var existingZK = zkManager.Dane.Wszystkie()
                            .Where(x => x.Podmiot.Id == podmiot.Id && x.MagazynId == magazyn.Id && x.NumerZewnetrzny.ToLower().Trim() == numerDok).FirstOrDefault();

                        return existingZK?.NumerWewnetrzny.PelnaSygnatura;

                    case ETypDokumentu_HandloMag.PzZewnatrzAwizo:
                        var existingPZ = pzManager.Dane.Wszystkie()
                            .Where(x => x.Podmiot.Id == podmiot.Id && x.MagazynId == magazyn.Id && x.NumerZewnetrzny.ToLower().Trim() == numerDok).FirstOrDefault();

                        return existingPZ?.NumerWewnetrzny.PelnaSygnatura;

                    case ETypDokumentu_HandloMag.PzZewnętrzne:
                        var existingPZKs = pzManager.Dane.Wszystkie()
                            .Where(x => x.Podmiot.Id == podmiot.Id && x.MagazynId == magazyn.Id && x.NumerZewnetrzny.ToLower().Trim() == numerDok).FirstOrDefault();

                        return existingPZKs?.NumerWewnetrzny.PelnaSygnatura;

                    case ETypDokumentu_HandloMag.ZamowienieDostawcy:
                        var existingZD = zdManager.Dane.Wszystkie()
                            .Where(x => x.Podmiot.Id == podmiot.Id && x.MagazynId == magazyn.Id && x.NumerZewnetrzny.ToLower().Trim() == numerDok).FirstOrDefault();

                        return existingZD?.NumerWewnetrzny.PelnaSygnatura;

                    default:
                        break;
                }
            }
            return null;
        }

        /// <summary>
        /// Each check compares a single enum value, so the order of the ifs does not change the
        /// result. Types not listed, like the internal transfer, receipt and issue types listed
        /// here as false, return false.
        /// </summary>
        public static bool CzyWymagaPodmiotu(ETypDokumentu_HandloMag type)
        {
            if (type == ETypDokumentu_HandloMag.ZamowienieKlientaVAT) return true;
            if (type == ETypDokumentu_HandloMag.DokumentDs) return true;
            if (type == ETypDokumentu_HandloMag.FakturaDs) return true;
            if (type == ETypDokumentu_HandloMag.RachunekDz) return true;
            if (type == ETypDokumentu_HandloMag.FakturaDzAwizo) return true;
            if (type == ETypDokumentu_HandloMag.DokumentDz) return true;
            if (type == ETypDokumentu_HandloMag.KorektaDZ) return true;
            if (type == ETypDokumentu_HandloMag.PrzesunieciaMiedzymagazynowe) return false;
            if (type == ETypDokumentu_HandloMag.ParagonZbiorczyDS) return false;
            if (type == ETypDokumentu_HandloMag.PzZewnetrzne) return true;
            if (type == ETypDokumentu_HandloMag.PrzyjecieWewnetrzne) return false;
            if (type == ETypDokumentu_HandloMag.PzZewnatrzAwizo) return true;
            if (type == ETypDokumentu_HandloMag.PzZewnętrzne) return true;
            if (type == ETypDokumentu_HandloMag.KorektaDS) return true;
            if (type == ETypDokumentu_HandloMag.RwWewnetrzne) return false;
            if (type == ETypDokumentu_HandloMag.FakturaVatDs) return true;
            if (type == ETypDokumentu_HandloMag.DokumentVatDz) return true;
            if (type == ETypDokumentu_HandloMag.ZamowienieDostawcy) return true;
            if (type == ETypDokumentu_HandloMag.ZamowienieKlienta) return true;
            return false;
        }


        /// <summary>
        /// The default is the reverse of the neighbouring helpers. Only these three internal types
        /// report no payments, and every other type, including ones added later to the enum,
        /// returns true.
        /// </summary>
        public static bool CzyTypDokMaPlatnosci(ETypDokumentu_HandloMag type)
        {
            if (type == ETypDokumentu_HandloMag.RwWewnetrzne) return false;
            if (type == ETypDokumentu_HandloMag.PrzyjecieWewnetrzne) return false;
            if (type == ETypDokumentu_HandloMag.PrzesunieciaMiedzymagazynowe) return false;
            return true;
        }

        /// <summary>
        /// Only the listed sales, purchase and customer-order types carry a delivery method; any
        /// other type returns false.
        /// </summary>
        public static bool CzyTypDokMaSposobDostawy(ETypDokumentu_HandloMag type)
        {
            if (type == ETypDokumentu_HandloMag.DokumentDs) return true;
            if (type == ETypDokumentu_HandloMag.FakturaDs) return true;
            if (type == ETypDokumentu_HandloMag.RachunekDz) return true;
            if (type == ETypDokumentu_HandloMag.FakturaDzAwizo) return true;
            if (type == ETypDokumentu_HandloMag.ZamowienieKlientaVAT) return true;
            if (type == ETypDokumentu_HandloMag.ZamowienieKlienta) return true;
            if (type == ETypDokumentu_HandloMag.FakturaVatDs) return true;
            if (type == ETypDokumentu_HandloMag.DokumentVatDz) return true;
            return false;
        }

        #endregion

        #region USŁUGA JEDNORAZOWA

        // Nazwa pozycji usługi jednorazowej: nazwa z pliku, a przy pustej nazwie symbol.
        private static string PobierzNazweDlaUslugiJednorazowej(PreTowar preTowar)
        {
            if (preTowar == null)
                return null;

            var result = preTowar.Nazwa;
            // If both the name and the symbol are empty, the empty or null name is returned as it
            // is.
            if (result.CzyPusty() && !string.IsNullOrWhiteSpace(preTowar.Symbol))
                result = preTowar.Symbol;

            return result;
        }



        #endregion

        #region PROCEDURA MARŻY

        /// <summary>
        /// A null value passes through as null, which the caller treats as no margin procedure. A
        /// value missing from RodzajeProceduryMarzyZEDocument throws instead of being dropped.
        /// </summary>
        private static ERodzajProceduryMarzy? KonwertujRodzajProceduryMarzy(erpLinker_EDI_XML.EMarginProcedureType? rodzaj)
        {
            if (rodzaj == null)
                return null;

            if (!RodzajeProceduryMarzyZEDocument.TryGetValue(rodzaj.Value, out var result))
                throw new Exception("Nieobsługiwany rodzaj procedury marży (MarginProcedureType): " + rodzaj.ToString());

            return result;
        }

        /// <summary>
        /// Uses a two-step lookup. The enum is turned into a name through
        /// NazwyRodzajowProceduryMarzy, and that name is matched case-insensitively against nexo's
        /// margin-procedure records. A null kind leaves the document unchanged, and a missing
        /// dictionary entry or record throws.
        /// </summary>
        private static void UstawRodzajProceduryMarzy(IDokumentSprzedazy dokFM, ERodzajProceduryMarzy? rodzaj)
        {
            if (rodzaj == null)
                return;

            if (!NazwyRodzajowProceduryMarzy.TryGetValue(rodzaj.Value, out var nazwaRodzaju))
                throw new Exception("Nieobsługiwany rodzaj procedury marży: " + rodzaj.ToString());

            var nazwaLower = nazwaRodzaju.ToLower();

            var result = managerRodzajowProceduryMarzy.Dane.Wszystkie()
                .Where(x => x.Nazwa.ToLower() == nazwaLower)
                .FirstOrDefault();

            if (result == null)
                throw new Exception("Nie znaleziono w Subiekcie rodzaju procedury marży \"" + nazwaRodzaju + "\"");

            dokFM.Dane.RodzajProceduryMarzy = result;
        }

        /// <summary>
        /// The checks run in this order: a missing cost only logs and returns, a document that is
        /// not FM only logs and returns, and a negative cost throws. Only after that does the
        /// method write to the line.
        /// </summary>
        private static void UstawKosztDlaMarzy(PozycjaDokumentu poz, decimal? kosztJednostkowy, decimal ilosc, bool dokumentFM, string symbolPozycji)
        {
            if (kosztJednostkowy == null)
            {
                // nexo przy statusie odłożony/blokada liczy koszt dla marży automatycznie (0 = brak dostaw),
                // więc dla tych statusów informujemy w logu, że marża będzie policzona przez nexo
                if (dokumentFM && (Ustawienia.StatusDokumentuSp == EStatusDokumentuSp.O_Odlozony ||
                                   Ustawienia.StatusDokumentuSp == EStatusDokumentuSp.B_Blokada))
                    Worker?.ReportProgress(0,
                        new WiadomoscLoga("[" + symbolPozycji + "] brak kosztu dla marży w pliku: bez wydania towaru (status odłożony albo blokada) nexo przyjmie koszt 0 (cała wartość pozycji będzie marżą)", ERodzajInfo.Info));
                return;
            }

            if (!dokumentFM)
            {
                Worker?.ReportProgress(0, new WiadomoscLoga("[" + symbolPozycji + "] koszt dla marży pominięty: dokument nie jest fakturą VAT marża (FM)", ERodzajInfo.Info));
                return;
            }

            if (kosztJednostkowy.Value < 0)
                throw new Exception("[" + symbolPozycji + "] koszt dla marży nie może być ujemny: " + kosztJednostkowy.Value);

            try
            {
                // The manual-modification flag is set before the unit and total cost are assigned.
                poz.KosztDlaMarzyModyfikowanyRecznie = true;
                poz.KosztDlaMarzyJednostkowy = kosztJednostkowy.Value;
                // The total is the unit cost times the quantity. For example, 12.50 × 4 gives
                // 50.00.
                poz.KosztDlaMarzy = kosztJednostkowy.Value * ilosc;
            }
            catch (Exception ex)
            {
                // Any exception from nexo's setters is rewrapped with the line symbol and status
                // advice. Only the original Message is kept, not its type or stack.
                throw new Exception("[" + symbolPozycji + "] nexo nie przyjął kosztu dla marży z pliku: " + ex.Message +
                    " Koszt z pliku dla towaru wymaga statusu dokumentów sprzedaży \"O-Odłożone wydanie\" albo \"B-Blokada wydania\" (okno importera, sekcja Magazyn i status"
                    + "); przy statusie wydanym pomiń koszt w pliku, a nexo policzy go z dostaw.");
            }
        }

        #endregion

        #region ODBIORCA

        /// <summary>
        /// The document is dynamic, and its Dane is cast to Dokument, so any document object whose
        /// Dane is a Dokument works here. With no recipient nothing happens, and the payer is set
        /// from platnik.Aktualny only when a payer is given.
        /// </summary>
        private static void UstawOdbiorce(dynamic dok, Podmiot odbiorca, Podmiot platnik)
        {
            if (odbiorca == null)
                return;

            try
            {
                ((Dokument)dok.Dane).PodmiotOdbiorca(odbiorca);

                if (platnik != null)
                    ((Dokument)dok.Dane).Platnik = platnik.Aktualny;
            }
            catch (Exception ex)
            {
                // The wrapper keeps only the inner message.
                throw new Exception("Błąd podczas ustawiania Odbiorcy na dokumencie: " + ex.Message);
            }
        }

        /// <summary>
        /// Tries PESEL, then e-mail, then name, trimming each key and stopping at the first hit.
        /// The literal name "---" is never searched for. Returns null if nothing matches or every
        /// key is blank.
        /// </summary>
        private static Podmiot ZnajdzPodmiotBezNIP(string pesel, string email, string nazwa)
        {
            Podmiot result = null;

            if (!string.IsNullOrWhiteSpace(pesel))
                result = ZnajdzPodmiot(pesel.Trim(), ERozpoznajKontrahentaWg.PESEL);

            if (result == null && !string.IsNullOrWhiteSpace(email))
                result = ZnajdzPodmiot(email.Trim(), ERozpoznajKontrahentaWg.EMail);

            if (result == null && !string.IsNullOrWhiteSpace(nazwa) && nazwa != "---")
                result = ZnajdzPodmiot(nazwa.Trim(), ERozpoznajKontrahentaWg.Nazwa);

            return result;
        }

        #endregion

        #region ODDZIAŁ

        /// <summary>
        /// Powiązuje (lub aktualizuje) podmiot jako oddział klienta-nabywcy oraz ustawia
        /// identyfikator wewnętrzny na relacji podmiotów (PodmiotyPodrzedne).
        /// </summary>
        private static Podmiot PowiazJakoOddzial(Podmiot nabywca, Podmiot oddzial, string identyfikatorWewnetrzny, bool oddzialJestPlatnikiem)
        {
            // With no identifier or no branch party, the buyer is returned unchanged and nothing
            // is saved.
            if (string.IsNullOrWhiteSpace(identyfikatorWewnetrzny) || oddzial == null)
                return nabywca;

            if (nabywca == null)
                throw new Exception("Identyfikator wewnętrzny oddziału wymaga nabywcy na dokumencie (centrali oddziału)");

            if (oddzial.Id == nabywca.Id)
                throw new Exception("Podmiot " + oddzial.NazwaSkrocona + " nie może być własnym oddziałem");

            var idWewnetrzny = identyfikatorWewnetrzny.Trim();
            // The buyer's Id is captured here so the buyer can be read again after the business
            // object is disposed.
            var idNabywcy = nabywca.Id;

            // The buyer is opened as an editable business object inside using, so it is disposed
            // whether the save succeeds or throws.
            using (var podmiot = managerPodmiotow.Znajdz(nabywca))
            {
                var relacje = podmiot.Dane.PodmiotyPodrzedne;
                var istniejąca = relacje.FirstOrDefault(r => r.PodmiotPodrzedny != null && r.PodmiotPodrzedny.Id == oddzial.Id);

                if (istniejąca == null)
                {
                    // After DodajOdbiorce the relation list is searched again, because the new
                    // relation object is needed to set its identifier. If nexo did not add it, the
                    // method throws.
                    podmiot.DodajOdbiorce(oddzial, oddzialJestPlatnikiem, false, default(RodzajPowiazaniaPodmiotu));
                    istniejąca = relacje.FirstOrDefault(r => r.PodmiotPodrzedny != null && r.PodmiotPodrzedny.Id == oddzial.Id);
                    if (istniejąca == null)
                        throw new Exception("nexo nie utworzyło powiązania oddziału " + oddzial.NazwaSkrocona + " z nabywcą " + nabywca.NazwaSkrocona);
                }
                else if (istniejąca.IdentyfikatorWewnetrzny == idWewnetrzny
                         && (!oddzialJestPlatnikiem || istniejąca.PodrzednyJestPlatnikiem))
                {
                    // When the identifier already matches and the payer requirement is already
                    // met, the method returns without saving or logging.
                    return nabywca;
                }

                // The payer flag is only ever raised here and is never cleared, even when
                // oddzialJestPlatnikiem is false.
                if (oddzialJestPlatnikiem)
                    istniejąca.PodrzednyJestPlatnikiem = true;

                istniejąca.IdentyfikatorWewnetrzny = idWewnetrzny;

                // If the save fails, the errors are printed and then thrown together with the text
                // collected by Rozszerzenia.getBledy.
                if (!podmiot.Zapisz())
                {
                    podmiot.WypiszBledy();
                    throw new Exception("Błąd zapisu powiązania oddziału " + oddzial.NazwaSkrocona +
                        " (identyfikator wewnętrzny " + idWewnetrzny + "): " + Rozszerzenia.getBledy());
                }
            }

            // The log entry is written only when a relation was created or changed.
            Worker?.ReportProgress(0,
                new WiadomoscLoga("Podmiot " + oddzial.NazwaSkrocona + " powiązany jako oddział nabywcy " + nabywca.NazwaSkrocona
                    + " z identyfikatorem wewnętrznym " + idWewnetrzny, ERodzajInfo.Wazne));

            // Returns the buyer freshly read by its Id so the caller sees the saved relation. It
            // is null if no party with that Id is found.
            return managerPodmiotow.Dane.Wszystkie()
                .FirstOrDefault(x => x.Id == idNabywcy);
        }

        #endregion

    }
}
