/*
 * Checks each position of an incoming document against the nexo assortment and, depending on
 * Ustawienia.RodzajAsor, either reports missing cards, accepts them as one-time services, or
 * creates them through DodajTowar. Two overloads run the same flow, one for an EDI EDocument and
 * one for a PreDokument, sharing ZnajdzTowar, DodajTowar, PobierzNazweDlaUslugiJednorazowej and
 * the static Worker used for progress and cancellation. Lookup errors, cancellation and invalid
 * one-time services stop the run at once, while missing or failed cards are collected and cause a
 * single exception after the loop.
 */
using zenrilor.PreEncjeERP;

namespace NexoHelper
{
    /// <summary>
    ///  This class is used to interact with the InsERT nexo Sfera ERP system.
    /// </summary>
    public static partial class NexoHelperCore
    {
        /// <summary>
        /// Returns true when no position is left unresolved and otherwise throws, so a caller never
        /// receives false. In demo mode only the first three positions (indices 0, 1 and 2) may
        /// create new cards.
        /// </summary>
        private static bool UzupelnijTowary(erpLinker_EDI_XML.EDocument eDocument, bool demo)
        {
            // Cleared only on a missing card with RodzajAsor set to Brak or on a failed
            // DodajTowar, so the loop keeps going and every such position gets its own log entry
            // before the final exception.
            var dodano = true;
            for (var i = 0; i < eDocument.Items.Count; i++)
            {
                // Counters are 1-based for the user, so with 5 items the first pass reports 1 of
                // 5.
                Worker?.ReportProgress(-1, new WiadomoscLoga(i + 1, eDocument.Items.Count, "Sprawdzanie towarów z pliku"));
                // Checked before each position, so a cancel request takes effect at the next item
                // and aborts the whole method by exception.
                if (Worker?.CancellationPending ?? false)
                    throw new Exception("Zatrzymano przez użytkownika");

                if (eDocument.Items[i].IsOneTimeService)
                {
                    // A one-time service needs a derivable name; without one the run stops
                    // immediately, reporting the 1-based position number.
                    if (string.IsNullOrEmpty(PobierzNazweDlaUslugiJednorazowej(eDocument.Items[i])))
                        throw new Exception("Błąd dodawania jako usługa jednorazowa nieznalezionej pozycji - Brak nazwy lub symbolu. Uzupełnij dane pozycji nr: " + (i + 1));
                }

                else
                {
                    InsERT.Moria.ModelDanych.Asortyment? towar = null;
                    try
                    {
                        towar = ZnajdzTowar(eDocument.Items[i]);
                    }
                    catch (Exception ex)
                    {
                        // Only the original message is kept, prefixed with the position number;
                        // unlike add failures, a lookup error ends the run immediately.
                        throw new Exception($"Błąd podczas wyszukiwania asortymentu (poz. nr: {i + 1}): " + ex.Message);
                    }

                    if (towar == null)
                    {
                        // Runs only when no card was found; found positions need no further
                        // action.
                        if (Ustawienia.RodzajAsor == ERodzajAsor.Brak)
                        {
                            dodano = false;
                            Worker?.ReportProgress(Funkcje.LiczProcent(i, eDocument.Items.Count), new WiadomoscLoga($"Nie znaleziono w Subiekcie towaru: [{eDocument.Items[i].SKU}] {eDocument.Items[i].Name}"));
                        }
                        else if (Ustawienia.RodzajAsor == ERodzajAsor.UslugaJednorazowa)
                        {
                            // Only a warning is logged and dodano stays true, so this setting
                            // never blocks the document.
                            var komunikat = $"Pozycja [{eDocument.Items[i].SKU}] {eDocument.Items[i].Name}: będzie dodana jako usługa jednorazowa (ponieważ nie znaleziono)";
                            Worker?.ReportProgress(-1, new WiadomoscLoga(komunikat, ERodzajInfo.Ostrzezenie));
                        }
                        else
                        {
                            // For i = 3 and above the add is skipped and logged, but dodano is not
                            // cleared, so skipped positions do not trigger the final exception.
                            if (demo && i > 2)
                            {
                                Worker?.ReportProgress(Funkcje.LiczProcent(i, eDocument.Items.Count), new WiadomoscLoga($"Wersja testowa - pominięto dodawanie [{eDocument.Items[i].SKU}]"));
                            }
                            else
                            {
                                try
                                {
                                    DodajTowar(eDocument.Items[i]);
                                }
                                catch (Exception ex)
                                {
                                    // The failure is logged with the SKU and the loop moves on to
                                    // the next position.
                                    dodano = false;
                                    Worker?.ReportProgress(Funkcje.LiczProcent(i, eDocument.Items.Count), new WiadomoscLoga($"Błąd podczas dodawania towaru [{eDocument.Items[i].SKU}]: {ex.Message}"));
                                }
                            }
                        }
                    }
                }

            }

            // Raised once after all positions were checked, so the log already lists every missing
            // card.
            if (!dodano)
                throw new Exception($"Nie można dodać dokumentu ze względu na brakujące kartoteki w Subiekcie");

            return dodano;
        }

        /// <summary>
        /// Same flow as the EDocument overload, but reads the nested Towar of each product and uses
        /// Symbol and Nazwa in messages instead of SKU and Name.
        /// </summary>
        private static bool UzupelnijTowary(PreDokument preDokument, bool demo)
        {
            var dodano = true;
            for (var i = 0; i < preDokument.Produkty.Count; i++)
            {
                Worker?.ReportProgress(-1, new WiadomoscLoga(i + 1, preDokument.Produkty.Count, "Sprawdzanie towarów z pliku"));
                if (Worker?.CancellationPending ?? false)
                    throw new Exception("Zatrzymano przez użytkownika");

                if (preDokument.Produkty[i].UslugaJednorazowa)
                {
                    // Passes when either the product's own UslugaJednorazowaNazwa is set or a name
                    // can be derived from its Towar; only when both are empty is the position
                    // rejected.
                    if (string.IsNullOrEmpty(preDokument.Produkty[i].UslugaJednorazowaNazwa) && string.IsNullOrEmpty(PobierzNazweDlaUslugiJednorazowej(preDokument.Produkty[i].Towar)))
                        throw new Exception("Błąd dodawania jako usługa jednorazowa nieznalezionej pozycji - Brak nazwy lub symbolu. Uzupełnij dane pozycji nr: " + (i + 1));
                }

                else
                {
                    InsERT.Moria.ModelDanych.Asortyment? towar = null;
                    try
                    {
                        towar = ZnajdzTowar(preDokument.Produkty[i].Towar);
                    }
                    catch (Exception ex)
                    {
                        throw new Exception($"Błąd podczas wyszukiwania asortymentu (poz. nr: {i + 1}): " + ex.Message);
                    }

                    if (towar == null)
                    {
                        if (Ustawienia.RodzajAsor == ERodzajAsor.Brak)
                        {
                            dodano = false;
                            Worker?.ReportProgress(Funkcje.LiczProcent(i, preDokument.Produkty.Count), new WiadomoscLoga($"Nie znaleziono w Subiekcie towaru: [{preDokument.Produkty[i].Towar.Symbol}] {preDokument.Produkty[i].Towar.Nazwa}"));
                        }
                        else if (Ustawienia.RodzajAsor == ERodzajAsor.UslugaJednorazowa)
                        {
                            var komunikat = $"Pozycja [{preDokument.Produkty[i].Towar.Symbol}] {preDokument.Produkty[i].Towar.Nazwa}: będzie dodana jako usługa jednorazowa (ponieważ nie znaleziono)";
                            Worker?.ReportProgress(-1, new WiadomoscLoga(komunikat, ERodzajInfo.Ostrzezenie));
                        }
                        else
                        {
                            if (demo && i > 2)
                            {
                                Worker?.ReportProgress(Funkcje.LiczProcent(i, preDokument.Produkty.Count), new WiadomoscLoga($"Wersja testowa - pominięto dodawanie [{preDokument.Produkty[i].Towar.Symbol}]"));
                            }
                            else
                            {
                                try
                                {
                                    DodajTowar(preDokument.Produkty[i].Towar);
                                }
                                catch (Exception ex)
                                {
                                    dodano = false;
                                    Worker?.ReportProgress(Funkcje.LiczProcent(i, preDokument.Produkty.Count), new WiadomoscLoga($"Błąd podczas dodawania towaru [{preDokument.Produkty[i].Towar.Symbol}]: {ex.Message}"));
                                }
                            }
                        }
                    }
                }

            }

            if (!dodano)
                throw new Exception($"Nie można dodać dokumentu ze względu na brakujące kartoteki w Subiekcie");

            return dodano;
        }
    }
}
