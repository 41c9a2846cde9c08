/*
 * Maps a Faktura element and its children for XmlSerializer, with the same XML namespace repeated
 * on every element mapping. A root element in another namespace makes deserialization throw
 * InvalidOperationException, while child elements in another namespace are skipped and leave their
 * properties null. Faktura joins the header, the two party blocks, Fa and Stopka; Fa carries the
 * currency, the fields named P_..., the FaWiersze line list and Platnosc. Every leaf value,
 * amounts and dates included, is a string, so reading accepts any text and all numeric or date
 * conversion belongs to the code that consumes these objects.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.Diamond
{ 
    /// <summary>
    /// One invoice line; NrWierszaFa is a string, so sorting lines by it is textual and puts 10
    /// before 2.
    /// </summary>
    [XmlRoot(ElementName = "FaWiersz", Namespace = "http://crd.gov.pl/wzor/2021/11/29/11089/")]
    public class FaWiersz
    {
        [XmlElement(ElementName = "NrWierszaFa", Namespace = "http://crd.gov.pl/wzor/2021/11/29/11089/")]
        public string NrWierszaFa { get; set; }

        [XmlElement(ElementName = "P_7", Namespace = "http://crd.gov.pl/wzor/2021/11/29/11089/")]
        public string P_7 { get; set; }

        [XmlElement(ElementName = "GTIN", Namespace = "http://crd.gov.pl/wzor/2021/11/29/11089/")]
        public string GTIN { get; set; }

        [XmlElement(ElementName = "CN", Namespace = "http://crd.gov.pl/wzor/2021/11/29/11089/")]
        public string CN { get; set; }

        [XmlElement(ElementName = "DodatkoweInfo", Namespace = "http://crd.gov.pl/wzor/2021/11/29/11089/")]
        public string DodatkoweInfo { get; set; }

        [XmlElement(ElementName = "P_8A", Namespace = "http://crd.gov.pl/wzor/2021/11/29/11089/")]
        public string P_8A { get; set; }

        [XmlElement(ElementName = "P_8B", Namespace = "http://crd.gov.pl/wzor/2021/11/29/11089/")]
        public string P_8B { get; set; }

        [XmlElement(ElementName = "P_9A", Namespace = "http://crd.gov.pl/wzor/2021/11/29/11089/")]
        public string P_9A { get; set; }

        [XmlElement(ElementName = "P_11", Namespace = "http://crd.gov.pl/wzor/2021/11/29/11089/")]
        public string P_11 { get; set; }

        [XmlElement(ElementName = "P_12", Namespace = "http://crd.gov.pl/wzor/2021/11/29/11089/")]
        public string P_12 { get; set; }
    }

    /// <summary>
    /// LiczbaWierszyFaktury and WartoscWierszyFaktury1 are read as text and are not compared with
    /// the FaWiersz list, so a count that disagrees with the actual lines goes unnoticed here.
    /// </summary>
    [XmlRoot(ElementName = "FaWiersze", Namespace = "http://crd.gov.pl/wzor/2021/11/29/11089/")]
    public class FaWiersze
    {
        [XmlElement(ElementName = "LiczbaWierszyFaktury", Namespace = "http://crd.gov.pl/wzor/2021/11/29/11089/")]
        public string LiczbaWierszyFaktury { get; set; }

        [XmlElement(ElementName = "WartoscWierszyFaktury1", Namespace = "http://crd.gov.pl/wzor/2021/11/29/11089/")]
        public string WartoscWierszyFaktury1 { get; set; }

        /// <summary>
        /// Each FaWiersz element sits directly inside FaWiersze, with no wrapper element around the
        /// list.
        /// </summary>
        [XmlElement(ElementName = "FaWiersz", Namespace = "http://crd.gov.pl/wzor/2021/11/29/11089/")]
        public List<FaWiersz> FaWiersz { get; set; }
    }

    /// <summary>
    /// Holds only one TerminPlatnosci string, kept unparsed.
    /// </summary>
    [XmlRoot(ElementName = "TerminyPlatnosci", Namespace = "http://crd.gov.pl/wzor/2021/11/29/11089/")]
    public class TerminyPlatnosci
    {
        [XmlElement(ElementName = "TerminPlatnosci", Namespace = "http://crd.gov.pl/wzor/2021/11/29/11089/")]
        public string TerminPlatnosci { get; set; }
    }

    [XmlRoot(ElementName = "Platnosc", Namespace = "http://crd.gov.pl/wzor/2021/11/29/11089/")]
    public class Platnosc
    {
        [XmlElement(ElementName = "TerminyPlatnosci", Namespace = "http://crd.gov.pl/wzor/2021/11/29/11089/")]
        public TerminyPlatnosci TerminyPlatnosci { get; set; }

        [XmlElement(ElementName = "FormaPlatnosci", Namespace = "http://crd.gov.pl/wzor/2021/11/29/11089/")]
        public string FormaPlatnosci { get; set; }
    }

    /// <summary>
    /// Body of the invoice; P_13_1, P_14_1 and P_15 are totals kept as strings, so a comma or dot
    /// separator is whatever the source document used.
    /// </summary>
    [XmlRoot(ElementName = "Fa", Namespace = "http://crd.gov.pl/wzor/2021/11/29/11089/")]
    public class Fa
    {
        [XmlElement(ElementName = "KodWaluty", Namespace = "http://crd.gov.pl/wzor/2021/11/29/11089/")]
        public string KodWaluty { get; set; }

        [XmlElement(ElementName = "P_1", Namespace = "http://crd.gov.pl/wzor/2021/11/29/11089/")]
        public string P_1 { get; set; }

        [XmlElement(ElementName = "P_1M", Namespace = "http://crd.gov.pl/wzor/2021/11/29/11089/")]
        public string P_1M { get; set; }

        [XmlElement(ElementName = "P_2", Namespace = "http://crd.gov.pl/wzor/2021/11/29/11089/")]
        public string P_2 { get; set; }

        [XmlElement(ElementName = "P_13_1", Namespace = "http://crd.gov.pl/wzor/2021/11/29/11089/")]
        public string P_13_1 { get; set; }

        [XmlElement(ElementName = "P_14_1", Namespace = "http://crd.gov.pl/wzor/2021/11/29/11089/")]
        public string P_14_1 { get; set; }

        [XmlElement(ElementName = "P_15", Namespace = "http://crd.gov.pl/wzor/2021/11/29/11089/")]
        public string P_15 { get; set; }

        [XmlElement(ElementName = "Adnotacje", Namespace = "http://crd.gov.pl/wzor/2021/11/29/11089/")]
        public Adnotacje Adnotacje { get; set; }

        [XmlElement(ElementName = "RodzajFaktury", Namespace = "http://crd.gov.pl/wzor/2021/11/29/11089/")]
        public string RodzajFaktury { get; set; }

        [XmlElement(ElementName = "FaWiersze", Namespace = "http://crd.gov.pl/wzor/2021/11/29/11089/")]
        public FaWiersze FaWiersze { get; set; }

        [XmlElement(ElementName = "Platnosc", Namespace = "http://crd.gov.pl/wzor/2021/11/29/11089/")]
        public Platnosc Platnosc { get; set; }
    }

    /// <summary>
    /// KRS, REGON and BDO are kept as strings, so leading zeros are preserved.
    /// </summary>
    [XmlRoot(ElementName = "Rejestry", Namespace = "http://crd.gov.pl/wzor/2021/11/29/11089/")]
    public class Rejestry
    {
        [XmlElement(ElementName = "KRS", Namespace = "http://crd.gov.pl/wzor/2021/11/29/11089/")]
        public string KRS { get; set; }

        [XmlElement(ElementName = "REGON", Namespace = "http://crd.gov.pl/wzor/2021/11/29/11089/")]
        public string REGON { get; set; }

        [XmlElement(ElementName = "BDO", Namespace = "http://crd.gov.pl/wzor/2021/11/29/11089/")]
        public string BDO { get; set; }
    }

    /// <summary>
    /// Only wraps Rejestry; a missing Stopka element leaves Faktura.Stopka null.
    /// </summary>
    [XmlRoot(ElementName = "Stopka", Namespace = "http://crd.gov.pl/wzor/2021/11/29/11089/")]
    public class Stopka
    {
        [XmlElement(ElementName = "Rejestry", Namespace = "http://crd.gov.pl/wzor/2021/11/29/11089/")]
        public Rejestry Rejestry { get; set; }
    }

    /// <summary>
    /// Root type passed to XmlSerializer; its element name and namespace must both match the
    /// input's root element.
    /// </summary>
    [XmlRoot(ElementName = "Faktura", Namespace = "http://crd.gov.pl/wzor/2021/11/29/11089/")]
    public class Faktura
    {
        [XmlElement(ElementName = "Naglowek", Namespace = "http://crd.gov.pl/wzor/2021/11/29/11089/")]
        public Naglowek Naglowek { get; set; }

        [XmlElement(ElementName = "Podmiot1", Namespace = "http://crd.gov.pl/wzor/2021/11/29/11089/")]
        public Podmiot1 Podmiot1 { get; set; }

        [XmlElement(ElementName = "Podmiot2", Namespace = "http://crd.gov.pl/wzor/2021/11/29/11089/")]
        public Podmiot2 Podmiot2 { get; set; }

        [XmlElement(ElementName = "Fa", Namespace = "http://crd.gov.pl/wzor/2021/11/29/11089/")]
        public Fa Fa { get; set; }

        [XmlElement(ElementName = "Stopka", Namespace = "http://crd.gov.pl/wzor/2021/11/29/11089/")]
        public Stopka Stopka { get; set; }

        /// <summary>
        /// Attributes in the reserved xmlns namespace are prefix declarations, so Xsi and Etd
        /// correspond to xmlns:xsi and xmlns:etd.
        /// </summary>
        [XmlAttribute(AttributeName = "xsi", Namespace = "http://www.w3.org/2000/xmlns/")]
        public string Xsi { get; set; }

        [XmlAttribute(AttributeName = "etd", Namespace = "http://www.w3.org/2000/xmlns/")]
        public string Etd { get; set; }

        /// <summary>
        /// An attribute named xmlns with no namespace is the default-namespace declaration on the
        /// root.
        /// </summary>
        [XmlAttribute(AttributeName = "xmlns")]
        public string Xmlns { get; set; }
    }

}
