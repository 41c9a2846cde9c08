/*
 * Finds a single product record (Asortyment) by one attribute chosen through an ERozpoznajTowaryWg
 * value. ZnajdzTowar reads the records from the shared managerAsortymentow data set, skips records
 * in the recycle bin, and compares the chosen attribute to the given text case-insensitively by
 * lower-casing both sides. Each key follows the same pattern. Empty input either throws or yields
 * null depending on zwrocWyjatekGdyPuste, and no match yields null. For every key except Symbol,
 * more than one match throws a SystemException reporting the count.
 */
using InsERT.Moria.ModelDanych;
using InsERT.Moria.Sfera;
using zenrilor.PreEncjeERP;
using System;
using System.Linq;

namespace NexoHelper
{
    public static partial class NexoHelperCore
    {
        public static Asortyment ZnajdzTowar(string wartosc, ERozpoznajTowaryWg klucz, bool zwrocWyjatekGdyPuste = true)
        {
            // Stays null unless a case assigns a match, so the single return at the end covers the
            // no-match and tolerated-empty outcomes alike.
            Asortyment asortyment = null;
            // Every case first checks emptiness through IsNotEmpty, then searches and breaks out.
            // The break inside the if block is what keeps a completed search from falling into the
            // empty-value throw placed after it.
            switch (klucz)
            {
                case ERozpoznajTowaryWg.Symbol:                    
                    if (wartosc.IsNotEmpty())
                    {
                        // Unlike the other keys, Symbol uses FirstOrDefault without checking for
                        // duplicates. Two records whose symbols differ only in letter case
                        // therefore resolve to whichever comes first in enumeration instead of
                        // raising an ambiguity error. Example: searching "abc-1" matches a stored
                        // "ABC-1".
                        asortyment = managerAsortymentow.Dane.Wszystkie().Where(x => x.Symbol.ToLower() == wartosc.ToLower() && x.IsInRecycleBin == false).FirstOrDefault();
                        break;
                    }
                    // Reached only for empty input. With the flag false the method falls through
                    // and returns null, which the caller cannot tell apart from a not-found
                    // result.
                    if (zwrocWyjatekGdyPuste)
                        throw new SystemException("Puste pole symbol");
                    break;

                case ERozpoznajTowaryWg.KodKreskowy:
                    if (wartosc.IsNotEmpty())
                    {
                        // A product matches if the text equals one of three barcodes: the primary
                        // barcode of its base unit of measure, the primary barcode of any of its
                        // units, or any barcode listed under any unit. Where tests each product
                        // once, so a product with several matching barcodes still counts as one
                        // match.
                        var towary = managerAsortymentow.Dane.Wszystkie().Where(a => (a.PodstawowaJednostkaMiaryAsortymentu.PodstawowyKodKreskowy.Kod.ToLower() == wartosc.ToLower()
                                        || a.JednostkiMiar.Any(j => j.PodstawowyKodKreskowy.Kod.ToLower() == wartosc.ToLower())
                                        || a.JednostkiMiar.Any(j => j.KodyKreskowe.Any(k => k.Kod.ToLower() == wartosc.ToLower())))
                                    && a.IsInRecycleBin == false).ToList();
                        // ToList materialises the matches so Count can be read. Exactly one match
                        // is returned, and zero leaves null. Several matches throw with the count
                        // and the searched text; for example, two products sharing barcode 590123
                        // give "Istnieje 2 towarów o takim kodzie kreskowym (590123)." followed by
                        // a newline.
                        if (towary.Count == 1)
                            asortyment = towary.First();
                        else if (towary.Count > 1)
                            throw new SystemException("Istnieje " + towary.Count + " towarów o takim kodzie kreskowym (" + wartosc + ").\n");
                        break;
                    }
                    if (zwrocWyjatekGdyPuste)
                        throw new SystemException("Puste pole Kodu Kreskowego");
                    break;

                case ERozpoznajTowaryWg.NazwaTowaru:
                    if (wartosc.IsNotEmpty())
                    {
                        // Whole-name equality only, with no substring or prefix matching, so
                        // "Śruba" finds "śruba" but not "Śruba M6".
                        var towary = managerAsortymentow.Dane.Wszystkie().Where(a => a.Nazwa.ToLower() == wartosc.ToLower() && a.IsInRecycleBin == false).ToList();
                        // Same one-match, many-throw, zero-null rule as the barcode case. The
                        // message quotes the value exactly as the caller passed it.
                        if (towary.Count == 1)
                            asortyment = towary.First();
                        else if (towary.Count > 1)
                            throw new SystemException("Istnieje " + towary.Count + " towarów o takiej nazwie (" + wartosc + ").\n");
                        break;
                    }
                    if (zwrocWyjatekGdyPuste)
                        throw new SystemException("Puste pole Nazwa; ");
                    break;

                case ERozpoznajTowaryWg.SymbolUDostawcy:
                    if (wartosc.IsNotEmpty())
                    {
                        // Searches the per-party entries in DaneAsortymentuDlaPodmiotow. A product
                        // is selected if any one entry's Symbol matches, so a product carrying the
                        // same symbol under two parties still counts once. Two different products
                        // that share a symbol throw.
                        var towary = managerAsortymentow.Dane.Wszystkie().Where(a => a.DaneAsortymentuDlaPodmiotow.Any(d => d.Symbol.ToLower() == wartosc.ToLower()) && a.IsInRecycleBin == false).ToList();
                        if (towary.Count == 1)
                            asortyment = towary.First();
                        else if (towary.Count > 1)
                            throw new SystemException("Istnieje " + towary.Count + " towarów o takiem symbolu u dostawcy lub producenta (" + wartosc + ").\n");
                        break;
                    }
                    if (zwrocWyjatekGdyPuste)
                        throw new SystemException("Puste pole Symbolu dostawcy");
                    break;

                case ERozpoznajTowaryWg.Opis:
                    if (wartosc.IsNotEmpty())
                    {
                        // Compares the whole description text for equality. A product's
                        // description only matches if it equals the searched text entirely.
                        var towary = managerAsortymentow.Dane.Wszystkie().Where(a => a.Opis.ToLower() == wartosc.ToLower() && a.IsInRecycleBin == false).ToList();
                        if (towary.Count == 1)
                            asortyment = towary.First();
                        else if (towary.Count > 1)
                            throw new SystemException("Istnieje " + towary.Count + " towarów z takim opisem (" + wartosc + ").\n");
                        break;
                    }
                    if (zwrocWyjatekGdyPuste)
                        throw new SystemException("Puste pole Opis towaru");
                    break;

                case ERozpoznajTowaryWg.Uwagi:
                    if (wartosc.IsNotEmpty())
                    {
                        // Same exact-equality pattern applied to the Uwagi field.
                        var towary = managerAsortymentow.Dane.Wszystkie().Where(a => a.Uwagi.ToLower() == wartosc.ToLower() && a.IsInRecycleBin == false).ToList();
                        if (towary.Count == 1)
                            asortyment = towary.First();
                        else if (towary.Count > 1)
                            throw new SystemException("Istnieje " + towary.Count + " towarów z takimi uwagami (" + wartosc + ").\n");
                        break;
                    }
                    if (zwrocWyjatekGdyPuste)
                        throw new SystemException("Puste pole Uwagi towaru");
                    break;

                case ERozpoznajTowaryWg.PW1:
                    if (wartosc.IsNotEmpty())
                    {
                        // Cases PW1 through PW8 differ only in which of the eight PolaWlasne
                        // fields they compare and in the field number quoted in their messages. A
                        // change to one usually has to be repeated in the other seven.
                        var towary = managerAsortymentow.Dane.Wszystkie().Where(a => a.PolaWlasne.PoleWlasne1.ToLower() == wartosc.ToLower() && a.IsInRecycleBin == false).ToList();
                        if (towary.Count == 1)
                            asortyment = towary.First();
                        else if (towary.Count > 1)
                            throw new SystemException("Istnieje " + towary.Count + " towarów z taką wartością w Polu własnym nr 1 (" + wartosc + ").\n");
                        break;
                    }
                    if (zwrocWyjatekGdyPuste)
                        throw new SystemException("Puste pole Pole własne 1");
                    break;

                case ERozpoznajTowaryWg.PW2:
                    if (wartosc.IsNotEmpty())
                    {
                        // Compares custom field 2 alone; a value held only in another custom field
                        // is not found here.
                        var towary = managerAsortymentow.Dane.Wszystkie().Where(a => a.PolaWlasne.PoleWlasne2.ToLower() == wartosc.ToLower() && a.IsInRecycleBin == false).ToList();
                        if (towary.Count == 1)
                            asortyment = towary.First();
                        else if (towary.Count > 1)
                            throw new SystemException("Istnieje " + towary.Count + " towarów z taką wartością w Polu własnym nr 2 (" + wartosc + ").\n");
                        break;
                    }
                    if (zwrocWyjatekGdyPuste)
                        throw new SystemException("Puste pole Pole własne 2");
                    break;

                case ERozpoznajTowaryWg.PW3:
                    if (wartosc.IsNotEmpty())
                    {
                        var towary = managerAsortymentow.Dane.Wszystkie().Where(a => a.PolaWlasne.PoleWlasne3.ToLower() == wartosc.ToLower() && a.IsInRecycleBin == false).ToList();
                        if (towary.Count == 1)
                            asortyment = towary.First();
                        else if (towary.Count > 1)
                            throw new SystemException("Istnieje " + towary.Count + " towarów z taką wartością w Polu własnym nr 3 (" + wartosc + ").\n");
                        break;
                    }
                    if (zwrocWyjatekGdyPuste)
                        throw new SystemException("Puste pole Pole własne 3");
                    break;

                case ERozpoznajTowaryWg.PW4:
                    if (wartosc.IsNotEmpty())
                    {
                        var towary = managerAsortymentow.Dane.Wszystkie().Where(a => a.PolaWlasne.PoleWlasne4.ToLower() == wartosc.ToLower() && a.IsInRecycleBin == false).ToList();
                        if (towary.Count == 1)
                            asortyment = towary.First();
                        else if (towary.Count > 1)
                            throw new SystemException("Istnieje " + towary.Count + " towarów z taką wartością w Polu własnym nr 4 (" + wartosc + ").\n");
                        break;
                    }
                    if (zwrocWyjatekGdyPuste)
                        throw new SystemException("Puste pole Pole własne 4");
                    break;

                case ERozpoznajTowaryWg.PW5:
                    if (wartosc.IsNotEmpty())
                    {
                        var towary = managerAsortymentow.Dane.Wszystkie().Where(a => a.PolaWlasne.PoleWlasne5.ToLower() == wartosc.ToLower() && a.IsInRecycleBin == false).ToList();
                        if (towary.Count == 1)
                            asortyment = towary.First();
                        else if (towary.Count > 1)
                            throw new SystemException("Istnieje " + towary.Count + " towarów z taką wartością w Polu własnym nr 5 (" + wartosc + ").\n");
                        break;
                    }
                    if (zwrocWyjatekGdyPuste)
                        throw new SystemException("Puste pole Pole własne 5");
                    break;

                case ERozpoznajTowaryWg.PW6:
                    if (wartosc.IsNotEmpty())
                    {
                        var towary = managerAsortymentow.Dane.Wszystkie().Where(a => a.PolaWlasne.PoleWlasne6.ToLower() == wartosc.ToLower() && a.IsInRecycleBin == false).ToList();
                        if (towary.Count == 1)
                            asortyment = towary.First();
                        else if (towary.Count > 1)
                            throw new SystemException("Istnieje " + towary.Count + " towarów z taką wartością w Polu własnym nr 6 (" + wartosc + ").\n");
                        break;
                    }
                    if (zwrocWyjatekGdyPuste)
                        throw new SystemException("Puste pole Pole własne 6");
                    break;

                case ERozpoznajTowaryWg.PW7:
                    if (wartosc.IsNotEmpty())
                    {
                        var towary = managerAsortymentow.Dane.Wszystkie().Where(a => a.PolaWlasne.PoleWlasne7.ToLower() == wartosc.ToLower() && a.IsInRecycleBin == false).ToList();
                        if (towary.Count == 1)
                            asortyment = towary.First();
                        else if (towary.Count > 1)
                            throw new SystemException("Istnieje " + towary.Count + " towarów z taką wartością w Polu własnym nr 7 (" + wartosc + ").\n");
                        break;
                    }
                    if (zwrocWyjatekGdyPuste)
                        throw new SystemException("Puste pole Pole własne 7");
                    break;

                case ERozpoznajTowaryWg.PW8:
                    if (wartosc.IsNotEmpty())
                    {
                        var towary = managerAsortymentow.Dane.Wszystkie().Where(a => a.PolaWlasne.PoleWlasne8.ToLower() == wartosc.ToLower() && a.IsInRecycleBin == false).ToList();
                        if (towary.Count == 1)
                            asortyment = towary.First();
                        else if (towary.Count > 1)
                            throw new SystemException("Istnieje " + towary.Count + " towarów z taką wartością w Polu własnym nr 8 (" + wartosc + ").\n");
                        break;
                    }
                    if (zwrocWyjatekGdyPuste)
                        throw new SystemException("Puste pole Pole własne 8");
                    break;

                case ERozpoznajTowaryWg.PW_dowolne:
                    if (wartosc.IsNotEmpty())
                    {
                        // Lower-cased once here so the eight comparisons below reuse it. As a side
                        // effect, the ambiguity message shows the lowered text rather than what
                        // the caller passed, e.g. "ABC" is reported as "(abc)".
                        wartosc = wartosc.ToLower();
                        // A product matches if any of its eight custom fields equals the value.
                        // The same text stored in two fields of one product still yields one
                        // match. The same text in fields of two different products is reported as
                        // ambiguous, even when the fields differ (field 1 on one product, field 5
                        // on the other).
                        var towary = managerAsortymentow.Dane.Wszystkie().Where(a => (a.PolaWlasne.PoleWlasne1.ToLower() == wartosc
                                                                                                                || a.PolaWlasne.PoleWlasne2.ToLower() == wartosc
                                                                                                                || a.PolaWlasne.PoleWlasne3.ToLower() == wartosc
                                                                                                                || a.PolaWlasne.PoleWlasne4.ToLower() == wartosc
                                                                                                                || a.PolaWlasne.PoleWlasne5.ToLower() == wartosc
                                                                                                                || a.PolaWlasne.PoleWlasne6.ToLower() == wartosc
                                                                                                                || a.PolaWlasne.PoleWlasne7.ToLower() == wartosc 
                                                                                                                || a.PolaWlasne.PoleWlasne8.ToLower() == wartosc)
                                                                                                            && a.IsInRecycleBin == false).ToList();
                        // The count-based decision is the same as in the single-field cases,
                        // applied to the combined any-field match.
                        if (towary.Count == 1)
                            asortyment = towary.First();
                        else if (towary.Count > 1)
                            throw new SystemException("Istnieje " + towary.Count + " towarów z taką wartością w Polu własnym (" + wartosc + ").\n");
                        break;
                    }
                    // The empty-value message names no field number because this key covers all
                    // eight fields.
                    if (zwrocWyjatekGdyPuste)
                        throw new SystemException("Puste pole Pole własne");
                    break;

                default:
                    // Thrown for any enum value without a case here, whatever zwrocWyjatekGdyPuste
                    // is. It is a plain Exception, not a SystemException, so callers catching only
                    // SystemException will not catch it.
                    throw new Exception( "Nie znaleziono klucza według, którego ma być wyszukiwany towar; ");
            }

            // Holds the unique match (or, for Symbol, the first match). It is null when nothing
            // matched or when empty input was tolerated.
            return asortyment;
        }
    }
}
