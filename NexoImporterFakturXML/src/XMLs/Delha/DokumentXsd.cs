/*
 * Maps a DOKUMENT element, made of one NAGLOWEK and a POZYCJE list of POZYCJA, for XmlSerializer
 * with every XML value stored as a raw string, so reading never fails on malformed numbers or
 * dates. Parsing is deferred to the XmlIgnore companion properties ending in Field: each getter
 * converts the string into a nullable value and returns null when the text is absent or
 * unreadable, and each setter writes the value back into the string property that XmlSerializer
 * emits. Decimals accept either a comma or a dot as the separator; dates use the current culture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.Delha
{
    [XmlRoot(ElementName = "NAGLOWEK")]
    public class NAGLOWEK
    {
        [XmlElement(ElementName = "NR_DOKUMENTU")]
        public string NR_DOKUMENTU { get; set; }
        [XmlElement(ElementName = "DATA_DOKUMENTU")]
        public string DATA_DOKUMENTU { get; set; }
        /// <summary>
        /// DateTime.TryParse here uses the current culture, so the same text can parse differently,
        /// or not at all, under different regional settings; the setter formats with the current
        /// culture too, so a value written and read on one machine round-trips.
        /// </summary>
        [XmlIgnore]
        public DateTime? DATA_DOKUMENTUField
        {
            get
            {
                if (DateTime.TryParse(DATA_DOKUMENTU, out DateTime result))
                {
                    return result;
                }
                else return null;
            }
            set
            {
                DATA_DOKUMENTU = value.ToString();
            }
        }
        [XmlElement(ElementName = "KOD_DOSTAWCY")]
        public string KOD_DOSTAWCY { get; set; }
        [XmlElement(ElementName = "KOD_ODBIORCY")]
        public string KOD_ODBIORCY { get; set; }
        [XmlElement(ElementName = "ILOSC_POZYCJI")]
        public string ILOSC_POZYCJI { get; set; }
        [XmlElement(ElementName = "WART_NET")]
        public string WART_NET { get; set; }
        /// <summary>
        /// Commas become dots before an invariant-culture parse, e.g. 1234,56 gives 1234.56; text
        /// with both separators such as 1.234,56 becomes 1.234.56 and yields null, and a null
        /// WART_NET yields null through the null-conditional Replace.
        /// </summary>
        [XmlIgnore]
        public decimal? WART_NETField
        {
            get
            {
                if (decimal.TryParse(WART_NET?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal result))
                {
                    return result;
                }
                else return null;
            }
            // Formats with the current culture, which may write a comma separator; the getter's
            // comma-to-dot replacement reads that back.
            set
            {
                WART_NET = value.ToString();
            }
        }
        [XmlElement(ElementName = "NIP_DOSTAWCY")]
        public string NIP_DOSTAWCY { get; set; }
    }

    [XmlRoot(ElementName = "POZYCJA")]
    public class POZYCJA
    {
        [XmlElement(ElementName = "OPERACJA")]
        public string OPERACJA { get; set; }
        [XmlElement(ElementName = "LP")]
        public string LP { get; set; }
        [XmlElement(ElementName = "NAZWA")]
        public string NAZWA { get; set; }
        [XmlElement(ElementName = "KOD_KRESKOWY")]
        public string KOD_KRESKOWY { get; set; }
        [XmlElement(ElementName = "CENA_NET")]
        public string CENA_NET { get; set; }
        /// <summary>
        /// Parses CENA_NET with the same comma-to-dot, invariant-culture rules as WART_NETField.
        /// </summary>
        [XmlIgnore]
        public decimal? CENA_NETTField
        {
            get
            {
                if (decimal.TryParse(CENA_NET?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal result))
                {
                    return result;
                }
                else return null;
            }
            set
            {
                CENA_NET = value.ToString();
            }
        }
        /// <summary>
        /// Same parsing rules as WART_NETField; the value is returned as written, with no range
        /// check.
        /// </summary>
        [XmlElement(ElementName = "PROC_RABAT")]
        public string PROC_RABAT { get; set; }
        [XmlIgnore]
        public decimal? PROC_RABATField
        {
            get
            {
                if (decimal.TryParse(PROC_RABAT?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal result))
                {
                    return result;
                }
                else return null;
            }
            set
            {
                PROC_RABAT = value.ToString();
            }
        }
        /// <summary>
        /// Same parsing rules, returning null rather than zero when PROC_VAT is absent, so callers
        /// can tell a missing rate from a 0 rate.
        /// </summary>
        [XmlElement(ElementName = "PROC_VAT")]
        public string PROC_VAT { get; set; }
        [XmlIgnore]
        public decimal? PROC_VATField
        {
            get
            {
                if (decimal.TryParse(PROC_VAT?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal result))
                {
                    return result;
                }
                else return null;
            }
            set
            {
                PROC_VAT = value.ToString();
            }
        }
        [XmlElement(ElementName = "PKWiU")]
        public string PKWiU { get; set; }
        [XmlElement(ElementName = "ILOSC")]
        public string ILOSC { get; set; }
        /// <summary>
        /// NumberStyles.Number also accepts a leading sign and surrounding whitespace, so " -2,5 "
        /// gives -2.5.
        /// </summary>
        [XmlIgnore]
        public decimal? ILOSCField
        {
            get
            {
                if (decimal.TryParse(ILOSC?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal result))
                {
                    return result;
                }
                else return null;
            }
            set
            {
                ILOSC = value.ToString();
            }
        }
    }

    /// <summary>
    /// XmlElement on the list means each POZYCJA element sits directly inside POZYCJE, in document
    /// order, with no extra wrapper element.
    /// </summary>
    [XmlRoot(ElementName = "POZYCJE")]
    public class POZYCJE
    {
        [XmlElement(ElementName = "POZYCJA")]
        public List<POZYCJA> POZYCJA { get; set; }
    }

    /// <summary>
    /// Root type to deserialize; both children are left null when their elements are absent.
    /// </summary>
    [XmlRoot(ElementName = "DOKUMENT")]
    public class DOKUMENT
    {
        [XmlElement(ElementName = "NAGLOWEK")]
        public NAGLOWEK NAGLOWEK { get; set; }
        [XmlElement(ElementName = "POZYCJE")]
        public POZYCJE POZYCJE { get; set; }
    }
}
