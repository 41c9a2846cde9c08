/*
 * Maps two invoice XML layouts onto plain classes for System.Xml.Serialization.XmlSerializer. The
 * first layout is rooted at a namespaced Dokument element read into GreenMail24. Its line items
 * sit inside a Pozycje wrapper, next to totals and PDF flags. The second layout is rooted at an
 * un-namespaced DocumentElement read into InterCars, with one nag header and repeated poz line
 * elements. Elements missing from the input leave strings null and value types at their defaults,
 * such as 0 or DateTime.MinValue. Text that cannot be converted to a decimal, int or DateTime
 * property makes the whole deserialization fail.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs;

/// <summary>
/// XmlRoot only matters when this class is the type handed to XmlSerializer. As a nested item, the
/// element name and namespace come from the XmlElement attribute on the List property in Pozycje.
/// </summary>
[XmlRoot(ElementName = "PozycjeDokumentu", Namespace = "http://www.greenmail24.pl/Schematy")]
public class PozycjeDokumentu
{
    [XmlElement(ElementName = "LP", Namespace = "http://www.greenmail24.pl/Schematy")]
    public string LP { get; set; }

    [XmlElement(ElementName = "Materiał", Namespace = "http://www.greenmail24.pl/Schematy")]
    public string Materiał { get; set; }

    [XmlElement(ElementName = "NazwaMateriału", Namespace = "http://www.greenmail24.pl/Schematy")]
    public string NazwaMateriału { get; set; }

    [XmlElement(ElementName = "EAN", Namespace = "http://www.greenmail24.pl/Schematy")]
    public string EAN { get; set; }

    /// <summary>
    /// Decimal properties are parsed with XML number rules, so a value like "1,5" or an empty
    /// element fails deserialization instead of yielding 0.
    /// </summary>
    [XmlElement(ElementName = "Ilość", Namespace = "http://www.greenmail24.pl/Schematy")]
    public decimal Ilość { get; set; }

    [XmlElement(ElementName = "JednostkaSprzedaży", Namespace = "http://www.greenmail24.pl/Schematy")]
    public string JednostkaSprzedaży { get; set; }

    [XmlElement(ElementName = "CenaNetto", Namespace = "http://www.greenmail24.pl/Schematy")]
    public decimal CenaNetto { get; set; }

    [XmlElement(ElementName = "WartośćNetto", Namespace = "http://www.greenmail24.pl/Schematy")]
    public decimal WartośćNetto { get; set; }

    [XmlElement(ElementName = "KwotaPodatku", Namespace = "http://www.greenmail24.pl/Schematy")]
    public decimal KwotaPodatku { get; set; }

    /// <summary>
    /// Unlike the other amounts this one is kept as text, so its content is not validated here and
    /// any conversion falls to the caller.
    /// </summary>
    [XmlElement(ElementName = "WartośćBrutto", Namespace = "http://www.greenmail24.pl/Schematy")]
    public string WartośćBrutto { get; set; }
}

/// <summary>
/// Acts as the wrapper element between Dokument and its line items; the list lives one level down,
/// so items are read from Pozycje.PozycjeDokumentu rather than from Dokument directly.
/// </summary>
[XmlRoot(ElementName = "Pozycje", Namespace = "http://www.greenmail24.pl/Schematy")]
public class Pozycje
{
    /// <summary>
    /// XmlElement on a List means each repeated PozycjeDokumentu child maps to one list entry with
    /// no extra array wrapper, in document order.
    /// </summary>
    [XmlElement(ElementName = "PozycjeDokumentu", Namespace = "http://www.greenmail24.pl/Schematy")]
    public List<PozycjeDokumentu> PozycjeDokumentu { get; set; }
}

[XmlRoot(ElementName = "KwotaRazem", Namespace = "http://www.greenmail24.pl/Schematy")]
public class KwotaRazem
{
    [XmlElement(ElementName = "Netto", Namespace = "http://www.greenmail24.pl/Schematy")]
    public decimal Netto { get; set; }

    [XmlElement(ElementName = "VAT", Namespace = "http://www.greenmail24.pl/Schematy")]
    public decimal VAT { get; set; }

    [XmlElement(ElementName = "Brutto", Namespace = "http://www.greenmail24.pl/Schematy")]
    public decimal Brutto { get; set; }
}

[XmlRoot(ElementName = "PDF", Namespace = "http://www.greenmail24.pl/Schematy")]
public class PDF
{
    [XmlElement(ElementName = "Podpisany", Namespace = "http://www.greenmail24.pl/Schematy")]
    public string Podpisany { get; set; }

    [XmlElement(ElementName = "OznakowanyCzasem", Namespace = "http://www.greenmail24.pl/Schematy")]
    public string OznakowanyCzasem { get; set; }
}

/// <summary>
/// The root element name differs from the class name, so serializing an instance writes a Dokument
/// element in this namespace. Every child mapping repeats the same namespace, and a child in any
/// other namespace is skipped as unknown rather than bound.
/// </summary>
[XmlRoot(ElementName = "Dokument", Namespace = "http://www.greenmail24.pl/Schematy")]
public class GreenMail24
{
    [XmlElement(ElementName = "Id", Namespace = "http://www.greenmail24.pl/Schematy")]
    public string Id { get; set; }

    [XmlElement(ElementName = "NumerDokumentu", Namespace = "http://www.greenmail24.pl/Schematy")]
    public string NumerDokumentu { get; set; }

    [XmlElement(ElementName = "RodzajDokumentu", Namespace = "http://www.greenmail24.pl/Schematy")]
    public string RodzajDokumentu { get; set; }

    [XmlElement(ElementName = "JG", Namespace = "http://www.greenmail24.pl/Schematy")]
    public string JG { get; set; }

    [XmlElement(ElementName = "DziałSprzedaży", Namespace = "http://www.greenmail24.pl/Schematy")]
    public string DziałSprzedaży { get; set; }

    [XmlElement(ElementName = "KanałDystrybucji", Namespace = "http://www.greenmail24.pl/Schematy")]
    public string KanałDystrybucji { get; set; }

    [XmlElement(ElementName = "Dziedzina", Namespace = "http://www.greenmail24.pl/Schematy")]
    public string Dziedzina { get; set; }

    /// <summary>
    /// DateTime fields are parsed with XML date-time rules, not the current culture, so locally
    /// formatted dates fail to deserialize.
    /// </summary>
    [XmlElement(ElementName = "DataWystawienia", Namespace = "http://www.greenmail24.pl/Schematy")]
    public DateTime DataWystawienia { get; set; }

    [XmlElement(ElementName = "MiejsceWystawienia", Namespace = "http://www.greenmail24.pl/Schematy")]
    public string MiejsceWystawienia { get; set; }

    [XmlElement(ElementName = "OsobaWystawiająca", Namespace = "http://www.greenmail24.pl/Schematy")]
    public string OsobaWystawiająca { get; set; }

    [XmlElement(ElementName = "DataSprzedaży", Namespace = "http://www.greenmail24.pl/Schematy")]
    public DateTime DataSprzedaży { get; set; }

    [XmlElement(ElementName = "DataPłatności", Namespace = "http://www.greenmail24.pl/Schematy")]
    public DateTime DataPłatności { get; set; }

    [XmlElement(ElementName = "SposóbZapłaty", Namespace = "http://www.greenmail24.pl/Schematy")]
    public string SposóbZapłaty { get; set; }

    /// <summary>
    /// Nested complex elements map to their own types; when the element is absent the property
    /// stays null, so callers must check before reading through it.
    /// </summary>
    [XmlElement(ElementName = "Sprzedawca", Namespace = "http://www.greenmail24.pl/Schematy")]
    public Sprzedawca Sprzedawca { get; set; }

    [XmlElement(ElementName = "Zleceniodawca", Namespace = "http://www.greenmail24.pl/Schematy")]
    public Zleceniodawca Zleceniodawca { get; set; }

    [XmlElement(ElementName = "Płatnik", Namespace = "http://www.greenmail24.pl/Schematy")]
    public Płatnik Płatnik { get; set; }

    [XmlElement(ElementName = "Odbiorca", Namespace = "http://www.greenmail24.pl/Schematy")]
    public Odbiorca Odbiorca { get; set; }

    [XmlElement(ElementName = "Pozycje", Namespace = "http://www.greenmail24.pl/Schematy")]
    public Pozycje Pozycje { get; set; }

    [XmlElement(ElementName = "KwotaRazem", Namespace = "http://www.greenmail24.pl/Schematy")]
    public KwotaRazem KwotaRazem { get; set; }

    [XmlElement(ElementName = "PDF", Namespace = "http://www.greenmail24.pl/Schematy")]
    public PDF PDF { get; set; }

    /// <summary>
    /// Bound as an attribute named xmlns on the root rather than as an element.
    /// </summary>
    [XmlAttribute(AttributeName = "xmlns")]
    public string Xmlns { get; set; }
}

/// <summary>
/// Header of the un-namespaced layout; no Namespace is set on the root or on any child, so these
/// names match only elements without a namespace.
/// </summary>
[XmlRoot(ElementName = "nag")]
public class Nag
{
    [XmlElement(ElementName = "sprzedawca_naz")]
    public string Sprzedawca_naz { get; set; }

    [XmlElement(ElementName = "sprzedawca_nip")]
    public string Sprzedawca_nip { get; set; }

    [XmlElement(ElementName = "sprzedawca_adr")]
    public string Sprzedawca_adr { get; set; }

    [XmlElement(ElementName = "fir_adr")]
    public string Fir_adr { get; set; }

    [XmlElement(ElementName = "subkonto")]
    public string Subkonto { get; set; }

    [XmlElement(ElementName = "nabywca_naz")]
    public string Nabywca_naz { get; set; }

    [XmlElement(ElementName = "nabywca_nip")]
    public string Nabywca_nip { get; set; }

    [XmlElement(ElementName = "nabywca_adr")]
    public string Nabywca_adr { get; set; }

    [XmlElement(ElementName = "kh_kod_pla")]
    public string Kh_kod_pla { get; set; }

    [XmlElement(ElementName = "odbiorca_naz")]
    public string Odbiorca_naz { get; set; }

    [XmlElement(ElementName = "odbiorca_adr")]
    public string Odbiorca_adr { get; set; }

    [XmlElement(ElementName = "kh_kod_odb")]
    public string Kh_kod_odb { get; set; }

    [XmlElement(ElementName = "spo_pl_kod")]
    public string Spo_pl_kod { get; set; }

    [XmlElement(ElementName = "spo_pl_naz")]
    public string Spo_pl_naz { get; set; }

    [XmlElement(ElementName = "rod_d_kod")]
    public string Rod_d_kod { get; set; }

    [XmlElement(ElementName = "wal_kod")]
    public string Wal_kod { get; set; }

    [XmlElement(ElementName = "nr")]
    public string Nr { get; set; }

    [XmlElement(ElementName = "numer")]
    public string Numer { get; set; }

    /// <summary>
    /// Dates and amounts in this header are all strings, so deserialization never fails on their
    /// format; converting and validating them is left to the code that reads Nag.
    /// </summary>
    [XmlElement(ElementName = "dat_w")]
    public string Dat_w { get; set; }

    [XmlElement(ElementName = "dat_pl")]
    public string Dat_pl { get; set; }

    [XmlElement(ElementName = "dat_spr")]
    public string Dat_spr { get; set; }

    [XmlElement(ElementName = "war_n")]
    public string War_n { get; set; }

    [XmlElement(ElementName = "war_b")]
    public string War_b { get; set; }

    [XmlElement(ElementName = "war_v")]
    public string War_v { get; set; }

    [XmlElement(ElementName = "war_wal")]
    public string War_wal { get; set; }

    [XmlElement(ElementName = "war_wn")]
    public string War_wn { get; set; }

    [XmlElement(ElementName = "war_zapl")]
    public string War_zapl { get; set; }

    [XmlElement(ElementName = "mag_fir_ko")]
    public string Mag_fir_ko { get; set; }

    [XmlElement(ElementName = "info")]
    public string Info { get; set; }
}

/// <summary>
/// One line item of the un-namespaced layout; like Nag it leaves nearly every value as raw text.
/// </summary>
[XmlRoot(ElementName = "poz")]
public class Poz
{
    /// <summary>
    /// The only typed member in Poz; an lp element that is empty or not an integer makes the whole
    /// document fail, while a missing lp gives 0.
    /// </summary>
    [XmlElement(ElementName = "lp")]
    public int Lp { get; set; }

    [XmlElement(ElementName = "tow_kod")]
    public string Tow_kod { get; set; }

    [XmlElement(ElementName = "indeks")]
    public string Indeks { get; set; }

    [XmlElement(ElementName = "kod_kre")]
    public string Kod_kre { get; set; }

    [XmlElement(ElementName = "nazwa")]
    public string Nazwa { get; set; }

    [XmlElement(ElementName = "opis")]
    public string Opis { get; set; }

    /// <summary>
    /// Quantity and the price fields are strings, so decimal separators in the source pass through
    /// unchanged and must be handled where the item is converted.
    /// </summary>
    [XmlElement(ElementName = "ilosc")]
    public string Ilosc { get; set; }

    [XmlElement(ElementName = "cena")]
    public string Cena { get; set; }

    [XmlElement(ElementName = "cendet")]
    public string Cendet { get; set; }

    [XmlElement(ElementName = "cenadet")]
    public string Cenadet { get; set; }

    [XmlElement(ElementName = "vat")]
    public string Vat { get; set; }

    [XmlElement(ElementName = "sww")]
    public string Sww { get; set; }

    [XmlElement(ElementName = "grunaz")]
    public string Grunaz { get; set; }

    [XmlElement(ElementName = "nr_wz")]
    public string Nr_wz { get; set; }

    [XmlElement(ElementName = "cn")]
    public string Cn { get; set; }

    [XmlElement(ElementName = "gtu")]
    public string Gtu { get; set; }
}

/// <summary>
/// Root of the un-namespaced layout, binding one nag header and the poz lines that sit directly
/// beside it under DocumentElement.
/// </summary>
[XmlRoot(ElementName = "DocumentElement")]
public class InterCars
{
    /// <summary>
    /// A single Nag property, so the serializer binds one header element per document.
    /// </summary>
    [XmlElement(ElementName = "nag")]
    public Nag Nag { get; set; }

    /// <summary>
    /// Repeated poz elements are read directly under DocumentElement, with no wrapper, and are
    /// added to this list in the order they appear.
    /// </summary>
    [XmlElement(ElementName = "poz")]
    public List<Poz> Poz { get; set; }
}
