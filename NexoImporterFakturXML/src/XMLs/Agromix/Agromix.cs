/*
 * Maps an Agromix XML document onto plain classes for XmlSerializer. A Dokument root holds header
 * values, two Kontrahent parties and a Pozycje block whose repeated Linia elements become a list.
 * Every leaf value, amounts, quantities and dates included, is kept as the raw element text in a
 * string. Any parsing and culture handling therefore happens in the code that reads these objects.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.Agromix
{
    [XmlRoot(ElementName = "Kontrahent")]
    public class Kontrahent
    {
        [XmlElement(ElementName = "Nazwa")]
        public string Nazwa { get; set; }
        [XmlElement(ElementName = "Nip")]
        public string Nip { get; set; }
    }

    [XmlRoot(ElementName = "Linia")]
    public class Linia
    {
        [XmlElement(ElementName = "KodIndeksu")]
        public string KodIndeksu { get; set; }
        [XmlElement(ElementName = "NazwaIndeksu")]
        public string NazwaIndeksu { get; set; }
        [XmlElement(ElementName = "JednostkaMiary")]
        public string JednostkaMiary { get; set; }
        /// <summary>
        /// Ilosc, Cena, VatProc and Netto stay strings, so a missing element leaves the property
        /// null rather than zero.
        /// </summary>
        [XmlElement(ElementName = "Ilosc")]
        public string Ilosc { get; set; }
        [XmlElement(ElementName = "Cena")]
        public string Cena { get; set; }
        [XmlElement(ElementName = "VatProc")]
        public string VatProc { get; set; }
        [XmlElement(ElementName = "Netto")]
        public string Netto { get; set; }
    }

    [XmlRoot(ElementName = "Pozycje")]
    public class Pozycje
    {
        /// <summary>
        /// Linia elements sit directly inside Pozycje with no extra wrapper, because the list
        /// carries XmlElement rather than XmlArray.
        /// </summary>
        [XmlElement(ElementName = "Linia")]
        public List<Linia> Linia { get; set; }
    }

    [XmlRoot(ElementName = "Dokument")]
    public class Dokument
    {
        [XmlElement(ElementName = "NrDokumentu")]
        public string NrDokumentu { get; set; }
        [XmlElement(ElementName = "DataWystawienia")]
        public string DataWystawienia { get; set; }
        [XmlElement(ElementName = "DataSprzedazy")]
        public string DataSprzedazy { get; set; }
        [XmlElement(ElementName = "TerminPlatnosci")]
        public string TerminPlatnosci { get; set; }
        [XmlElement(ElementName = "Netto")]
        public string Netto { get; set; }
        [XmlElement(ElementName = "Brutto")]
        public string Brutto { get; set; }
        /// <summary>
        /// Seller and buyer share the Kontrahent shape; only the element name, Sprzedawca or
        /// Nabywca, tells them apart.
        /// </summary>
        [XmlElement(ElementName = "Sprzedawca")]
        public Kontrahent Sprzedawca { get; set; }
        [XmlElement(ElementName = "Nabywca")]
        public Kontrahent Nabywca { get; set; }
        [XmlElement(ElementName = "Pozycje")]
        public Pozycje Pozycje { get; set; }
    }
}
