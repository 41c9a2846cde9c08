/*
 * Maps a set of un-namespaced XML elements onto mutable classes for XmlSerializer, with every
 * value kept as a nullable string or a nested object. USER embeds KONF, and DOKUMENT embeds WZKA
 * (which wraps one ELEMENT_WYLICZENIOWY1) and MAGAZYN, while BAZA stands alone. Each class carries
 * its own XmlRoot, so any of them can be read as the top element. Binding is by element name only:
 * a missing element leaves its property null, and an empty one yields an empty string.
 */
using System.Xml.Serialization;


namespace NexoImporterFakturXML.XMLs.Stalco
{
    /// <summary>
    /// Each property takes the text of the like-named child element as written, with no validation
    /// or parsing.
    /// </summary>
    [XmlRoot(ElementName = "BAZA")]
    public class BAZA
    {
        [XmlElement(ElementName = "ID_BAZY")]
        public string? ID_BAZY { get; set; }
        [XmlElement(ElementName = "NAZWA_PROGR")]
        public string? NAZWA_PROGR { get; set; }
        [XmlElement(ElementName = "VER_PROGR")]
        public string? VER_PROGR { get; set; }
        [XmlElement(ElementName = "TYP_DOK")]
        public string? TYP_DOK { get; set; }
        [XmlElement(ElementName = "WARIANT_DOK")]
        public string? WARIANT_DOK { get; set; }
    }

    [XmlRoot(ElementName = "KONF")]
    public class KONF
    {
        [XmlElement(ElementName = "IL_CEN")]
        public string? IL_CEN { get; set; }
        [XmlElement(ElementName = "M_POP")]
        public string? M_POP { get; set; }
    }

    [XmlRoot(ElementName = "USER")]
    public class USER
    {
        [XmlElement(ElementName = "NAZWA")]
        public string? NAZWA { get; set; }
        [XmlElement(ElementName = "ADRES")]
        public string? ADRES { get; set; }
        [XmlElement(ElementName = "NIP")]
        public string? NIP { get; set; }
        [XmlElement(ElementName = "SKLEP")]
        public string? SKLEP { get; set; }
        [XmlElement(ElementName = "AKWIZYTOR")]
        public string? AKWIZYTOR { get; set; }
        [XmlElement(ElementName = "LOGO")]
        public string? LOGO { get; set; }
        [XmlElement(ElementName = "MIASTO")]
        public string? MIASTO { get; set; }
        [XmlElement(ElementName = "KLUCZ")]
        public string? KLUCZ { get; set; }
        /// <summary>
        /// The nested element is matched by this property's XmlElement name; KONF's own XmlRoot
        /// counts only when KONF is itself the top element being read.
        /// </summary>
        [XmlElement(ElementName = "KONF")]
        public KONF? KONF { get; set; }
    }

    [XmlRoot(ElementName = "ELEMENT_WYLICZENIOWY1")]
    public class ELEMENT_WYLICZENIOWY1
    {
        [XmlElement(ElementName = "NR_WZ")]
        public string? NR_WZ { get; set; }
        [XmlElement(ElementName = "ID_WZ")]
        public string? ID_WZ { get; set; }
        [XmlElement(ElementName = "DATA_WZ")]
        public string? DATA_WZ { get; set; }
    }

    [XmlRoot(ElementName = "WZKA")]
    public class WZKA
    {
        /// <summary>
        /// This is declared as a single object, not a list, so only one ELEMENT_WYLICZENIOWY1 under
        /// WZKA is bound and further siblings with that name are not collected.
        /// </summary>
        [XmlElement(ElementName = "ELEMENT_WYLICZENIOWY1")]
        public ELEMENT_WYLICZENIOWY1? ELEMENT_WYLICZENIOWY1 { get; set; }
    }

    [XmlRoot(ElementName = "MAGAZYN")]
    public class MAGAZYN
    {
        [XmlElement(ElementName = "MAG_ID")]
        public string? MAG_ID { get; set; }
    }

    [XmlRoot(ElementName = "DOKUMENT")]
    public class DOKUMENT
    {
        [XmlElement(ElementName = "NR_FAKT")]
        public string? NR_FAKT { get; set; }
        [XmlElement(ElementName = "ID_FAKT")]
        public string? ID_FAKT { get; set; }
        [XmlElement(ElementName = "WZKA")]
        public WZKA? WZKA { get; set; }
        [XmlElement(ElementName = "NR_INI")]
        public string? NR_INI { get; set; }
        [XmlElement(ElementName = "NR_FISK")]
        public string? NR_FISK { get; set; }
        /// <summary>
        /// DATA_FAKT and DATA_INI stay raw strings, so whatever date format the file uses passes
        /// through without conversion or checking.
        /// </summary>
        [XmlElement(ElementName = "DATA_FAKT")]
        public string? DATA_FAKT { get; set; }
        [XmlElement(ElementName = "DATA_INI")]
        public string? DATA_INI { get; set; }
        [XmlElement(ElementName = "MAGAZYN")]
        public MAGAZYN? MAGAZYN { get; set; }
        [XmlElement(ElementName = "ID_KONTRAHENTA")]
        public string? ID_KONTRAHENTA { get; set; }
        [XmlElement(ElementName = "ID_ODBIORCY")]
        public string? ID_ODBIORCY { get; set; }
    }

}
