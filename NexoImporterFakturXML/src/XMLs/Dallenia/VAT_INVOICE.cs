/*
 * Defines for XmlSerializer the element tree of an uppercase-named VAT invoice layout. NAGLOWEK
 * gathers the PLATNIK, ODBIORCA and SPRZEDAWCA parties, each with an ADRES, together with
 * KATEGORIA, PLATNOSC, WALUTA and KWOTY. STAWKA_VAT carries line-level CENY, values and
 * quantities. Serialized members are raw strings or nested objects, and the XmlIgnore'd properties
 * ending in Field are typed views that reparse their string on each read and overwrite it on
 * write. Decimal views turn a comma into a dot, parse invariantly and give zero on failure, except
 * STAWKAField, which gives null; date views give null on failure.
 */
namespace NexoImporterFakturXML.XMLs.Dallenia;

using System.Globalization;
using System.Xml.Serialization;

/// <summary>
/// Address record reused by PLATNIK, ODBIORCA and SPRZEDAWCA; it also holds NUMER_KONTA_BANKOWEGO
/// and NAZWA_BANKU, all as untouched strings.
/// </summary>
[XmlRoot(ElementName = "ADRES")]
public class ADRES
{
    [XmlElement(ElementName = "KOD_POCZTOWY")]
    public string? KOD_POCZTOWY { get; set; }

    [XmlElement(ElementName = "MIASTO")]
    public string? MIASTO { get; set; }

    [XmlElement(ElementName = "ULICA")]
    public string? ULICA { get; set; }

    [XmlElement(ElementName = "KRAJ")]
    public string? KRAJ { get; set; }

    [XmlElement(ElementName = "NUMER_KONTA_BANKOWEGO")]
    public string? NUMER_KONTA_BANKOWEGO { get; set; }

    [XmlElement(ElementName = "NAZWA_BANKU")]
    public string? NAZWA_BANKU { get; set; }
}

/// <summary>
/// XmlRoot only matters when this type is serialized on its own. As a child of NAGLOWEK, its
/// element name comes from the property's XmlElement attribute.
/// </summary>
[XmlRoot(ElementName = "PLATNIK")]
public class PLATNIK
{
    [XmlElement(ElementName = "KOD")]
    public string? KOD { get; set; }

    [XmlElement(ElementName = "NIP")]
    public string? NIP { get; set; }

    [XmlElement(ElementName = "NAZWA")]
    public string? NAZWA { get; set; }

    [XmlElement(ElementName = "ADRES")]
    public ADRES? ADRES { get; set; }

    [XmlElement(ElementName = "GLN")]
    public string? GLN { get; set; }
}

/// <summary>
/// Has the same five members as PLATNIK but is a distinct type, so code handling both must treat
/// them separately.
/// </summary>
[XmlRoot(ElementName = "ODBIORCA")]
public class ODBIORCA
{
    [XmlElement(ElementName = "KOD")]
    public string? KOD { get; set; }

    [XmlElement(ElementName = "NIP")]
    public string? NIP { get; set; }

    [XmlElement(ElementName = "NAZWA")]
    public string? NAZWA { get; set; }

    [XmlElement(ElementName = "ADRES")]
    public ADRES? ADRES { get; set; }

    [XmlElement(ElementName = "GLN")]
    public string? GLN { get; set; }
}

/// <summary>
/// Unlike PLATNIK and ODBIORCA, this type has no KOD element.
/// </summary>
[XmlRoot(ElementName = "SPRZEDAWCA")]
public class SPRZEDAWCA
{
    [XmlElement(ElementName = "NIP")]
    public string? NIP { get; set; }

    [XmlElement(ElementName = "GLN")]
    public string? GLN { get; set; }

    [XmlElement(ElementName = "NAZWA")]
    public string? NAZWA { get; set; }

    [XmlElement(ElementName = "ADRES")]
    public ADRES? ADRES { get; set; }
}

[XmlRoot(ElementName = "KATEGORIA")]
public class KATEGORIA
{
    [XmlElement(ElementName = "KOD")]
    public string? KOD { get; set; }

    [XmlElement(ElementName = "OPIS")]
    public string? OPIS { get; set; }
}

[XmlRoot(ElementName = "PLATNOSC")]
public class PLATNOSC
{
    [XmlElement(ElementName = "FORMA")]
    public string? FORMA { get; set; }

    [XmlElement(ElementName = "TERMIN")]
    public string? TERMIN { get; set; }

    /// <summary>
    /// TERMIN is parsed under the current culture; absent or unparsable text gives null, so callers
    /// must handle null rather than assume a TERMIN exists.
    /// </summary>
    [XmlIgnore]
    public DateTime? TERMINField {
        get {
            if ( DateTime.TryParse(TERMIN, out DateTime value) ) {
                return value;
            }

            return null;
        }
        set => TERMIN = Convert.ToString(value);
    }

    [XmlElement(ElementName = "KWOTA")]
    public string? KWOTA { get; set; }

    /// <summary>
    /// "250,75" reads as 250.75; null or unparsable text reads as zero, so a zero KWOTA and a
    /// missing one look alike.
    /// </summary>
    [XmlIgnore]
    public decimal KWOTAField {
        get {
            if ( decimal.TryParse(KWOTA?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal value) ) {
                return value;
            }

            return decimal.Zero;
        }
        // Writes in the current culture, so the stored text may gain a comma separator; the getter
        // accepts either form when reading it back.
        set => KWOTA = Convert.ToString(value);
    }

    [XmlElement(ElementName = "KWOTA_W_WAL_SYSTEMOWEJ")]
    public string? KWOTA_W_WAL_SYSTEMOWEJ { get; set; }

    /// <summary>
    /// Parsed on its own, separately from KWOTA, and nothing here reconciles the two amounts; a
    /// missing element gives zero.
    /// </summary>
    [XmlIgnore]
    public decimal KWOTA_W_WAL_SYSTEMOWEJField {
        get {
            if ( decimal.TryParse(KWOTA_W_WAL_SYSTEMOWEJ?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal value) ) {
                return value;
            }

            return decimal.Zero;
        }
        set => KWOTA_W_WAL_SYSTEMOWEJ = Convert.ToString(value);
    }

    [XmlElement(ElementName = "WALUTA")]
    public WALUTA? WALUTA { get; set; }
}

/// <summary>
/// Appears inside PLATNOSC, NAGLOWEK and STAWKA_VAT. None of its members has a typed view, so
/// callers must parse KURS_L, KURS_M and KURS_DATA themselves.
/// </summary>
[XmlRoot(ElementName = "WALUTA")]
public class WALUTA
{
    [XmlElement(ElementName = "SYMBOL")]
    public string? SYMBOL { get; set; }

    [XmlElement(ElementName = "KURS_L")]
    public string? KURS_L { get; set; }

    [XmlElement(ElementName = "KURS_M")]
    public string? KURS_M { get; set; }

    [XmlElement(ElementName = "PLAT_WAL_OD_PLN")]
    public string? PLAT_WAL_OD_PLN { get; set; }

    [XmlElement(ElementName = "KURS_NUMER")]
    public string? KURS_NUMER { get; set; }

    [XmlElement(ElementName = "KURS_DATA")]
    public string? KURS_DATA { get; set; }
}

/// <summary>
/// Each total has a decimal view that uses the shared comma-to-dot parsing and falls back to zero.
/// </summary>
[XmlRoot(ElementName = "KWOTY")]
public class KWOTY
{
    [XmlElement(ElementName = "RAZEM_NETTO_WAL")]
    public string? RAZEM_NETTO_WAL { get; set; }

    [XmlIgnore]
    public decimal RAZEM_NETTO_WALField {
        get {
            if ( decimal.TryParse(RAZEM_NETTO_WAL?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal value) ) {
                return value;
            }

            return decimal.Zero;
        }
        set => RAZEM_NETTO_WAL = Convert.ToString(value);
    }

    [XmlElement(ElementName = "RAZEM_NETTO")]
    public string? RAZEM_NETTO { get; set; }

    /// <summary>
    /// For RAZEM_NETTO "-12,30" the view gives -12.30, since NumberStyles.Number allows a leading
    /// sign. Text followed by a trailing word fails and gives zero.
    /// </summary>
    [XmlIgnore]
    public decimal RAZEM_NETTOField {
        get {
            if ( decimal.TryParse(RAZEM_NETTO?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal value) ) {
                return value;
            }

            return decimal.Zero;
        }
        set => RAZEM_NETTO = Convert.ToString(value);
    }

    [XmlElement(ElementName = "RAZEM_BRUTTO")]
    public string? RAZEM_BRUTTO { get; set; }

    [XmlIgnore]
    public decimal RAZEM_BRUTTOField {
        get {
            if ( decimal.TryParse(RAZEM_BRUTTO?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal value) ) {
                return value;
            }

            return decimal.Zero;
        }
        set => RAZEM_BRUTTO = Convert.ToString(value);
    }

    [XmlElement(ElementName = "RAZEM_VAT")]
    public string? RAZEM_VAT { get; set; }

    /// <summary>
    /// The views do not cross-check the totals against each other, so inconsistent figures pass
    /// through unchanged.
    /// </summary>
    [XmlIgnore]
    public decimal RAZEM_VATField {
        get {
            if ( decimal.TryParse(RAZEM_VAT?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal value) ) {
                return value;
            }

            return decimal.Zero;
        }
        set => RAZEM_VAT = Convert.ToString(value);
    }
}

/// <summary>
/// Document header that nests the parties, category, payment, currency and totals, and keeps its
/// three dates as strings with nullable DateTime views.
/// </summary>
[XmlRoot(ElementName = "NAGLOWEK")]
public class NAGLOWEK
{
    [XmlElement(ElementName = "GENERATOR")]
    public string? GENERATOR { get; set; }

    [XmlElement(ElementName = "TYP_DOKUMENTU")]
    public string? TYP_DOKUMENTU { get; set; }

    [XmlElement(ElementName = "RODZAJ_DOKUMENTU")]
    public string? RODZAJ_DOKUMENTU { get; set; }

    [XmlElement(ElementName = "NUMER_PELNY")]
    public string? NUMER_PELNY { get; set; }

    [XmlElement(ElementName = "DATA_DOKUMENTU")]
    public string? DATA_DOKUMENTU { get; set; }

    /// <summary>
    /// Each date view reparses its string on every get using the current culture and returns null
    /// when the element is missing or unreadable; no parsed value is cached.
    /// </summary>
    [XmlIgnore]
    public DateTime? DATA_DOKUMENTUField {
        get {
            if ( DateTime.TryParse(DATA_DOKUMENTU, out DateTime value) ) {
                return value;
            }

            return null;
        }
        // Writing a date stores Convert.ToString's current-culture text, which the getter then
        // parses back under the same culture.
        set => DATA_DOKUMENTU = Convert.ToString(value);
    }

    [XmlElement(ElementName = "DATA_WYSTAWIENIA")]
    public string? DATA_WYSTAWIENIA { get; set; }

    [XmlIgnore]
    public DateTime? DATA_WYSTAWIENIAField {
        get {
            if ( DateTime.TryParse(DATA_WYSTAWIENIA, out DateTime value) ) {
                return value;
            }

            return null;
        }
        set => DATA_WYSTAWIENIA = Convert.ToString(value);
    }

    [XmlElement(ElementName = "DATA_OPERACJI")]
    public string? DATA_OPERACJI { get; set; }

    [XmlIgnore]
    public DateTime? DATA_OPERACJIField {
        get {
            if ( DateTime.TryParse(DATA_OPERACJI, out DateTime value) ) {
                return value;
            }

            return null;
        }
        set => DATA_OPERACJI = Convert.ToString(value);
    }

    /// <summary>
    /// The remaining scalar header elements, flags included, are kept only as raw strings with no
    /// typed views.
    /// </summary>
    [XmlElement(ElementName = "TERMIN_ZWROTU_KAUCJI")]
    public string? TERMIN_ZWROTU_KAUCJI { get; set; }

    [XmlElement(ElementName = "KOREKTA")]
    public string? KOREKTA { get; set; }

    [XmlElement(ElementName = "DETAL")]
    public string? DETAL { get; set; }

    [XmlElement(ElementName = "TYP_NETTO_BRUTTO")]
    public string? TYP_NETTO_BRUTTO { get; set; }

    [XmlElement(ElementName = "RABAT")]
    public string? RABAT { get; set; }

    [XmlElement(ElementName = "OPIS")]
    public string? OPIS { get; set; }

    /// <summary>
    /// A missing party element leaves its property null, so callers need null checks before reading
    /// its ADRES or NIP.
    /// </summary>
    [XmlElement(ElementName = "PLATNIK")]
    public PLATNIK? PLATNIK { get; set; }

    [XmlElement(ElementName = "ODBIORCA")]
    public ODBIORCA? ODBIORCA { get; set; }

    [XmlElement(ElementName = "SPRZEDAWCA")]
    public SPRZEDAWCA? SPRZEDAWCA { get; set; }

    [XmlElement(ElementName = "KATEGORIA")]
    public KATEGORIA? KATEGORIA { get; set; }

    [XmlElement(ElementName = "PLATNOSC")]
    public PLATNOSC? PLATNOSC { get; set; }

    /// <summary>
    /// The header has its own WALUTA besides the one inside PLATNOSC, and each is filled
    /// independently from its own element.
    /// </summary>
    [XmlElement(ElementName = "WALUTA")]
    public WALUTA? WALUTA { get; set; }

    [XmlElement(ElementName = "KWOTY")]
    public KWOTY? KWOTY { get; set; }

    [XmlElement(ElementName = "MAGAZYN_ZRODLOWY")]
    public string? MAGAZYN_ZRODLOWY { get; set; }

    [XmlElement(ElementName = "MAGAZYN_DOCELOWY")]
    public string? MAGAZYN_DOCELOWY { get; set; }

    [XmlElement(ElementName = "KAUCJE_PLATNOSCI")]
    public string? KAUCJE_PLATNOSCI { get; set; }

    [XmlElement(ElementName = "BLOKADA_PLATNOSCI")]
    public string? BLOKADA_PLATNOSCI { get; set; }

    [XmlElement(ElementName = "VAT_DLA_DOK_WAL")]
    public string? VAT_DLA_DOK_WAL { get; set; }

    [XmlElement(ElementName = "TRYB_NETTO_VAT")]
    public string? TRYB_NETTO_VAT { get; set; }
}

/// <summary>
/// Holds five price elements, each mirrored by a decimal view that uses comma-to-dot parsing and a
/// zero fallback.
/// </summary>
[XmlRoot(ElementName = "CENY")]
public class CENY
{
    [XmlElement(ElementName = "POCZATKOWA_WAL_CENNIKA")]
    public string? POCZATKOWA_WAL_CENNIKA { get; set; }

    [XmlIgnore]
    public decimal POCZATKOWA_WAL_CENNIKAField {
        get {
            if ( decimal.TryParse(POCZATKOWA_WAL_CENNIKA?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal value) ) {
                return value;
            }

            return decimal.Zero;
        }
        set => POCZATKOWA_WAL_CENNIKA = Convert.ToString(value);
    }

    [XmlElement(ElementName = "POCZATKOWA_WAL_DOKUMENTU")]
    public string? POCZATKOWA_WAL_DOKUMENTU { get; set; }

    [XmlIgnore]
    public decimal POCZATKOWA_WAL_DOKUMENTUield {
        get {
            if ( decimal.TryParse(POCZATKOWA_WAL_DOKUMENTU?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal value) ) {
                return value;
            }

            return decimal.Zero;
        }
        set => POCZATKOWA_WAL_DOKUMENTU = Convert.ToString(value);
    }

    [XmlElement(ElementName = "PO_RABACIE_WAL_CENNIKA")]
    public string? PO_RABACIE_WAL_CENNIKA { get; set; }

    [XmlIgnore]
    public decimal PO_RABACIE_WAL_CENNIKAField {
        get {
            if ( decimal.TryParse(PO_RABACIE_WAL_CENNIKA?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal value) ) {
                return value;
            }

            return decimal.Zero;
        }
        set => PO_RABACIE_WAL_CENNIKA = Convert.ToString(value);
    }

    [XmlElement(ElementName = "PO_RABACIE_PLN")]
    public string? PO_RABACIE_PLN { get; set; }

    [XmlIgnore]
    public decimal PO_RABACIE_PLNField {
        get {
            if ( decimal.TryParse(PO_RABACIE_PLN?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal value) ) {
                return value;
            }

            return decimal.Zero;
        }
        set => PO_RABACIE_PLN = Convert.ToString(value);
    }

    [XmlElement(ElementName = "PO_RABACIE_WAL_DOKUMENTU")]
    public string? PO_RABACIE_WAL_DOKUMENTU { get; set; }

    /// <summary>
    /// Every CENY view recomputes on each read, so a change made through the raw string property
    /// shows up at once through the view.
    /// </summary>
    [XmlIgnore]
    public decimal PO_RABACIE_WAL_DOKUMENTUField {
        get {
            if ( decimal.TryParse(PO_RABACIE_WAL_DOKUMENTU?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal value) ) {
                return value;
            }

            return decimal.Zero;
        }
        set => PO_RABACIE_WAL_DOKUMENTU = Convert.ToString(value);
    }
}

/// <summary>
/// Line-level record with its own CENY and WALUTA children; most numeric elements get a decimal
/// view.
/// </summary>
[XmlRoot(ElementName = "STAWKA_VAT")]
public class STAWKA_VAT
{
    [XmlElement(ElementName = "STAWKA")]
    public string? STAWKA { get; set; }

    /// <summary>
    /// The only decimal view that returns null instead of zero when parsing fails, so a missing or
    /// non-numeric STAWKA can be told apart from a STAWKA of 0. For example, "23" gives 23 and
    /// "5,5" gives 5.5.
    /// </summary>
    [XmlIgnore]
    public decimal? STAWKAField {
        get {
            if ( decimal.TryParse(STAWKA?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal value) ) {
                return value;
            }

            return null;
        }
        set => STAWKA = Convert.ToString(value);
    }

    [XmlElement(ElementName = "FLAGA")]
    public string? FLAGA { get; set; }

    [XmlElement(ElementName = "ZRODLOWA")]
    public string? ZRODLOWA { get; set; }

    [XmlElement(ElementName = "CENY")]
    public CENY? CENY { get; set; }

    [XmlElement(ElementName = "WALUTA")]
    public WALUTA? WALUTA { get; set; }

    [XmlElement(ElementName = "RABAT")]
    public string? RABAT { get; set; }

    /// <summary>
    /// An absent RABAT reads as zero, the same as an explicit 0.
    /// </summary>
    [XmlIgnore]
    public decimal RABATField {
        get {
            if ( decimal.TryParse(RABAT?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal value) ) {
                return value;
            }

            return decimal.Zero;
        }
        set => RABAT = Convert.ToString(value);
    }

    [XmlElement(ElementName = "WARTOSC_NETTO")]
    public string? WARTOSC_NETTO { get; set; }

    /// <summary>
    /// The four WARTOSC views share one pattern: "1234,56" becomes "1234.56" after the comma is
    /// replaced, then parses with the invariant culture to 1234.56.
    /// </summary>
    [XmlIgnore]
    public decimal WARTOSC_NETTOField {
        get {
            if ( decimal.TryParse(WARTOSC_NETTO?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal value) ) {
                return value;
            }

            return decimal.Zero;
        }
        set => WARTOSC_NETTO = Convert.ToString(value);
    }

    [XmlElement(ElementName = "WARTOSC_BRUTTO")]
    public string? WARTOSC_BRUTTO { get; set; }

    [XmlIgnore]
    public decimal WARTOSC_BRUTTOField {
        get {
            if ( decimal.TryParse(WARTOSC_BRUTTO?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal value) ) {
                return value;
            }

            return decimal.Zero;
        }
        set => WARTOSC_BRUTTO = Convert.ToString(value);
    }

    [XmlElement(ElementName = "WARTOSC_NETTO_WAL")]
    public string? WARTOSC_NETTO_WAL { get; set; }

    [XmlIgnore]
    public decimal WARTOSC_NETTO_WALField {
        get {
            if ( decimal.TryParse(WARTOSC_NETTO_WAL?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal value) ) {
                return value;
            }

            return decimal.Zero;
        }
        set => WARTOSC_NETTO_WAL = Convert.ToString(value);
    }

    [XmlElement(ElementName = "WARTOSC_BRUTTO_WAL")]
    public string? WARTOSC_BRUTTO_WAL { get; set; }

    /// <summary>
    /// These views return decimal, not decimal?, so they cannot report a missing element other than
    /// as zero.
    /// </summary>
    [XmlIgnore]
    public decimal WARTOSC_BRUTTO_WALField {
        get {
            if ( decimal.TryParse(WARTOSC_BRUTTO_WAL?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal value) ) {
                return value;
            }

            return decimal.Zero;
        }
        set => WARTOSC_BRUTTO_WAL = Convert.ToString(value);
    }

    [XmlElement(ElementName = "ILOSC")]
    public string? ILOSC { get; set; }

    /// <summary>
    /// NumberStyles.Number accepts surrounding spaces and a sign, so " 2,000 " reads as 2.000.
    /// Exponent notation such as "1E3" is not allowed and reads as zero.
    /// </summary>
    [XmlIgnore]
    public decimal ILOSCField {
        get {
            if ( decimal.TryParse(ILOSC?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal value) ) {
                return value;
            }

            return decimal.Zero;
        }
        set => ILOSC = Convert.ToString(value);
    }

    /// <summary>
    /// JM through JM_PRZELICZNIK_M have no typed views and stay raw text for callers to parse.
    /// </summary>
    [XmlElement(ElementName = "JM")]
    public string? JM { get; set; }

    [XmlElement(ElementName = "JM_CALKOWITE")]
    public string? JM_CALKOWITE { get; set; }

    [XmlElement(ElementName = "JM_ZLOZONA")]
    public string? JM_ZLOZONA { get; set; }

    [XmlElement(ElementName = "JMZ")]
    public string? JMZ { get; set; }

    [XmlElement(ElementName = "JM_PRZELICZNIK_L")]
    public string? JM_PRZELICZNIK_L { get; set; }

    [XmlElement(ElementName = "JM_PRZELICZNIK_M")]
    public string? JM_PRZELICZNIK_M { get; set; }
}
