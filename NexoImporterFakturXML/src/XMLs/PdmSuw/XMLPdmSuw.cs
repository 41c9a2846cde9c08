/*
 * Maps a document with one nag element and repeated poz elements onto classes for XmlSerializer,
 * with DocumentElement as the root holding both. Every child element is kept as the raw string
 * with no parsing, defaults or typed accessors, so any conversion happens in the code that reads
 * these objects.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.PdmSuw
{
    /// <summary>
    /// Each property binds to the lowercase element name in its attribute. XML names are case
    /// sensitive, so the attribute text must match the document exactly.
    /// </summary>
    [XmlRoot(ElementName = "nag")]
    public class Nag
    {
        [XmlElement(ElementName = "kh_kod_pla")]
        public string Kh_kod_pla { get; set; }
        [XmlElement(ElementName = "kh_kod_odb")]
        public string Kh_kod_odb { get; set; }
        [XmlElement(ElementName = "spo_pl_kod")]
        public string Spo_pl_kod { get; set; }
        [XmlElement(ElementName = "rod_d_kod")]
        public string Rod_d_kod { get; set; }
        [XmlElement(ElementName = "wal_kod")]
        public string Wal_kod { get; set; }
        [XmlElement(ElementName = "nr")]
        public string Nr { get; set; }
        [XmlElement(ElementName = "dat_w")]
        public string Dat_w { get; set; }
        [XmlElement(ElementName = "dat_pl")]
        public string Dat_pl { get; set; }
        [XmlElement(ElementName = "war_n")]
        public string War_n { get; set; }
        [XmlElement(ElementName = "mag_fir_ko")]
        public string Mag_fir_ko { get; set; }
        [XmlElement(ElementName = "asy")]
        public string Asy { get; set; }
        [XmlElement(ElementName = "nr_wz")]
        public string Nr_wz { get; set; }
        [XmlElement(ElementName = "nr_zew")]
        public string Nr_zew { get; set; }
        [XmlElement(ElementName = "kom")]
        public string Kom { get; set; }
    }

    /// <summary>
    /// One object per poz element, every field a plain string.
    /// </summary>
    [XmlRoot(ElementName = "poz")]
    public class Poz
    {
        [XmlElement(ElementName = "lp")]
        public string Lp { get; set; }
        [XmlElement(ElementName = "tow_kod")]
        public string Tow_kod { get; set; }
        [XmlElement(ElementName = "indeks")]
        public string Indeks { get; set; }
        [XmlElement(ElementName = "nazwa")]
        public string Nazwa { get; set; }
        [XmlElement(ElementName = "ilosc")]
        public string Ilosc { get; set; }
        [XmlElement(ElementName = "cena")]
        public string Cena { get; set; }
        [XmlElement(ElementName = "cenadet")]
        public string Cenadet { get; set; }
        [XmlElement(ElementName = "vat")]
        public string Vat { get; set; }
        [XmlElement(ElementName = "cn")]
        public string Cn { get; set; }
        [XmlElement(ElementName = "gtu")]
        public string Gtu { get; set; }
    }

    [XmlRoot(ElementName = "DocumentElement")]
    public class DocumentElement
    {
        /// <summary>
        /// Single element; the property stays null when the document has no nag.
        /// </summary>
        [XmlElement(ElementName = "nag")]
        public Nag Nag { get; set; }
        /// <summary>
        /// Repeated poz siblings appear without a wrapper and are collected into this list in
        /// document order.
        /// </summary>
        [XmlElement(ElementName = "poz")]
        public List<Poz> Poz { get; set; }
    }
}
