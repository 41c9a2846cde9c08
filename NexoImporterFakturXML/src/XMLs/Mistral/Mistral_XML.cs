/*
 * Maps a single invoice document onto objects for XmlSerializer. A <Faktura> root holds a Naglowek
 * header with seller and recipient parties, a Pozycje list of line items and a Razem totals block
 * with a per-rate VAT summary. Every value is stored as the raw element text, which is what the
 * serializer reads and writes. Beside selected fields sits an XmlIgnore helper that converts that
 * text on read and writes text back on assignment. Dates go through DateTime.TryParse and yield
 * null on failure, while numbers have commas turned into dots before an invariant-culture decimal
 * parse and yield 0 on failure.
 */
using System;
using System.Xml.Serialization;
using System.Globalization;
using System.Collections.Generic;

namespace NexoImporterFakturXML.XMLs.Mistral
{
    /// <summary>
    /// Sprzedawca and Odbiorca below have the same five string elements but are separate classes,
    /// so identical element names map correctly under either parent.
    /// </summary>
    [XmlRoot(ElementName = "Sprzedawca")]
    public class Sprzedawca
    {
        [XmlElement(ElementName = "Nazwa")]
        public string Nazwa { get; set; }

        [XmlElement(ElementName = "NIP")]
        public string NIP { get; set; }

        [XmlElement(ElementName = "Kod")]
        public string Kod { get; set; }

        [XmlElement(ElementName = "Miejscowosc")]
        public string Miejscowosc { get; set; }

        [XmlElement(ElementName = "Adres")]
        public string Adres { get; set; }
    }

    [XmlRoot(ElementName = "Odbiorca")]
    public class Odbiorca
    {
        [XmlElement(ElementName = "Nazwa")]
        public string Nazwa { get; set; }

        [XmlElement(ElementName = "NIP")]
        public string NIP { get; set; }

        [XmlElement(ElementName = "Kod")]
        public string Kod { get; set; }

        [XmlElement(ElementName = "Miejscowosc")]
        public string Miejscowosc { get; set; }

        [XmlElement(ElementName = "Adres")]
        public string Adres { get; set; }
    }

    [XmlRoot(ElementName = "Naglowek")]
    public class Naglowek
    {
        [XmlElement(ElementName = "Numer")]
        public string Numer { get; set; }

        [XmlElement(ElementName = "Data")]
        public string Data { get; set; }

        /// <summary>
        /// Parses Data with DateTime.TryParse under the current culture, so the accepted formats
        /// follow the machine's regional settings. A missing element (null Data) or text that does
        /// not parse gives null instead of throwing, and XmlIgnore keeps this computed view out of
        /// serialization.
        /// </summary>
        [XmlIgnore]
        public DateTime? DataField
        {
            get
            {
                if (DateTime.TryParse(Data, out var result))
                {
                    return result;
                }
                return null;
            }
            set
            {
                // Nullable ToString writes an empty string when value is null, and otherwise
                // writes the current culture's general date-time format, which the getter parses
                // back on a machine with the same culture.
                Data = value.ToString();
            }
        }

        [XmlElement(ElementName = "Forma_platnosci")]
        public string Forma_platnosci { get; set; }

        [XmlElement(ElementName = "Termin_platnosci")]
        public string Termin_platnosci { get; set; }

        /// <summary>
        /// Same conversion as DataField, applied to Termin_platnosci. The two dates are parsed
        /// independently, so one can be null while the other has a value.
        /// </summary>
        [XmlIgnore]
        public DateTime? Termin_platnosciField
        {
            get
            {
                if (DateTime.TryParse(Termin_platnosci, out var result))
                {
                    return result;
                }
                return null;
            }
            set
            {
                Termin_platnosci = value.ToString();
            }
        }

        [XmlElement(ElementName = "Waluta")]
        public string Waluta { get; set; }

        [XmlElement(ElementName = "Kurs")]
        public string Kurs { get; set; }

        /// <summary>
        /// Commas become dots first because the parse uses the invariant culture, whose decimal
        /// separator is a dot: "4,3215" becomes "4.3215" and parses to 4.3215. NumberStyles.Number
        /// also admits surrounding whitespace and a leading sign. A missing Kurs makes the ?. chain
        /// yield null, so TryParse fails and the result is 0, the same as for unparseable text or
        /// an explicit zero.
        /// </summary>
        [XmlIgnore]
        public decimal KursField
        {
            get
            {
                if (decimal.TryParse(Kurs?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out var result))
                {
                    return result;
                }
                return 0;
            }
            set
            {
                // decimal.ToString uses the current culture, so one with a comma separator writes
                // "4,3215"; the getter's comma replacement reads that back correctly.
                Kurs = value.ToString();
            }
        }

        [XmlElement(ElementName = "Sprzedawca")]
        public Sprzedawca Sprzedawca { get; set; }

        [XmlElement(ElementName = "Odbiorca")]
        public Odbiorca Odbiorca { get; set; }
    }

    /// <summary>
    /// One line item. The quantity and the four prices have decimal helpers built like
    /// Naglowek.KursField, while LP, Rabat, KodVat and the identifiers stay text only.
    /// </summary>
    [XmlRoot(ElementName = "Pozycja")]
    public class Pozycja
    {
        [XmlElement(ElementName = "LP")]
        public string LP { get; set; }

        [XmlElement(ElementName = "Nazwa")]
        public string Nazwa { get; set; }

        [XmlElement(ElementName = "NazwaCD")]
        public string NazwaCD { get; set; }

        [XmlElement(ElementName = "Indeks")]
        public string Indeks { get; set; }

        [XmlElement(ElementName = "EAN")]
        public string EAN { get; set; }

        [XmlElement(ElementName = "Ilosc")]
        public string Ilosc { get; set; }

        /// <summary>
        /// Example: "12,5" becomes "12.5" and reads as 12.5. An empty &lt;Ilosc/&gt; gives an empty
        /// string, which fails to parse and reads as 0.
        /// </summary>
        [XmlIgnore]
        public decimal IloscField
        {
            get
            {
                if (decimal.TryParse(Ilosc?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out var result))
                {
                    return result;
                }
                return 0;
            }
            set
            {
                Ilosc = value.ToString();
            }
        }

        [XmlElement(ElementName = "Jednostka")]
        public string Jednostka { get; set; }

        [XmlElement(ElementName = "KodVat")]
        public string KodVat { get; set; }

        [XmlElement(ElementName = "Cena_netto_przed_rabatem")]
        public string Cena_netto_przed_rabatem { get; set; }

        /// <summary>
        /// The before-discount prices and the final Cena_netto and Cena_brutto are each parsed on
        /// their own, and nothing in this class relates them to one another.
        /// </summary>
        [XmlIgnore]
        public decimal Cena_netto_przed_rabatemField
        {
            get
            {
                if (decimal.TryParse(Cena_netto_przed_rabatem?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out var result))
                {
                    return result;
                }
                return 0;
            }
            set
            {
                Cena_netto_przed_rabatem = value.ToString();
            }
        }

        [XmlElement(ElementName = "Cena_brutto_przed_rabatem")]
        public string Cena_brutto_przed_rabatem { get; set; }

        [XmlIgnore]
        public decimal Cena_brutto_przed_rabatemField
        {
            get
            {
                if (decimal.TryParse(Cena_brutto_przed_rabatem?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out var result))
                {
                    return result;
                }
                return 0;
            }
            set
            {
                Cena_brutto_przed_rabatem = value.ToString();
            }
        }

        /// <summary>
        /// Rabat has no numeric helper, so its text reaches the caller unconverted.
        /// </summary>
        [XmlElement(ElementName = "Rabat")]
        public string Rabat { get; set; }

        [XmlElement(ElementName = "Cena_netto")]
        public string Cena_netto { get; set; }

        [XmlIgnore]
        public decimal Cena_nettoField
        {
            get
            {
                if (decimal.TryParse(Cena_netto?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out var result))
                {
                    return result;
                }
                return 0;
            }
            set
            {
                Cena_netto = value.ToString();
            }
        }

        [XmlElement(ElementName = "Cena_brutto")]
        public string Cena_brutto { get; set; }

        [XmlIgnore]
        public decimal Cena_bruttoField
        {
            get
            {
                if (decimal.TryParse(Cena_brutto?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out var result))
                {
                    return result;
                }
                return 0;
            }
            set
            {
                Cena_brutto = value.ToString();
            }
        }
    }

    /// <summary>
    /// Each repeated &lt;Pozycja&gt; child becomes a list item in document order, with no further
    /// wrapper below &lt;Pozycje&gt;. With no initializer, the list stays null when no
    /// &lt;Pozycja&gt; element is present.
    /// </summary>
    [XmlRoot(ElementName = "Pozycje")]
    public class Pozycje
    {
        [XmlElement(ElementName = "Pozycja")]
        public List<Pozycja> Pozycja { get; set; }
    }

    /// <summary>
    /// Rate, net amount and VAT amount stay as text with no parsing helpers, unlike the totals in
    /// Razem.
    /// </summary>
    [XmlRoot(ElementName = "VAT")]
    public class VAT
    {
        [XmlElement(ElementName = "Stawka_VAT")]
        public string Stawka_VAT { get; set; }

        [XmlElement(ElementName = "Kwota_netto")]
        public string Kwota_netto { get; set; }

        [XmlElement(ElementName = "Kwota_VAT")]
        public string Kwota_VAT { get; set; }
    }

    [XmlRoot(ElementName = "Podsumowanie_VAT")]
    public class Podsumowanie_VAT
    {
        /// <summary>
        /// The initializer keeps VAT non-null even when &lt;Podsumowanie_VAT&gt; has no &lt;VAT&gt;
        /// children, so callers can iterate it without a null check.
        /// </summary>
        [XmlElement(ElementName = "VAT")]
        public List<VAT> VAT { get; set; } = new List<VAT>();
    }

    [XmlRoot(ElementName = "Razem")]
    public class Razem
    {
        [XmlElement(ElementName = "Ilosc_pozycji")]
        public string Ilosc_pozycji { get; set; }

        /// <summary>
        /// Read as a decimal, so a count of "3" gives 3. It is not compared with the number of
        /// Pozycja entries.
        /// </summary>
        [XmlIgnore]
        public decimal Ilosc_pozycjiField
        {
            get
            {
                if (decimal.TryParse(Ilosc_pozycji?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out var result))
                {
                    return result;
                }
                return 0;
            }
            set
            {
                Ilosc_pozycji = value.ToString();
            }
        }

        [XmlElement(ElementName = "Podsumowanie_VAT")]
        public Podsumowanie_VAT Podsumowanie_VAT { get; set; }

        [XmlElement(ElementName = "Wartosc_netto")]
        public string Wartosc_netto { get; set; }

        /// <summary>
        /// Wartosc_netto and Wartosc_brutto use the same comma-to-dot parse as the line prices.
        /// They are read independently of the items, and no sum over Pozycja is checked against
        /// them here.
        /// </summary>
        [XmlIgnore]
        public decimal Wartosc_nettoField
        {
            get
            {
                if (decimal.TryParse(Wartosc_netto?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out var result))
                {
                    return result;
                }
                return 0;
            }
            set
            {
                Wartosc_netto = value.ToString();
            }
        }

        [XmlElement(ElementName = "Wartosc_brutto")]
        public string Wartosc_brutto { get; set; }

        [XmlIgnore]
        public decimal Wartosc_bruttoField
        {
            get
            {
                if (decimal.TryParse(Wartosc_brutto?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out var result))
                {
                    return result;
                }
                return 0;
            }
            set
            {
                Wartosc_brutto = value.ToString();
            }
        }
    }

    /// <summary>
    /// Document root: the serializer expects &lt;Faktura&gt; and fills header, items and totals
    /// from its direct children. A missing section leaves its property null.
    /// </summary>
    [XmlRoot(ElementName = "Faktura")]
    public class Faktura
    {
        [XmlElement(ElementName = "Naglowek")]
        public Naglowek Naglowek { get; set; }

        [XmlElement(ElementName = "Pozycje")]
        public Pozycje Pozycje { get; set; }

        [XmlElement(ElementName = "Razem")]
        public Razem Razem { get; set; }
    }
}
