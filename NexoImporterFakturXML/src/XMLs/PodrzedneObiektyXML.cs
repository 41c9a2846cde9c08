/*
 * Classes that XmlSerializer fills from the child elements of an XML document: a header with its
 * parties, payment, currency and totals, and the goods parts of a line (item, VAT rate, prices,
 * compound unit). Each class is a plain holder with public get/set properties and the implicit
 * parameterless constructor, which XmlSerializer needs to create it. Every value is kept as a
 * string, so no number, date or flag is converted while reading and a badly formatted value cannot
 * make deserialization fail. An element that is absent leaves its property null. An element that
 * is present but empty gives an empty string. Every element name is tied to the same namespace
 * URI, and an element in any other namespace is skipped as unknown.
 */
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs
{
    #region Wersja Optima z XSD
    #region DOKUMENT

    // NAGLOWEK.ADRES

    [XmlRoot(ElementName = "ADRES", Namespace = "http://www.cdn.com.pl/optima/dokument")]
    public class ADRES
    {
        /// <summary>
        /// Kept as text, so the code reads exactly as written in the file; XmlRoot on this class
        /// only applies when ADRES is serialized on its own, and inside a parent the parent's
        /// XmlElement sets the name.
        /// </summary>
        [XmlElement(ElementName = "KOD_POCZTOWY", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public string KOD_POCZTOWY { get; set; }
        [XmlElement(ElementName = "MIASTO", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public string MIASTO { get; set; }
        [XmlElement(ElementName = "ULICA", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public string ULICA { get; set; }
        [XmlElement(ElementName = "KRAJ", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public string KRAJ { get; set; }
    }

    // NAGLOWEK.PLATNIK

    [XmlRoot(ElementName = "PLATNIK", Namespace = "http://www.cdn.com.pl/optima/dokument")]
    public class PLATNIK
    {
        /// <summary>
        /// Each property's element name and namespace must match the file exactly; a misspelt name
        /// or different namespace is not an error, the value is silently dropped and stays null.
        /// </summary>
        [XmlElement(ElementName = "KOD", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public string KOD { get; set; }
        [XmlElement(ElementName = "NIP", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public string NIP { get; set; }
        [XmlElement(ElementName = "GLN", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public string GLN { get; set; }
        [XmlElement(ElementName = "NAZWA", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public string NAZWA { get; set; }
        /// <summary>
        /// ADRES is shared by the payer, recipient and seller, so a change to the address class
        /// changes all three; a missing ADRES element leaves this null, and callers need to check
        /// it before reading its fields.
        /// </summary>
        [XmlElement(ElementName = "ADRES", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public ADRES ADRES { get; set; }
    }

    // NAGLOWEK.ODBIORCA

    [XmlRoot(ElementName = "ODBIORCA", Namespace = "http://www.cdn.com.pl/optima/dokument")]
    public class ODBIORCA
    {
        /// <summary>
        /// Same members as PLATNIK but a separate class, so the two parties can be changed
        /// independently; the parent property, not this XmlRoot, decides that the element is read
        /// from ODBIORCA.
        /// </summary>
        [XmlElement(ElementName = "KOD", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public string KOD { get; set; }
        [XmlElement(ElementName = "NIP", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public string NIP { get; set; }
        [XmlElement(ElementName = "GLN", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public string GLN { get; set; }
        [XmlElement(ElementName = "NAZWA", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public string NAZWA { get; set; }
        [XmlElement(ElementName = "ADRES", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public ADRES ADRES { get; set; }
    }

    // NAGLOWEK.SPRZEDAWCA

    [XmlRoot(ElementName = "SPRZEDAWCA", Namespace = "http://www.cdn.com.pl/optima/dokument")]
    public class SPRZEDAWCA
    {
        /// <summary>
        /// Unlike the payer and recipient, the seller has no KOD element but carries bank details,
        /// which are also plain strings with no format check.
        /// </summary>
        [XmlElement(ElementName = "NIP", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public string NIP { get; set; }

        [XmlElement(ElementName = "GLN", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public string GLN { get; set; }

        [XmlElement(ElementName = "NAZWA", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public string NAZWA { get; set; }

        [XmlElement(ElementName = "ADRES", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public ADRES ADRES { get; set; }

        [XmlElement(ElementName = "NUMER_KONTA_BANKOWEGO", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public string NUMER_KONTA_BANKOWEGO { get; set; }

        [XmlElement(ElementName = "NAZWA_BANKU", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public string NAZWA_BANKU { get; set; }
    }

    // NAGLOWEK.KATEGORIA

    [XmlRoot(ElementName = "KATEGORIA", Namespace = "http://www.cdn.com.pl/optima/dokument")]
    public class KATEGORIA
    {
        [XmlElement(ElementName = "KOD", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public string KOD { get; set; }
        [XmlElement(ElementName = "OPIS", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public string OPIS { get; set; }
    }

    // NAGLOWEK.PLATNOSC

    [XmlRoot(ElementName = "PLATNOSC", Namespace = "http://www.cdn.com.pl/optima/dokument")]
    public class PLATNOSC
    {
        [XmlElement(ElementName = "FORMA", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public string FORMA { get; set; }
        [XmlElement(ElementName = "TERMIN", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public string TERMIN { get; set; }
        /// <summary>
        /// Amounts stay strings, so the decimal separator and any spacing are interpreted by
        /// whoever parses them, not here.
        /// </summary>
        [XmlElement(ElementName = "KWOTA", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public string KWOTA { get; set; }
        [XmlElement(ElementName = "KWOTA_W_WAL_SYSTEMOWEJ", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public string KWOTA_W_WAL_SYSTEMOWEJ { get; set; }
        /// <summary>
        /// A currency block nested in the payment, separate from the header's own WALUTA; the two
        /// can differ or be absent independently.
        /// </summary>
        [XmlElement(ElementName = "WALUTA", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public WALUTA WALUTA { get; set; }
    }

    // NAGLOWEK.WALUTA

    [XmlRoot(ElementName = "WALUTA", Namespace = "http://www.cdn.com.pl/optima/dokument")]
    public class WALUTA
    {
        [XmlElement(ElementName = "SYMBOL", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public string SYMBOL { get; set; }
        /// <summary>
        /// KURS_L and KURS_M are read as two independent strings; nothing here combines them into a
        /// rate or checks that either is non-zero.
        /// </summary>
        [XmlElement(ElementName = "KURS_L", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public string KURS_L { get; set; }
        [XmlElement(ElementName = "KURS_M", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public string KURS_M { get; set; }
        [XmlElement(ElementName = "PLAT_WAL_OD_PLN", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public string PLAT_WAL_OD_PLN { get; set; }
        [XmlElement(ElementName = "KURS_NUMER", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public string KURS_NUMER { get; set; }
        /// <summary>
        /// Kept as text, so the date format is never checked at deserialization time.
        /// </summary>
        [XmlElement(ElementName = "KURS_DATA", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public string KURS_DATA { get; set; }
    }

    // NAGLOWEK.KWOTY

    [XmlRoot(ElementName = "KWOTY", Namespace = "http://www.cdn.com.pl/optima/dokument")]
    public class KWOTY
    {
        /// <summary>
        /// Totals are not recomputed or compared with line values here; whatever the file states is
        /// taken as is.
        /// </summary>
        [XmlElement(ElementName = "RAZEM_NETTO_WAL", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public string RAZEM_NETTO_WAL { get; set; }
        [XmlElement(ElementName = "RAZEM_NETTO", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public string RAZEM_NETTO { get; set; }
        [XmlElement(ElementName = "RAZEM_BRUTTO", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public string RAZEM_BRUTTO { get; set; }
        [XmlElement(ElementName = "RAZEM_VAT", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public string RAZEM_VAT { get; set; }
    }

    // NAGLOWEK

    [XmlRoot(ElementName = "NAGLOWEK", Namespace = "http://www.cdn.com.pl/optima/dokument")]
    public class NAGLOWEK
    {
        [XmlElement(ElementName = "GENERATOR", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public string GENERATOR { get; set; }
        /// <summary>
        /// Both the type and kind of document are free text, so an unexpected value deserializes
        /// without error and must be rejected later if unsupported.
        /// </summary>
        [XmlElement(ElementName = "TYP_DOKUMENTU", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public string TYP_DOKUMENTU { get; set; }
        [XmlElement(ElementName = "RODZAJ_DOKUMENTU", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public string RODZAJ_DOKUMENTU { get; set; }
        /// <summary>
        /// A flag held as a string, not bool, so any text such as an empty element is accepted
        /// rather than failing deserialization.
        /// </summary>
        [XmlElement(ElementName = "FV_MARZA", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public string FV_MARZA { get; set; }
        [XmlElement(ElementName = "FV_MARZA_RODZAJ", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public string FV_MARZA_RODZAJ { get; set; }
        [XmlElement(ElementName = "NUMER_PELNY", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public string NUMER_PELNY { get; set; }
        /// <summary>
        /// The header carries three separate dates as raw strings; any of them may be null if the
        /// element is missing.
        /// </summary>
        [XmlElement(ElementName = "DATA_DOKUMENTU", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public string DATA_DOKUMENTU { get; set; }
        [XmlElement(ElementName = "DATA_WYSTAWIENIA", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public string DATA_WYSTAWIENIA { get; set; }
        [XmlElement(ElementName = "DATA_OPERACJI", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public string DATA_OPERACJI { get; set; }
        [XmlElement(ElementName = "TERMIN_ZWROTU_KAUCJI", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public string TERMIN_ZWROTU_KAUCJI { get; set; }
        /// <summary>
        /// Correction marker kept as text; its value is not interpreted during reading.
        /// </summary>
        [XmlElement(ElementName = "KOREKTA", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public string KOREKTA { get; set; }
        [XmlElement(ElementName = "DETAL", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public string DETAL { get; set; }
        [XmlElement(ElementName = "TYP_NETTO_BRUTTO", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public string TYP_NETTO_BRUTTO { get; set; }
        [XmlElement(ElementName = "RABAT", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public string RABAT { get; set; }
        [XmlElement(ElementName = "OPIS", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public string OPIS { get; set; }
        /// <summary>
        /// Nested party blocks; an absent element leaves the corresponding object null rather than
        /// an empty instance.
        /// </summary>
        [XmlElement(ElementName = "PLATNIK", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public PLATNIK PLATNIK { get; set; }
        [XmlElement(ElementName = "ODBIORCA", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public ODBIORCA ODBIORCA { get; set; }
        [XmlElement(ElementName = "SPRZEDAWCA", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public SPRZEDAWCA SPRZEDAWCA { get; set; }
        [XmlElement(ElementName = "KATEGORIA", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public KATEGORIA KATEGORIA { get; set; }
        [XmlElement(ElementName = "PLATNOSC", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public PLATNOSC PLATNOSC { get; set; }
        /// <summary>
        /// Header-level currency, distinct from PLATNOSC.WALUTA; both map to the same WALUTA class.
        /// </summary>
        [XmlElement(ElementName = "WALUTA", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public WALUTA WALUTA { get; set; }
        /// <summary>
        /// Document totals; null when the file has no KWOTY element.
        /// </summary>
        [XmlElement(ElementName = "KWOTY", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public KWOTY KWOTY { get; set; }
        /// <summary>
        /// Warehouse identifiers are plain strings; no lookup or validation happens at this stage.
        /// </summary>
        [XmlElement(ElementName = "MAGAZYN_ZRODLOWY", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public string MAGAZYN_ZRODLOWY { get; set; }
        [XmlElement(ElementName = "MAGAZYN_DOCELOWY", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public string MAGAZYN_DOCELOWY { get; set; }
        [XmlElement(ElementName = "KAUCJE_PLATNOSCI", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public string KAUCJE_PLATNOSCI { get; set; }
        [XmlElement(ElementName = "BLOKADA_PLATNOSCI", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public string BLOKADA_PLATNOSCI { get; set; }
        [XmlElement(ElementName = "VAT_DLA_DOK_WAL", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public string VAT_DLA_DOK_WAL { get; set; }
        [XmlElement(ElementName = "TRYB_NETTO_VAT", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public string TRYB_NETTO_VAT { get; set; }
    }

    // TOWARY.TOWAR

    [XmlRoot(ElementName = "TOWAR", Namespace = "http://www.cdn.com.pl/optima/dokument")]
    public class TOWAR
    {
        /// <summary>
        /// Item identification fields; all may be null, so matching an item needs a fallback when
        /// the preferred field is missing.
        /// </summary>
        [XmlElement(ElementName = "KOD", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public string KOD { get; set; }
        [XmlElement(ElementName = "NAZWA", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public string NAZWA { get; set; }
        [XmlElement(ElementName = "OPIS", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public string OPIS { get; set; }
        [XmlElement(ElementName = "EAN", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public string EAN { get; set; }
        [XmlElement(ElementName = "SWW", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public string SWW { get; set; }
        /// <summary>
        /// Catalogue number kept as text, preserving any leading zeros or separators.
        /// </summary>
        [XmlElement(ElementName = "NUMER_KATALOGOWY", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public string NUMER_KATALOGOWY { get; set; }
    }

    // TOWARY.STAWKA_VAT

    [XmlRoot(ElementName = "STAWKA_VAT", Namespace = "http://www.cdn.com.pl/optima/dokument")]
    public class STAWKA_VAT
    {
        /// <summary>
        /// Rate kept as a string, so non-numeric rate labels deserialize as well as numbers.
        /// </summary>
        [XmlElement(ElementName = "STAWKA", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public string STAWKA { get; set; }
        [XmlElement(ElementName = "FLAGA", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public string FLAGA { get; set; }
        /// <summary>
        /// Like FLAGA, a raw string; nothing here relates it to STAWKA.
        /// </summary>
        [XmlElement(ElementName = "ZRODLOWA", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public string ZRODLOWA { get; set; }
    }

    // TOWARY.CENY

    [XmlRoot(ElementName = "CENY", Namespace = "http://www.cdn.com.pl/optima/dokument")]
    public class CENY
    {
        /// <summary>
        /// Five price variants, each an independent string; none is derived from another during
        /// reading.
        /// </summary>
        [XmlElement(ElementName = "POCZATKOWA_WAL_CENNIKA", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public string POCZATKOWA_WAL_CENNIKA { get; set; }
        [XmlElement(ElementName = "POCZATKOWA_WAL_DOKUMENTU", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public string POCZATKOWA_WAL_DOKUMENTU { get; set; }
        [XmlElement(ElementName = "PO_RABACIE_WAL_CENNIKA", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public string PO_RABACIE_WAL_CENNIKA { get; set; }
        [XmlElement(ElementName = "PO_RABACIE_PLN", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public string PO_RABACIE_PLN { get; set; }
        [XmlElement(ElementName = "PO_RABACIE_WAL_DOKUMENTU", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public string PO_RABACIE_WAL_DOKUMENTU { get; set; }
    }

    // TOWARY.JM_ZLOZONA

    [XmlRoot(ElementName = "JM_ZLOZONA", Namespace = "http://www.cdn.com.pl/optima/dokument")]
    public class JM_ZLOZONA
    {
        /// <summary>
        /// Unit symbol plus two conversion parts; both JM_PRZELICZNIK_L and JM_PRZELICZNIK_M are
        /// raw strings and neither is checked for zero here.
        /// </summary>
        [XmlElement(ElementName = "JMZ", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public string JMZ { get; set; }
        [XmlElement(ElementName = "JM_PRZELICZNIK_L", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public string JM_PRZELICZNIK_L { get; set; }
        [XmlElement(ElementName = "JM_PRZELICZNIK_M", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public string JM_PRZELICZNIK_M { get; set; }
    }

    #endregion
    #endregion
}
