/*
 * Maps a ROOT document holding one DOKUMENT with NAGLOWEK, POZYCJE and PLATNOSCI for
 * XmlSerializer, with no XML namespace on the root or its elements. POZYCJE lists repeated POZYCJA
 * entries, each with TOWAR, STAWKA_VAT, CENY and raw ILOSC and JM strings.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.ComarchOptimaBezNameSpace
{
    [XmlRoot(ElementName = "POZYCJA")]
    public class POZYCJA
    {
        [XmlElement(ElementName = "TOWAR")]
        public TOWAR TOWAR { get; set; }
        [XmlElement(ElementName = "STAWKA_VAT")]
        public STAWKA_VAT STAWKA_VAT { get; set; }
        [XmlElement(ElementName = "CENY")]
        public CENY CENY { get; set; }
        [XmlElement(ElementName = "ILOSC")]
        public string ILOSC { get; set; }
        [XmlElement(ElementName = "JM")]
        public string JM { get; set; }
    }

    [XmlRoot(ElementName = "POZYCJE")]
    public class POZYCJE
    {
        /// <summary>
        /// POZYCJA elements repeat directly under POZYCJE and are collected in document order.
        /// </summary>
        [XmlElement(ElementName = "POZYCJA")]
        public List<POZYCJA> POZYCJA { get; set; }
    }

    [XmlRoot(ElementName = "PLATNOSCI")]
    public class PLATNOSCI
    {
        [XmlElement(ElementName = "PLATNOSC")]
        public PLATNOSC PLATNOSC { get; set; }
    }

    [XmlRoot(ElementName = "DOKUMENT")]
    public class DOKUMENT
    {
        [XmlElement(ElementName = "NAGLOWEK")]
        public NAGLOWEK NAGLOWEK { get; set; }
        [XmlElement(ElementName = "POZYCJE")]
        public POZYCJE POZYCJE { get; set; }
        [XmlElement(ElementName = "PLATNOSCI")]
        public PLATNOSCI PLATNOSCI { get; set; }
    }

    [XmlRoot(ElementName = "ROOT")]
    public class ComarchOptimaBezNameSpace
    {
        [XmlElement(ElementName = "DOKUMENT")]
        public DOKUMENT DOKUMENT { get; set; }
    }

}
