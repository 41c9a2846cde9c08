/*
 * Maps a FormatXML document holding one DokumentHandlowy, with its Wystawca, its Stopka and its
 * repeated PozycjaDokumentu lines, onto objects for XmlSerializer. Unlike the other formats,
 * quantities, prices and dates here are typed. XmlSerializer therefore parses them itself with XML
 * Schema rules, and a value in another format fails the whole read.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.Sage
{
    [XmlRoot(ElementName = "JednostkaMiary")]
    public class JednostkaMiary
    {
        [XmlElement(ElementName = "Ewidencyjna")]
        public string Ewidencyjna { get; set; }
    }

    [XmlRoot(ElementName = "Towar")]
    public class Towar
    {
        [XmlElement(ElementName = "Kod")]
        public string Kod { get; set; }
        [XmlElement(ElementName = "Nazwa")]
        public Nazwa Nazwa { get; set; }
        [XmlElement(ElementName = "KodPaskowy")]
        public string KodPaskowy { get; set; }
        [XmlElement(ElementName = "JednostkaMiary")]
        public JednostkaMiary JednostkaMiary { get; set; }
    }

    [XmlRoot(ElementName = "PozycjaDokumentu")]
    public class PozycjaDokumentu
    {
        [XmlElement(ElementName = "Towar")]
        public Towar Towar { get; set; }
        /// <summary>
        /// Ilosc and Cena are non-nullable, so when the element is missing they stay 0, which
        /// cannot be told apart from an explicit zero.
        /// </summary>
        [XmlElement(ElementName = "Ilosc")]
        public decimal Ilosc { get; set; }
        [XmlElement(ElementName = "Cena")]
        public decimal Cena { get; set; }
        [XmlElement(ElementName = "StawkaVAT")]
        public string StawkaVAT { get; set; }
    }

    [XmlRoot(ElementName = "DokumentHandlowy")]
    public class DokumentHandlowy
    {
        [XmlElement(ElementName = "NumerDokumentu")]
        public string NumerDokumentu { get; set; }
        [XmlElement(ElementName = "Wystawca")]
        public Wystawca Wystawca { get; set; }
        /// <summary>
        /// A missing DataWystawienia element leaves DateTime.MinValue, while the two dates below
        /// are nullable and stay null when absent.
        /// </summary>
        [XmlElement(ElementName = "DataWystawienia")]
        public DateTime DataWystawienia { get; set; }
        [XmlElement(ElementName = "DataSprzedazy")]
        public DateTime? DataSprzedazy { get; set; }
        [XmlElement(ElementName = "DataPlatnosci")]
        public DateTime? DataPlatnosci { get; set; }
        [XmlElement(ElementName = "Stopka")]
        public Stopka Stopka { get; set; }
        /// <summary>
        /// The repeated PozycjaDokumentu elements sit directly inside DokumentHandlowy with no
        /// wrapper, and they are read into the list in file order.
        /// </summary>
        [XmlElement(ElementName = "PozycjaDokumentu")]
        public List<PozycjaDokumentu> PozycjaDokumentu { get; set; }
    }

    /// <summary>
    /// The class name differs from the element: FormatXML is the document element this root type is
    /// matched against.
    /// </summary>
    [XmlRoot(ElementName = "FormatXML")]
    public class SageSymfonia
    {
        [XmlElement(ElementName = "DokumentHandlowy")]
        public DokumentHandlowy DokumentHandlowy { get; set; }
    }
}
