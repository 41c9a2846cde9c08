/*
 * Describes an Azymut faktura for XmlSerializer, with the document number and date at the top and
 * liniaF entries inside linie. Element names are lower case or snake case in the XML and are
 * mapped to Pascal-case properties through explicit names.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.Azymut
{
    [XmlRoot(ElementName = "liniaF")]
    public class LiniaF
    {
        [XmlElement(ElementName = "indeks")]
        public string Indeks { get; set; }
        [XmlElement(ElementName = "ean")]
        public string Ean { get; set; }
        [XmlElement(ElementName = "tytul")]
        public string Tytul { get; set; }
        [XmlElement(ElementName = "autor")]
        public string Autor { get; set; }
        [XmlElement(ElementName = "wydawca")]
        public string Wydawca { get; set; }
        [XmlElement(ElementName = "vat")]
        public string Vat { get; set; }
        [XmlElement(ElementName = "cenaDet")]
        public string CenaDet { get; set; }
        [XmlElement(ElementName = "cena")]
        public string Cena { get; set; }
        /// <summary>
        /// Quantities, prices, WartoscNetto and WartoscBrutto arrive as raw strings for each line,
        /// so nothing here derives one value from another.
        /// </summary>
        [XmlElement(ElementName = "iloscZreal")]
        public string IloscZreal { get; set; }
        [XmlElement(ElementName = "wartoscNetto")]
        public string WartoscNetto { get; set; }
        [XmlElement(ElementName = "wartoscBrutto")]
        public string WartoscBrutto { get; set; }
    }

    [XmlRoot(ElementName = "linie")]
    public class Linie
    {
        [XmlElement(ElementName = "liniaF")]
        public List<LiniaF> LiniaF { get; set; }
    }

    [XmlRoot(ElementName = "faktura")]
    public class Faktura
    {
        [XmlElement(ElementName = "nrAzymut")]
        public string NrAzymut { get; set; }
        /// <summary>
        /// Data_dok keeps the underscore of the data_dok element name.
        /// </summary>
        [XmlElement(ElementName = "data_dok")]
        public string Data_dok { get; set; }
        [XmlElement(ElementName = "linie")]
        public Linie Linie { get; set; }
    }
}
