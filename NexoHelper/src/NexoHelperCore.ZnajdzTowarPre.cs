/*
 * Converts GTU codes between free text and a power-of-two integer form, maps an item kind to an
 * EDI item type, and finds an Asortyment for an incoming PreTowar. The lookup reads the global
 * setting Ustawienia.RozpoznajTowaryWg to choose which PreTowar field to use and which search mode
 * to pass to the three-argument ZnajdzTowar overload, always with true as the third argument. In
 * the single-key modes an empty required field throws. The Dowolne mode instead tries a fixed
 * sequence of fields and modes and returns the first match, or null. The two ZnajdzKodGTU
 * overloads invert each other for the thirteen recognised codes, with code n mapping to 2^(n-1).
 */
using zenrilor.PreEncjeERP;
using erpLinker_EDI_XML;
using InsERT;
using InsERT.Moria.API;
using InsERT.Moria.DaneDomyslne;
using InsERT.Moria.ModelDanych;
using InsERT.Mox.Core;
using InsERT.Mox.EntityFrameworkSupport;
using Microsoft.Data.SqlClient;

namespace NexoHelper;

public static partial class NexoHelperCore
{
    #region GTU

    /// <summary>
    /// Konwertuj kod GTU niestandardowy na Predefiniowany
    /// </summary>
    private static int? ZnajdzKodGTU(string? wartosc)
    {
        // Null, empty or whitespace-only input skips every comparison and falls through to the
        // final null.
        if (!String.IsNullOrWhiteSpace(wartosc))
        {
            // Inner spaces are removed and the text is upper-cased, so " gtu 05" becomes "GTU05"
            // and matches the fifth branch, returning 16. Accepted forms are the bare number, the
            // number with a leading zero, and either of those prefixed with GTU.
            wartosc = wartosc.Replace(" ", "").Trim().ToUpper();

            // "BRAK" and "NULL" return null explicitly, which is the same result an unrecognised
            // value gets at the end.
            if (wartosc == "BRAK" || wartosc == "NULL")
                return null;

            else if (wartosc == "1" || wartosc == "01" || wartosc == "GTU01" || wartosc == "GTU1")
                return 1;

            else if (wartosc == "2" || wartosc == "02" || wartosc == "GTU02" || wartosc == "GTU2")
                return 2;
            
            else if (wartosc == "3" || wartosc == "03" || wartosc == "GTU03" || wartosc == "GTU3")
                return 4;
            
            else if (wartosc == "4" || wartosc == "04" || wartosc == "GTU04" || wartosc == "GTU4")
                return 8;

            else if (wartosc == "5" || wartosc == "05" || wartosc == "GTU05" || wartosc == "GTU5")
                return 16;

            else if (wartosc == "6" || wartosc == "06" || wartosc == "GTU06" || wartosc == "GTU6")
                return 32;

            else if (wartosc == "7" || wartosc == "07" || wartosc == "GTU07" || wartosc == "GTU7")
                return 64;

            else if (wartosc == "8" || wartosc == "08" || wartosc == "GTU08" || wartosc == "GTU8")
                return 128;

            else if (wartosc == "9" || wartosc == "09" || wartosc == "GTU09" || wartosc == "GTU9")
                return 256;

            else if (wartosc == "10" || wartosc == "10" || wartosc == "GTU10" || wartosc == "GTU10")
                return 512;

            else if (wartosc == "11" || wartosc == "11" || wartosc == "GTU11" || wartosc == "GTU11")
                return 1024;

            else if (wartosc == "12" || wartosc == "12" || wartosc == "GTU12" || wartosc == "GTU12")
                return 2048;

            else if (wartosc == "13" || wartosc == "13" || wartosc == "GTU13" || wartosc == "GTU13")
                return 4096;
        }
        // Reached for blank input and for any text outside codes 1 to 13, for example "GTU14" or
        // "5A".
        return null;
    }

    /// <summary>
    /// Konwertuj kod GTU Predefiniowany na niestandardowy
    /// </summary>
    private static string? ZnajdzKodGTU(int? wartosc)
    {
        // Only the thirteen single powers of two from 1 to 4096 map back to text. Any other value
        // returns null, including a combined value such as 3 (1 + 2). For example, 256 yields
        // "09", so ZnajdzKodGTU(ZnajdzKodGTU("9")) gives "09".
        if (wartosc.HasValue == false)
            return null;
        else if (wartosc == 1)
            return "01";

        else if (wartosc == 2)
            return "02";

        else if (wartosc == 4)
            return "03";

        else if (wartosc == 8)
            return "04";

        else if (wartosc == 16)
            return "05";

        else if (wartosc == 32)
            return "06";

        else if (wartosc == 64)
            return "07";

        else if (wartosc == 128)
            return "08";

        else if (wartosc == 256)
            return "09";

        else if (wartosc == 512)
            return "10";

        else if (wartosc == 1024)
            return "11";

        else if (wartosc == 2048)
            return "12";

        else if (wartosc == 4096)
            return "13";

        // Reached for any integer that is not exactly one of the thirteen values above.
        return null;
    }
    #endregion

    /// <summary>
    /// Picks the EDI line type from an item kind: titService when CzyUsluga reports a service,
    /// otherwise titTovar.
    /// </summary>
    private static EDocumentItemType PobierzTypAsortymentu(RodzajAsortymentu? rodzaj)
    {
        if (rodzaj is not null)
        {
            if (rodzaj.CzyUsluga())
                return EDocumentItemType.titService;

            return EDocumentItemType.titTovar;
        }
        // A missing kind (null) is treated as goods, the same result as a non-service kind.
        return EDocumentItemType.titTovar;
    }

    #region Funkcje

    #region Znajdowanie asortymentu na podstawie opcji programu

    /// <summary>
    /// Finds the catalogue item for an imported line according to the configured recognition key.
    /// When the search runs but finds nothing, the result is null. For modes with a required field,
    /// an empty field throws a SystemException instead.
    /// </summary>
    public static Asortyment? ZnajdzTowar(PreTowar preTowar)
    {
        Asortyment? towar = null;

        // The setting is global, so every call in the process uses the same recognition key until
        // the setting changes.
        switch (Ustawienia.RozpoznajTowaryWg)
        {
            case ERozpoznajTowaryWg.Symbol:
                // Symbol, KodKreskowy and NazwaTowaru modes have no fallback field. An empty value
                // throws rather than returning null.
                if (preTowar.Symbol.IsNotEmpty())
                    towar = ZnajdzTowar(preTowar.Symbol, ERozpoznajTowaryWg.Symbol, true);
                else
                    throw new SystemException($"Nie można wyszukać towaru polu Symbol, ponieważ jest on pusty");
                break;
            case ERozpoznajTowaryWg.KodKreskowy:
                if (preTowar.KodKreskowy.IsNotEmpty())
                    towar = ZnajdzTowar(preTowar.KodKreskowy, ERozpoznajTowaryWg.KodKreskowy, true);
                else
                    throw new SystemException($"Nie można wyszukać towaru polu Kod kreskowy, ponieważ jest on pusty");
                break;
            case ERozpoznajTowaryWg.NazwaTowaru:
                if (preTowar.Nazwa.IsNotEmpty())
                    towar = ZnajdzTowar(preTowar.Nazwa, ERozpoznajTowaryWg.NazwaTowaru, true);
                else
                    throw new SystemException($"Nie można wyszukać towaru polu Nazwa, ponieważ jest ona pusta");
                break;
            case ERozpoznajTowaryWg.SymbolUDostawcy:
                // SymbolDostawcy is preferred, with Symbol as the fallback. The exception is
                // thrown only when both are empty.
                if (preTowar.Symbol.IsNotEmpty() || preTowar.SymbolDostawcy.IsNotEmpty())
                    towar = ZnajdzTowar(preTowar.SymbolDostawcy.IsNotEmpty() ? preTowar.SymbolDostawcy : preTowar.Symbol, ERozpoznajTowaryWg.SymbolUDostawcy, true);
                else
                    throw new SystemException($"Nie można wyszukać towaru polu Symbol u Dostawcy, ponieważ jest on pusty");
                break;
            case ERozpoznajTowaryWg.Opis:
                // Opis is searched when present, otherwise Symbol is searched in Opis mode. The
                // Uwagi branch below follows the same pattern.
                if (preTowar.Symbol.IsNotEmpty() || preTowar.Opis.IsNotEmpty())
                    towar = ZnajdzTowar(preTowar.Opis.IsNotEmpty() ? preTowar.Opis : preTowar.Symbol, ERozpoznajTowaryWg.Opis, true);
                else
                    throw new SystemException($"Nie można wyszukać towaru polu Opis, ponieważ jest on pusty");
                break;
            case ERozpoznajTowaryWg.Uwagi:
                if (preTowar.Symbol.IsNotEmpty() || preTowar.Uwagi.IsNotEmpty())
                    towar = ZnajdzTowar(preTowar.Uwagi.IsNotEmpty() ? preTowar.Uwagi : preTowar.Symbol, ERozpoznajTowaryWg.Uwagi, true);
                else
                    throw new SystemException($"Nie można wyszukać towaru polu Uwagi, ponieważ jest ono puste");
                break;
            case ERozpoznajTowaryWg.PW1:
                // PW1 to PW8 all read the single PoleWlasne field, falling back to Symbol. Only
                // the mode passed on differs, so the chosen mode alone decides which custom field
                // is matched.
                if (preTowar.Symbol.IsNotEmpty() || preTowar.PoleWlasne.IsNotEmpty())
                    towar = ZnajdzTowar(preTowar.PoleWlasne.IsNotEmpty() ? preTowar.PoleWlasne : preTowar.Symbol, ERozpoznajTowaryWg.PW1, true);
                else
                    throw new SystemException($"Nie można wyszukać towaru polu Pole własne 1, ponieważ jest ono puste");
                break;
            case ERozpoznajTowaryWg.PW2:
                if (preTowar.Symbol.IsNotEmpty() || preTowar.PoleWlasne.IsNotEmpty())
                    towar = ZnajdzTowar(preTowar.PoleWlasne.IsNotEmpty() ? preTowar.PoleWlasne : preTowar.Symbol, ERozpoznajTowaryWg.PW2, true);
                else
                    throw new SystemException($"Nie można wyszukać towaru polu Pole własne 2, ponieważ jest ono puste");
                break;
            case ERozpoznajTowaryWg.PW3:
                if (preTowar.Symbol.IsNotEmpty() || preTowar.PoleWlasne.IsNotEmpty())
                    towar = ZnajdzTowar(preTowar.PoleWlasne.IsNotEmpty() ? preTowar.PoleWlasne : preTowar.Symbol, ERozpoznajTowaryWg.PW3, true);
                else
                    throw new SystemException($"Nie można wyszukać towaru polu Pole własne 3, ponieważ jest ono puste");
                break;
            case ERozpoznajTowaryWg.PW4:
                if (preTowar.Symbol.IsNotEmpty() || preTowar.PoleWlasne.IsNotEmpty())
                    towar = ZnajdzTowar(preTowar.PoleWlasne.IsNotEmpty() ? preTowar.PoleWlasne : preTowar.Symbol, ERozpoznajTowaryWg.PW4, true);
                else
                    throw new SystemException($"Nie można wyszukać towaru polu Pole własne 4, ponieważ jest ono puste");
                break;
            case ERozpoznajTowaryWg.PW5:
                if (preTowar.Symbol.IsNotEmpty() || preTowar.PoleWlasne.IsNotEmpty())
                    towar = ZnajdzTowar(preTowar.PoleWlasne.IsNotEmpty() ? preTowar.PoleWlasne : preTowar.Symbol, ERozpoznajTowaryWg.PW5, true);
                else
                    throw new SystemException($"Nie można wyszukać towaru polu Pole własne 5, ponieważ jest ono puste");
                break;
            case ERozpoznajTowaryWg.PW6:
                if (preTowar.Symbol.IsNotEmpty() || preTowar.PoleWlasne.IsNotEmpty())
                    towar = ZnajdzTowar(preTowar.PoleWlasne.IsNotEmpty() ? preTowar.PoleWlasne : preTowar.Symbol, ERozpoznajTowaryWg.PW6, true);
                else
                    throw new SystemException($"Nie można wyszukać towaru polu Pole własne 6, ponieważ jest ono puste");
                break;
            case ERozpoznajTowaryWg.PW7:
                if (preTowar.Symbol.IsNotEmpty() || preTowar.PoleWlasne.IsNotEmpty())
                    towar = ZnajdzTowar(preTowar.PoleWlasne.IsNotEmpty() ? preTowar.PoleWlasne : preTowar.Symbol, ERozpoznajTowaryWg.PW7, true);
                else
                    throw new SystemException($"Nie można wyszukać towaru polu Pole własne 7, ponieważ jest ono puste");
                break;
            case ERozpoznajTowaryWg.PW8:
                if (preTowar.Symbol.IsNotEmpty() || preTowar.PoleWlasne.IsNotEmpty())
                    towar = ZnajdzTowar(preTowar.PoleWlasne.IsNotEmpty() ? preTowar.PoleWlasne : preTowar.Symbol, ERozpoznajTowaryWg.PW8, true);
                else
                    throw new SystemException($"Nie można wyszukać towaru polu Pole własne 8, ponieważ jest ono puste");
                break;
            case ERozpoznajTowaryWg.PW_dowolne:
                // Only this branch lower-cases the value before searching. For example, PoleWlasne
                // "AB-12" is searched as "ab-12".
                if (preTowar.Symbol.IsNotEmpty() || preTowar.PoleWlasne.IsNotEmpty())
                    towar = ZnajdzTowar((preTowar.PoleWlasne.IsNotEmpty() ? preTowar.PoleWlasne : preTowar.Symbol).ToLower(), ERozpoznajTowaryWg.PW_dowolne, true);
                else
                    throw new SystemException($"Nie można wyszukać towaru polu Pole własne, ponieważ jest ono puste");
                break;
            case ERozpoznajTowaryWg.Dowolne:
                // Tries keys from most to least specific and returns at the first match. When
                // every field is empty, nothing throws and the method ends with null.
                if (preTowar.Symbol.IsNotEmpty())
                {
                    // Symbol is tried first in Symbol mode.
                    towar = ZnajdzTowar(preTowar.Symbol, ERozpoznajTowaryWg.Symbol, true);
                    if (towar is not null) return towar;

                    // The supplier symbol, or Symbol again when it is empty, is searched in Symbol
                    // mode, not supplier-symbol mode.
                    towar = ZnajdzTowar(preTowar.SymbolDostawcy.IsNotEmpty() ? preTowar.SymbolDostawcy : preTowar.Symbol, ERozpoznajTowaryWg.Symbol, true);
                    if (towar is not null) return towar;
                }
                if (preTowar.KodKreskowy.IsNotEmpty())
                {
                    // The barcode is tried next, after both Symbol-mode attempts.
                    towar = ZnajdzTowar(preTowar.KodKreskowy, ERozpoznajTowaryWg.KodKreskowy, true);
                    if (towar is not null) return towar;
                }

                if (preTowar.SymbolDostawcy.IsNotEmpty())
                {
                    // This is the supplier-symbol mode attempt, reached only after both
                    // Symbol-mode attempts and the barcode attempt fail.
                    towar = ZnajdzTowar(preTowar.SymbolDostawcy, ERozpoznajTowaryWg.SymbolUDostawcy, true);
                    if (towar is not null) return towar;
                }
                if (preTowar.Nazwa.IsNotEmpty())
                {
                    // The name is tried after the code-like keys.
                    towar = ZnajdzTowar(preTowar.Nazwa, ERozpoznajTowaryWg.NazwaTowaru, true);
                    if (towar is not null) return towar;
                }
                if (preTowar.PoleWlasne.IsNotEmpty())
                {
                    // PoleWlasne is passed as is here, without the lower-casing used in the
                    // PW_dowolne branch.
                    towar = ZnajdzTowar(preTowar.PoleWlasne, ERozpoznajTowaryWg.PW_dowolne, true);
                    if (towar is not null) return towar;
                }
                if (preTowar.Symbol.IsNotEmpty())
                {
                    // Symbol is retried against custom fields, description and remarks, in that
                    // order, again without lower-casing.
                    towar = ZnajdzTowar(preTowar.Symbol, ERozpoznajTowaryWg.PW_dowolne, true);
                    if (towar is not null) return towar;

                    towar = ZnajdzTowar(preTowar.Symbol, ERozpoznajTowaryWg.Opis, true);
                    if (towar is not null) return towar;

                    towar = ZnajdzTowar(preTowar.Symbol, ERozpoznajTowaryWg.Uwagi, true);
                    if (towar is not null) return towar;
                }
                if (preTowar.Opis.IsNotEmpty())
                {
                    // The description value itself is tried before the remarks.
                    towar = ZnajdzTowar(preTowar.Opis, ERozpoznajTowaryWg.Opis, true);
                    if (towar is not null) return towar;
                }
                if (preTowar.Uwagi.IsNotEmpty())
                {
                    // This is the last attempt, so its result is returned directly, whether it is
                    // an item or null.
                    towar = ZnajdzTowar(preTowar.Uwagi, ERozpoznajTowaryWg.Uwagi, true);
                    return towar;
                }
                // Reached only when Uwagi is empty and no earlier attempt matched. towar is then
                // null.
                break;
            default:
                // A RozpoznajTowaryWg value with no matching case throws a plain Exception, not
                // the SystemException used for empty fields.
                throw new Exception("Nie znaleziono klucza według, którego ma być wyszukiwany towar; ");
        }

        // Returns the single-mode result, which may be null when the search found no item.
        return towar;
    }

    #endregion
    #endregion
}
