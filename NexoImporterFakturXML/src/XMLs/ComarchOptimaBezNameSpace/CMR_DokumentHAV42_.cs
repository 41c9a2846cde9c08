/*
 * Describes, for XmlSerializer, a nested element tree that uses no XML namespace, so a document
 * whose elements carry a namespace will not match these types. NAGLOWEK is the hub: it holds flat
 * string fields, three DateTime fields and child objects, and those children reuse ADRES and
 * WALUTA rather than declaring their own copies. Each property maps to the element named in its
 * attribute, so a property can be renamed freely, but editing an ElementName changes which element
 * is read. DateTime and decimal properties are converted while reading, so badly formatted text
 * there makes the whole deserialization throw; string properties accept any text and leave
 * conversion to callers. TOWAR, STAWKA_VAT, CENY and JM_ZLOZONA follow the same
 * one-property-per-element scheme.
 */
using System;
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.ComarchOptimaBezNameSpace
{
    /// <summary>
    /// Shared by PLATNIK, ODBIORCA and SPRZEDAWCA, so a field added here appears in all three;
    /// every field is a string, so an absent element leaves null and an empty element gives an
    /// empty string.
    /// </summary>
    [XmlRoot(ElementName = "ADRES")]
    public class ADRES
    {
        [XmlElement(ElementName = "KOD_POCZTOWY")]
        public string KOD_POCZTOWY { get; set; }
        [XmlElement(ElementName = "MIASTO")]
        public string MIASTO { get; set; }
        [XmlElement(ElementName = "ULICA")]
        public string ULICA { get; set; }
        [XmlElement(ElementName = "KRAJ")]
        public string KRAJ { get; set; }
    }

    /// <summary>
    /// Same shape as ODBIORCA but a separate type, so a change to one is not carried over to the
    /// other.
    /// </summary>
    [XmlRoot(ElementName = "PLATNIK")]
    public class PLATNIK
    {
        [XmlElement(ElementName = "KOD")]
        public string KOD { get; set; }
        [XmlElement(ElementName = "NIP")]
        public string NIP { get; set; }
        [XmlElement(ElementName = "GLN")]
        public string GLN { get; set; }
        [XmlElement(ElementName = "NAZWA")]
        public string NAZWA { get; set; }
        [XmlElement(ElementName = "ADRES")]
        public ADRES ADRES { get; set; }
    }

    [XmlRoot(ElementName = "ODBIORCA")]
    public class ODBIORCA
    {
        [XmlElement(ElementName = "KOD")]
        public string KOD { get; set; }
        [XmlElement(ElementName = "NIP")]
        public string NIP { get; set; }
        [XmlElement(ElementName = "GLN")]
        public string GLN { get; set; }
        [XmlElement(ElementName = "NAZWA")]
        public string NAZWA { get; set; }
        [XmlElement(ElementName = "ADRES")]
        public ADRES ADRES { get; set; }
    }

    /// <summary>
    /// Unlike PLATNIK and ODBIORCA it has no KOD element but carries the two bank fields, all as
    /// unparsed strings.
    /// </summary>
    [XmlRoot(ElementName = "SPRZEDAWCA")]
    public class SPRZEDAWCA
    {
        [XmlElement(ElementName = "NIP")]
        public string NIP { get; set; }
        [XmlElement(ElementName = "GLN")]
        public string GLN { get; set; }
        [XmlElement(ElementName = "NAZWA")]
        public string NAZWA { get; set; }
        [XmlElement(ElementName = "ADRES")]
        public ADRES ADRES { get; set; }
        [XmlElement(ElementName = "NUMER_KONTA_BANKOWEGO")]
        public string NUMER_KONTA_BANKOWEGO { get; set; }
        [XmlElement(ElementName = "NAZWA_BANKU")]
        public string NAZWA_BANKU { get; set; }

    }

    [XmlRoot(ElementName = "KATEGORIA")]
    public class KATEGORIA
    {
        [XmlElement(ElementName = "KOD")]
        public string KOD { get; set; }
        [XmlElement(ElementName = "OPIS")]
        public string OPIS { get; set; }
    }

    /// <summary>
    /// TERMIN and the two KWOTA fields are value types: an absent element leaves DateTime.MinValue
    /// or 0, which looks the same as a real zero amount, and present text must be in XML Schema
    /// form, e.g. 1234.50 reads but 1234,50 throws InvalidOperationException.
    /// </summary>
    [XmlRoot(ElementName = "PLATNOSC")]
    public class PLATNOSC
    {
        [XmlElement(ElementName = "FORMA")]
        public string FORMA { get; set; }
        [XmlElement(ElementName = "TERMIN")]
        public DateTime TERMIN { get; set; }
        [XmlElement(ElementName = "KWOTA")]
        public decimal KWOTA { get; set; }
        [XmlElement(ElementName = "KWOTA_W_WAL_SYSTEMOWEJ")]
        public decimal KWOTA_W_WAL_SYSTEMOWEJ { get; set; }
        /// <summary>
        /// Same WALUTA type as NAGLOWEK.WALUTA, but each is filled from its own element, so the two
        /// objects can hold different values.
        /// </summary>
        [XmlElement(ElementName = "WALUTA")]
        public WALUTA WALUTA { get; set; }
    }

    /// <summary>
    /// Every rate field is kept as text, so number parsing, and the culture used for it, happens
    /// wherever the values are consumed.
    /// </summary>
    [XmlRoot(ElementName = "WALUTA")]
    public class WALUTA
    {
        [XmlElement(ElementName = "SYMBOL")]
        public string SYMBOL { get; set; }
        [XmlElement(ElementName = "KURS_L")]
        public string KURS_L { get; set; }
        [XmlElement(ElementName = "KURS_M")]
        public string KURS_M { get; set; }
        [XmlElement(ElementName = "PLAT_WAL_OD_PLN")]
        public string PLAT_WAL_OD_PLN { get; set; }
        [XmlElement(ElementName = "KURS_NUMER")]
        public string KURS_NUMER { get; set; }
        [XmlElement(ElementName = "KURS_DATA")]
        public string KURS_DATA { get; set; }
    }

    /// <summary>
    /// All four totals are decimals and follow the same absent-means-zero and XML Schema format
    /// rules as PLATNOSC.
    /// </summary>
    [XmlRoot(ElementName = "KWOTY")]
    public class KWOTY
    {
        [XmlElement(ElementName = "RAZEM_NETTO_WAL")]
        public decimal RAZEM_NETTO_WAL { get; set; }
        [XmlElement(ElementName = "RAZEM_NETTO")]
        public decimal RAZEM_NETTO { get; set; }
        [XmlElement(ElementName = "RAZEM_BRUTTO")]
        public decimal RAZEM_BRUTTO { get; set; }
        [XmlElement(ElementName = "RAZEM_VAT")]
        public decimal RAZEM_VAT { get; set; }
    }

    /// <summary>
    /// Header object that ties the party, payment, currency and totals children together; a child
    /// whose element is absent stays null, so callers must check before reading nested fields such
    /// as PLATNIK.ADRES.MIASTO.
    /// </summary>
    [XmlRoot(ElementName = "NAGLOWEK")]
    public class NAGLOWEK
    {
        [XmlElement(ElementName = "GENERATOR")]
        public string GENERATOR { get; set; }
        [XmlElement(ElementName = "TYP_DOKUMENTU")]
        public string TYP_DOKUMENTU { get; set; }
        [XmlElement(ElementName = "RODZAJ_DOKUMENTU")]
        public string RODZAJ_DOKUMENTU { get; set; }
        [XmlElement(ElementName = "FV_MARZA")]
        public string FV_MARZA { get; set; }
        [XmlElement(ElementName = "FV_MARZA_RODZAJ")]
        public string FV_MARZA_RODZAJ { get; set; }
        [XmlElement(ElementName = "NUMER_PELNY")]
        public string NUMER_PELNY { get; set; }
        /// <summary>
        /// The three DateTime fields fail the whole read if their text is not a valid XML Schema
        /// date, while TERMIN_ZWROTU_KAUCJI below is a string and is never validated.
        /// </summary>
        [XmlElement(ElementName = "DATA_DOKUMENTU")]
        public DateTime DATA_DOKUMENTU { get; set; }
        [XmlElement(ElementName = "DATA_WYSTAWIENIA")]
        public DateTime DATA_WYSTAWIENIA { get; set; }
        [XmlElement(ElementName = "DATA_OPERACJI")]
        public DateTime DATA_OPERACJI { get; set; }
        [XmlElement(ElementName = "TERMIN_ZWROTU_KAUCJI")]
        public string TERMIN_ZWROTU_KAUCJI { get; set; }
        /// <summary>
        /// KOREKTA, DETAL, RABAT and the similar flag-like fields are strings, so callers compare
        /// the raw text instead of getting a bool or number.
        /// </summary>
        [XmlElement(ElementName = "KOREKTA")]
        public string KOREKTA { get; set; }
        [XmlElement(ElementName = "DETAL")]
        public string DETAL { get; set; }
        [XmlElement(ElementName = "TYP_NETTO_BRUTTO")]
        public string TYP_NETTO_BRUTTO { get; set; }
        [XmlElement(ElementName = "RABAT")]
        public string RABAT { get; set; }
        [XmlElement(ElementName = "OPIS")]
        public string OPIS { get; set; }
        [XmlElement(ElementName = "PLATNIK")]
        public PLATNIK PLATNIK { get; set; }
        [XmlElement(ElementName = "ODBIORCA")]
        public ODBIORCA ODBIORCA { get; set; }
        [XmlElement(ElementName = "SPRZEDAWCA")]
        public SPRZEDAWCA SPRZEDAWCA { get; set; }
        [XmlElement(ElementName = "KATEGORIA")]
        public KATEGORIA KATEGORIA { get; set; }
        [XmlElement(ElementName = "PLATNOSC")]
        public PLATNOSC PLATNOSC { get; set; }
        [XmlElement(ElementName = "WALUTA")]
        public WALUTA WALUTA { get; set; }
        [XmlElement(ElementName = "KWOTY")]
        public KWOTY KWOTY { get; set; }
        [XmlElement(ElementName = "MAGAZYN_ZRODLOWY")]
        public string MAGAZYN_ZRODLOWY { get; set; }
        [XmlElement(ElementName = "MAGAZYN_DOCELOWY")]
        public string MAGAZYN_DOCELOWY { get; set; }
        [XmlElement(ElementName = "KAUCJE_PLATNOSCI")]
        public string KAUCJE_PLATNOSCI { get; set; }
        [XmlElement(ElementName = "BLOKADA_PLATNOSCI")]
        public string BLOKADA_PLATNOSCI { get; set; }
        [XmlElement(ElementName = "VAT_DLA_DOK_WAL")]
        public string VAT_DLA_DOK_WAL { get; set; }
        [XmlElement(ElementName = "TRYB_NETTO_VAT")]
        public string TRYB_NETTO_VAT { get; set; }
    }

    /// <summary>
    /// Every identifier field, EAN included, is kept as a string, so leading zeros in codes
    /// survive.
    /// </summary>
    [XmlRoot(ElementName = "TOWAR")]
    public class TOWAR
    {
        [XmlElement(ElementName = "KOD")]
        public string KOD { get; set; }
        [XmlElement(ElementName = "NAZWA")]
        public string NAZWA { get; set; }
        [XmlElement(ElementName = "OPIS")]
        public string OPIS { get; set; }
        [XmlElement(ElementName = "EAN")]
        public string EAN { get; set; }
        [XmlElement(ElementName = "SWW")]
        public string SWW { get; set; }
        [XmlElement(ElementName = "NUMER_KATALOGOWY")]
        public string NUMER_KATALOGOWY { get; set; }
    }

    /// <summary>
    /// STAWKA is converted to decimal during reading, while FLAGA and ZRODLOWA stay as raw text.
    /// </summary>
    [XmlRoot(ElementName = "STAWKA_VAT")]
    public class STAWKA_VAT
    {
        [XmlElement(ElementName = "STAWKA")]
        public decimal STAWKA { get; set; }
        [XmlElement(ElementName = "FLAGA")]
        public string FLAGA { get; set; }
        [XmlElement(ElementName = "ZRODLOWA")]
        public string ZRODLOWA { get; set; }
    }

    /// <summary>
    /// All five prices are decimals: an absent element reads as 0 and a comma-separated value makes
    /// deserialization throw.
    /// </summary>
    [XmlRoot(ElementName = "CENY")]
    public class CENY
    {
        [XmlElement(ElementName = "POCZATKOWA_WAL_CENNIKA")]
        public decimal POCZATKOWA_WAL_CENNIKA { get; set; }
        [XmlElement(ElementName = "POCZATKOWA_WAL_DOKUMENTU")]
        public decimal POCZATKOWA_WAL_DOKUMENTU { get; set; }
        [XmlElement(ElementName = "PO_RABACIE_WAL_CENNIKA")]
        public decimal PO_RABACIE_WAL_CENNIKA { get; set; }
        [XmlElement(ElementName = "PO_RABACIE_PLN")]
        public decimal PO_RABACIE_PLN { get; set; }
        [XmlElement(ElementName = "PO_RABACIE_WAL_DOKUMENTU")]
        public decimal PO_RABACIE_WAL_DOKUMENTU { get; set; }
    }

    /// <summary>
    /// JMZ and both conversion fields are strings, so any arithmetic on JM_PRZELICZNIK_L and
    /// JM_PRZELICZNIK_M needs parsing by the caller.
    /// </summary>
    [XmlRoot(ElementName = "JM_ZLOZONA")]
    public class JM_ZLOZONA
    {
        [XmlElement(ElementName = "JMZ")]
        public string JMZ { get; set; }
        [XmlElement(ElementName = "JM_PRZELICZNIK_L")]
        public string JM_PRZELICZNIK_L { get; set; }
        [XmlElement(ElementName = "JM_PRZELICZNIK_M")]
        public string JM_PRZELICZNIK_M { get; set; }
    }

}
