/*
 * Maps a document whose root element is ROOT onto classes for XmlSerializer, with every element
 * bound to one XML namespace. ROOT holds a single DOKUMENT, which carries the header, the
 * positions under POZYCJE, payments, a VAT table and a list of ATRYBUT entries of KOD and WARTOSC.
 * Amounts, quantities and line numbers are kept as strings, so the serializer copies them
 * unchanged and never fails on their format.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs
{
    /// <summary>
    /// TOWAR, STAWKA_VAT, CENY, WALUTA and JM_ZLOZONA are nested elements mapped by their own
    /// types, and each stays null when its element is absent.
    /// </summary>
    [XmlRoot(ElementName = "POZYCJA", Namespace = "http://www.cdn.com.pl/optima/dokument")]
    public class POZYCJA
    {
        [XmlElement(ElementName = "LP", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public string LP { get; set; }

        [XmlElement(ElementName = "TOWAR", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public TOWAR TOWAR { get; set; }

        [XmlElement(ElementName = "STAWKA_VAT", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public STAWKA_VAT STAWKA_VAT { get; set; }

        [XmlElement(ElementName = "CENY", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public CENY CENY { get; set; }

        [XmlElement(ElementName = "WALUTA", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public WALUTA WALUTA { get; set; }

        [XmlElement(ElementName = "RABAT", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public string RABAT { get; set; }

        /// <summary>
        /// Net and gross values come both plain and with a _WAL suffix as separate strings; the
        /// model does not relate them, so the caller picks which pair to read.
        /// </summary>
        [XmlElement(ElementName = "WARTOSC_NETTO", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public string WARTOSC_NETTO { get; set; }

        [XmlElement(ElementName = "WARTOSC_BRUTTO", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public string WARTOSC_BRUTTO { get; set; }

        [XmlElement(ElementName = "WARTOSC_NETTO_WAL", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public string WARTOSC_NETTO_WAL { get; set; }

        [XmlElement(ElementName = "WARTOSC_BRUTTO_WAL", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public string WARTOSC_BRUTTO_WAL { get; set; }

        [XmlElement(ElementName = "ILOSC", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public string ILOSC { get; set; }

        [XmlElement(ElementName = "JM", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public string JM { get; set; }

        [XmlElement(ElementName = "JM_CALKOWITE", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public string JM_CALKOWITE { get; set; }

        [XmlElement(ElementName = "JM_ZLOZONA", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public JM_ZLOZONA JM_ZLOZONA { get; set; }
    }

    [XmlRoot(ElementName = "POZYCJE", Namespace = "http://www.cdn.com.pl/optima/dokument")]
    public class POZYCJE
    {
        /// <summary>
        /// Repeated POZYCJA elements directly inside POZYCJE fill this list in document order; here
        /// the wrapper is its own class, unlike ATRYBUTY below.
        /// </summary>
        [XmlElement(ElementName = "POZYCJA", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public List<POZYCJA> POZYCJA { get; set; }
    }

    [XmlRoot(ElementName = "PLATNOSCI", Namespace = "http://www.cdn.com.pl/optima/dokument")]
    public class PLATNOSCI
    {
        /// <summary>
        /// A single PLATNOSC property, so this model reads one payment element per PLATNOSCI.
        /// </summary>
        [XmlElement(ElementName = "PLATNOSC", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public PLATNOSC PLATNOSC { get; set; }
    }
    [XmlRoot(ElementName = "LINIA_VAT", Namespace = "http://www.cdn.com.pl/optima/dokument")]
    public class LINIA_VAT
    {
        [XmlElement(ElementName = "STAWKA_VAT", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public STAWKA_VAT STAWKA_VAT { get; set; }

        [XmlElement(ElementName = "NETTO", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public string NETTO { get; set; }

        [XmlElement(ElementName = "VAT", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public string VAT { get; set; }

        [XmlElement(ElementName = "BRUTTO", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public string BRUTTO { get; set; }

        [XmlElement(ElementName = "NETTO_WAL", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public string NETTO_WAL { get; set; }

        [XmlElement(ElementName = "VAT_WAL", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public string VAT_WAL { get; set; }

        [XmlElement(ElementName = "BRUTTO_WAL", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public string BRUTTO_WAL { get; set; }
    }

    [XmlRoot(ElementName = "TABELKA_VAT", Namespace = "http://www.cdn.com.pl/optima/dokument")]
    public class TABELKA_VAT
    {
        /// <summary>
        /// A single LINIA_VAT property, so this model holds one VAT line per TABELKA_VAT.
        /// </summary>
        [XmlElement(ElementName = "LINIA_VAT", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public LINIA_VAT LINIA_VAT { get; set; }
    }

    /// <summary>
    /// Bound inside DOKUMENT through the ATRYBUT item name on ATRYBUTY; its XmlRoot name applies
    /// only when ATRYBUT is itself serialized as the document root.
    /// </summary>
    [XmlRoot(ElementName = "DOKUMENT", Namespace = "http://www.cdn.com.pl/optima/dokument")]
    public class ATRYBUT
    {
        [XmlElement(ElementName = "KOD", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public string KOD { get; set; }

        [XmlElement(ElementName = "WARTOSC", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public string WARTOSC { get; set; }
    }

    [XmlRoot(ElementName = "DOKUMENT", Namespace = "http://www.cdn.com.pl/optima/dokument")]
    public class DOKUMENT
    {
        [XmlElement(ElementName = "NAGLOWEK", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public NAGLOWEK NAGLOWEK { get; set; }

        [XmlElement(ElementName = "POZYCJE", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public POZYCJE POZYCJE { get; set; }

        [XmlElement(ElementName = "KAUCJE", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public string KAUCJE { get; set; }

        [XmlElement(ElementName = "PLATNOSCI", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public PLATNOSCI PLATNOSCI { get; set; }

        [XmlElement(ElementName = "PLATNOSCI_KAUCJE", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public string PLATNOSCI_KAUCJE { get; set; }

        [XmlElement(ElementName = "TABELKA_VAT", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public TABELKA_VAT TABELKA_VAT { get; set; }

        /// <summary>
        /// XmlArray with XmlArrayItem expects a wrapper ATRYBUTY element containing ATRYBUT
        /// children; each child becomes one list entry, in document order.
        /// </summary>
        [XmlArray(ElementName = "ATRYBUTY", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        [XmlArrayItem(ElementName = "ATRYBUT", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public List<ATRYBUT> ATRYBUTY { get; set; }
    }

    /// <summary>
    /// Root type: the document element must be ROOT in the same namespace as its children, or
    /// deserialization throws; a ROOT element without that namespace is rejected too.
    /// </summary>
    [XmlRoot(ElementName = "ROOT", Namespace = "http://www.cdn.com.pl/optima/dokument")]
    public class ComarchOptima
    {
        [XmlElement(ElementName = "DOKUMENT", Namespace = "http://www.cdn.com.pl/optima/dokument")]
        public DOKUMENT DOKUMENT { get; set; }

        [XmlAttribute(AttributeName = "xmlns")]
        public string Xmlns { get; set; }
    }

}
