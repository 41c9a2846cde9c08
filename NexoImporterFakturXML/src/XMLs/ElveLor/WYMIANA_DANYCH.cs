/*
 * Maps an invoice exchange XML document onto plain classes for XmlSerializer, with WYMIANA_DANYCH
 * as the root holding the SYSTEM block, the NAGLOWEK header, the POZYCJE line list, the
 * PODSUMOWANIA_VAT totals and a CRC string. Every value is held as the raw text read from the XML,
 * so a badly formatted value still deserializes. Properties marked XmlIgnore are not serialized;
 * they turn that text into dates, decimals or integers on each read and write text back through
 * ToString on each set. A missing or unparseable value gives null or zero rather than an
 * exception.
 */
using zenrilor.PreEncjeERP;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.ElveLor
{
    /// <summary>
    /// Describes the exporting system. Its values are child elements, not attributes, and no typed
    /// accessors are offered for them.
    /// </summary>
    [XmlRoot(ElementName = "SYSTEM")]
    public class SYSTEM
    {
        [XmlElement(ElementName = "NAZWA")]
        public string NAZWA { get; set; }
        [XmlElement(ElementName = "WERSJA")]
        public string WERSJA { get; set; }
        [XmlElement(ElementName = "WERSJAXML")]
        public string WERSJAXML { get; set; }
        [XmlElement(ElementName = "DATA_EKSPORTU")]
        public string DATA_EKSPORTU { get; set; }
        [XmlElement(ElementName = "WYSTAWIAJACY")]
        public string WYSTAWIAJACY { get; set; }
    }
    /// <summary>
    /// Party data is read from attributes of the NADAWCA element. PLATNIK and ODBIORCA below have
    /// the same three attributes.
    /// </summary>
    [XmlRoot(ElementName = "NADAWCA")]
    public class NADAWCA
    {
        [XmlAttribute(AttributeName = "NAZWA")]
        public string NAZWA { get; set; }
        [XmlAttribute(AttributeName = "ADRES")]
        public string ADRES { get; set; }
        [XmlAttribute(AttributeName = "NIP")]
        public string NIP { get; set; }
    }

    [XmlRoot(ElementName = "PLATNIK")]
    public class PLATNIK
    {
        [XmlAttribute(AttributeName = "NAZWA")]
        public string NAZWA { get; set; }
        [XmlAttribute(AttributeName = "ADRES")]
        public string ADRES { get; set; }
        [XmlAttribute(AttributeName = "NIP")]
        public string NIP { get; set; }
    }

    [XmlRoot(ElementName = "ODBIORCA")]
    public class ODBIORCA
    {
        [XmlAttribute(AttributeName = "NAZWA")]
        public string NAZWA { get; set; }
        [XmlAttribute(AttributeName = "ADRES")]
        public string ADRES { get; set; }
        [XmlAttribute(AttributeName = "NIP")]
        public string NIP { get; set; }
    }

    /// <summary>
    /// One name/value pair of extra document information, both held as attribute text.
    /// </summary>
    [XmlRoot(ElementName = "DOK_INFORMACJA_DODATKOWA")]
    public class DOK_INFORMACJA_DODATKOWA
    {
        [XmlAttribute(AttributeName = "NAZWA")]
        public string NAZWA { get; set; }
        [XmlAttribute(AttributeName = "WARTOSC")]
        public string WARTOSC { get; set; }
    }

    /// <summary>
    /// The repeated DOK_INFORMACJA_DODATKOWA elements bind straight into the list because
    /// XmlElement is used, not XmlArray.
    /// </summary>
    [XmlRoot(ElementName = "DOK_INFORMACJE_DODATKOWE")]
    public class DOK_INFORMACJE_DODATKOWE
    {
        [XmlElement(ElementName = "DOK_INFORMACJA_DODATKOWA")]
        public List<DOK_INFORMACJA_DODATKOWA> DOK_INFORMACJA_DODATKOWA { get; set; }
    }

    /// <summary>
    /// Document header. Each date or number comes in two forms: the string the serializer fills,
    /// and an XmlIgnore accessor that parses that string on every read.
    /// </summary>
    [XmlRoot(ElementName = "NAGLOWEK")]
    public class NAGLOWEK
    {
        [XmlElement(ElementName = "TYP")]
        public string TYP { get; set; }
        [XmlElement(ElementName = "CZY_MM")]
        public string CZY_MM { get; set; }
        [XmlElement(ElementName = "NUMER_DOKUMENTU")]
        public string NUMER_DOKUMENTU { get; set; }
        [XmlElement(ElementName = "DATA_WYSTAWIENIA")]
        public string DATA_WYSTAWIENIA { get; set; }
        /// <summary>
        /// TryParse uses the current culture, so the result depends on the machine's regional
        /// settings. Null or unreadable text gives null, not DateTime.MinValue.
        /// </summary>
        [XmlIgnore()]
        public Nullable<DateTime> DATA_WYSTAWIENIAField
        {
            get
            {
                Nullable<DateTime> wartoscDomyslna = default(Nullable<DateTime>);
                var data = DATA_WYSTAWIENIA;
                if (!DateTime.TryParse(data, out DateTime parsedDate))
                    return wartoscDomyslna;
                else
                    return parsedDate;
            }
            // A null value writes an empty string, because Nullable.ToString returns empty when
            // there is no value. A later read then returns null again.
            set { DATA_WYSTAWIENIA = value.ToString(); }
        }
        [XmlElement(ElementName = "DATA")]
        public string DATA { get; set; }
        [XmlIgnore()]
        public Nullable<DateTime> DATAField
        {
            get
            {
                Nullable<DateTime> wartoscDomyslna = default(Nullable<DateTime>);
                var data = DATA;
                if (!DateTime.TryParse(data, out DateTime parsedDate))
                    return wartoscDomyslna;
                else
                    return parsedDate;
            }
            set { DATA = value.ToString(); }
        }
        [XmlElement(ElementName = "TYP_CEN")]
        public string TYP_CEN { get; set; }
        [XmlElement(ElementName = "WARTOSC")]
        public string WARTOSC { get; set; }
        /// <summary>
        /// Decimal values may come with a comma or a dot as the decimal mark. Swapping the comma
        /// for a dot and parsing with the invariant culture accepts both: "1234,56" becomes
        /// "1234.56" and then 1234.56m.
        /// </summary>
        [XmlIgnore()]
        public decimal WARTOSCField
        {
            get
            {
                decimal wartoscDomyslna = decimal.Zero;
                // The null-conditional keeps a missing element from throwing. TryParse then fails
                // on null, and the getter returns zero.
                var wart = WARTOSC?.Replace(",", ".");
                // NumberStyles.Number also accepts a comma as a group separator, but after the
                // swap "1,234.50" becomes "1.234.50", which fails and returns zero.
                if (!decimal.TryParse(wart, NumberStyles.Number, CultureInfo.InvariantCulture, out decimal parsedWart))
                    return wartoscDomyslna;
                else
                    return parsedWart;
            }
            // ToString uses the current culture and may write a comma decimal mark. The getter's
            // comma-to-dot swap reads that text back correctly.
            set { WARTOSC = value.ToString(); }
        }
        [XmlElement(ElementName = "PLATNOSC_TERMIN")]
        public string PLATNOSC_TERMIN { get; set; }
        [XmlIgnore()]
        public Nullable<DateTime> PLATNOSC_TERMINField
        {
            get
            {
                Nullable<DateTime> wartoscDomyslna = default(Nullable<DateTime>);
                var data = PLATNOSC_TERMIN;
                if (!DateTime.TryParse(data, out DateTime parsedDate))
                    return wartoscDomyslna;
                else
                    return parsedDate;
            }
            set { PLATNOSC_TERMIN = value.ToString(); }
        }
        [XmlElement(ElementName = "PLATNOSC_DNI")]
        public string PLATNOSC_DNI { get; set; }
        /// <summary>
        /// Unlike the date accessors, this one returns 0 rather than null when the text is missing
        /// or is not an integer.
        /// </summary>
        [XmlIgnore()]
        public Nullable<int> PLATNOSC_DNIField
        {
            get
            {
                Nullable<int> wartoscDomyslna = 0;
                // Dots become commas before int.TryParse, which runs in the current culture with
                // integer style. Text such as "14" passes unchanged and yields 14.
                var wart = PLATNOSC_DNI?.Replace(".", ",");
                if (!int.TryParse(wart, out int parsedWart))
                    return wartoscDomyslna;
                else
                    return parsedWart;
            }
            set { PLATNOSC_DNI = value.ToString(); }
        }
        [XmlElement(ElementName = "NADAWCA")]
        public NADAWCA NADAWCA { get; set; }
        [XmlElement(ElementName = "PLATNIK")]
        public PLATNIK PLATNIK { get; set; }
        [XmlElement(ElementName = "ODBIORCA")]
        public ODBIORCA ODBIORCA { get; set; }
        [XmlElement(ElementName = "DOK_INFORMACJE_DODATKOWE")]
        public DOK_INFORMACJE_DODATKOWE DOK_INFORMACJE_DODATKOWE { get; set; }
    }

    /// <summary>
    /// One document line. All its data sits in attributes of the POZYCJA element, and only some
    /// attributes get typed accessors.
    /// </summary>
    [XmlRoot(ElementName = "POZYCJA")]
    public class POZYCJA
    {
        [XmlAttribute(AttributeName = "SYMBOL")]
        public string SYMBOL { get; set; }
        [XmlAttribute(AttributeName = "NAZWA_TOWARU")]
        public string NAZWA_TOWARU { get; set; }
        [XmlAttribute(AttributeName = "KOD_KRESKOWY")]
        public string KOD_KRESKOWY { get; set; }
        [XmlAttribute(AttributeName = "J_EW")]
        public string J_EW { get; set; }
        [XmlAttribute(AttributeName = "NAZWA_VAT")]
        public string NAZWA_VAT { get; set; }
        [XmlAttribute(AttributeName = "STAWKA_VAT")]
        public string STAWKA_VAT { get; set; }
        /// <summary>
        /// The VAT rate returns null, not zero, when the text is missing or not numeric. A caller
        /// can then tell an absent rate from a rate of 0.
        /// </summary>
        [XmlIgnore()]
        public Nullable<decimal> STAWKA_VATField
        {
            get
            {
                Nullable<decimal> wartoscDomyslna = default(Nullable<decimal>);
                // "23,00" is turned into "23.00" and parsed invariantly to 23.00m.
                var data = STAWKA_VAT?.Replace(",", ".");
                if (!decimal.TryParse(data, NumberStyles.Number, CultureInfo.InvariantCulture, out decimal parsedNum))
                    return wartoscDomyslna;
                else
                    return parsedNum;
            }
            // A null rate writes an empty string, which the getter reads back as null.
            set { STAWKA_VAT = value.ToString(); }
        }
        [XmlAttribute(AttributeName = "ILOSC")]
        public string ILOSC { get; set; }
        /// <summary>
        /// Quantity follows the same comma-to-dot, invariant-culture parse as the header WARTOSC.
        /// Missing or unreadable text counts as zero.
        /// </summary>
        [XmlIgnore()]
        public decimal ILOSCField
        {
            get
            {
                decimal wartoscDomyslna = decimal.Zero;
                var wart = ILOSC?.Replace(",", ".");
                if (!decimal.TryParse(wart, NumberStyles.Number, CultureInfo.InvariantCulture, out decimal parsedWart))
                    return wartoscDomyslna;
                else
                    return parsedWart;
            }
            set { ILOSC = value.ToString(); }
        }
        [XmlAttribute(AttributeName = "CENA")]
        public string CENA { get; set; }
        /// <summary>
        /// Unit price before discount. Parsing failures give zero, so a zero price may mean either
        /// a real zero or an unreadable value.
        /// </summary>
        [XmlIgnore()]
        public decimal CENAField
        {
            get
            {
                decimal wartoscDomyslna = decimal.Zero;
                var wart = CENA?.Replace(",", ".");
                if (!decimal.TryParse(wart, NumberStyles.Number, CultureInfo.InvariantCulture, out decimal parsedWart))
                    return wartoscDomyslna;
                else
                    return parsedWart;
            }
            set { CENA = value.ToString(); }
        }
        [XmlAttribute(AttributeName = "UPUST")]
        public string UPUST { get; set; }
        [XmlAttribute(AttributeName = "CENA_PO_UPUSCIE")]
        public string CENA_PO_UPUSCIE { get; set; }
        /// <summary>
        /// Price after discount, parsed like CENA. UPUST itself is exposed only as raw text.
        /// </summary>
        [XmlIgnore()]
        public decimal CENA_PO_UPUSCIEField
        {
            get
            {
                decimal wartoscDomyslna = decimal.Zero;
                var wart = CENA_PO_UPUSCIE?.Replace(",", ".");
                if (!decimal.TryParse(wart, NumberStyles.Number, CultureInfo.InvariantCulture, out decimal parsedWart))
                    return wartoscDomyslna;
                else
                    return parsedWart;
            }
            set { CENA_PO_UPUSCIE = value.ToString(); }
        }
    }

    /// <summary>
    /// Repeated POZYCJA elements are bound directly into the list, in document order.
    /// </summary>
    [XmlRoot(ElementName = "POZYCJE")]
    public class POZYCJE
    {
        [XmlElement(ElementName = "POZYCJA")]
        public List<POZYCJA> POZYCJA { get; set; }
    }

    /// <summary>
    /// One VAT summary row. Every amount stays raw attribute text; no parsing helpers exist for
    /// these fields.
    /// </summary>
    [XmlRoot(ElementName = "SUMA_VAT")]
    public class SUMA_VAT
    {
        [XmlAttribute(AttributeName = "NAZWA_VAT")]
        public string NAZWA_VAT { get; set; }
        [XmlAttribute(AttributeName = "STAWKA_VAT")]
        public string STAWKA_VAT { get; set; }
        [XmlAttribute(AttributeName = "NETTO")]
        public string NETTO { get; set; }
        [XmlAttribute(AttributeName = "VAT")]
        public string VAT { get; set; }
        [XmlAttribute(AttributeName = "BRUTTO")]
        public string BRUTTO { get; set; }
    }

    /// <summary>
    /// Repeated SUMA_VAT elements bind into this list the same way as the document lines.
    /// </summary>
    [XmlRoot(ElementName = "PODSUMOWANIA_VAT")]
    public class PODSUMOWANIA_VAT
    {
        [XmlElement(ElementName = "SUMA_VAT")]
        public List<SUMA_VAT> SUMA_VAT { get; set; }
    }

    /// <summary>
    /// Root type to pass to XmlSerializer. Its child element names must match the incoming XML
    /// exactly, because the serializer matches names case by case.
    /// </summary>
    [XmlRoot(ElementName = "WYMIANA_DANYCH")]
    public class WYMIANA_DANYCH
    {
        [XmlElement(ElementName = "SYSTEM")]
        public SYSTEM SYSTEM { get; set; }
        [XmlElement(ElementName = "NAGLOWEK")]
        public NAGLOWEK NAGLOWEK { get; set; }
        [XmlElement(ElementName = "POZYCJE")]
        public POZYCJE POZYCJE { get; set; }
        [XmlElement(ElementName = "PODSUMOWANIA_VAT")]
        public PODSUMOWANIA_VAT PODSUMOWANIA_VAT { get; set; }
        /// <summary>
        /// The CRC text is only stored here; nothing in these classes computes or compares it.
        /// </summary>
        [XmlElement(ElementName = "CRC")]
        public string CRC { get; set; }
    }
}
