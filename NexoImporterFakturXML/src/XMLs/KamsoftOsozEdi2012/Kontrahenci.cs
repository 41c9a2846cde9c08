/*
 * XmlSerializer mappings for the counterparty section of the osoz-edi document. Kontrahenci holds
 * a list of Kontrahent records, and each record is a flat set of string elements: identifiers,
 * name, tax numbers, address, contacts and bank details. Info carries the document header values.
 * Every element is bound to the same osoz-edi namespace, so an element that sits in any other
 * namespace is skipped and its property stays null. Two identifier elements are stored as raw text
 * and exposed again as nullable integers through XmlIgnore wrappers that convert on each access,
 * so there is only one stored value and nothing to keep in step.
 */
namespace NexoImporterFakturXML.XMLs.KamsoftOsozEdi2012
{
    using System.Collections.Generic;
    using System.Xml.Serialization;
    using zenrilor.PreEncjeERP;

    /// <summary>
    /// Header values are all kept as strings, including the creation date, so no date parsing or
    /// format checking happens during deserialization.
    /// </summary>
    [XmlRoot(ElementName = "info", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
    public class Info
    {

        [XmlElement(ElementName = "wersja", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Wersja { get; set; }

        [XmlElement(ElementName = "data-utworzenia", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Datautworzenia { get; set; }

        [XmlElement(ElementName = "copyright", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Copyright { get; set; }
    }

    [XmlRoot(ElementName = "kontrahent", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
    public class Kontrahent
    {

        [XmlElement(ElementName = "konta", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Konta { get; set; }

        /// <summary>
        /// Raw text of the identifier element. IdkntField reads and writes this same string, so
        /// there is no separate integer field behind it.
        /// </summary>
        [XmlElement(ElementName = "id-knt", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Idknt { get; set; }

        /// <summary>
        /// Not serialized itself. The getter runs Idknt through Funkcje.PobierzInt on every read.
        /// The setter writes back with Nullable ToString, so assigning null stores an empty string
        /// in Idknt rather than null, and the element is then still written out, as an empty
        /// element.
        /// </summary>
        [XmlIgnore]
        public int? IdkntField
        {
            get
            {
                return Funkcje.PobierzInt(Idknt);
            }
            set
            {
                Idknt = value.ToString();
            }
        }

        /// <summary>
        /// Second identifier, handled the same way as Idknt: the text is stored here and the
        /// integer view is in IdkntksField.
        /// </summary>
        [XmlElement(ElementName = "id-knt-ks", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Idkntks { get; set; }

        /// <summary>
        /// Same conversion pair as IdkntField. For example, setting 42 stores "42" in Idkntks.
        /// </summary>
        [XmlIgnore]
        public int? IdkntksField
        {
            get
            {
                return Funkcje.PobierzInt(Idkntks);
            }
            set
            {
                Idkntks = value.ToString();
            }
        }

        [XmlElement(ElementName = "nazwa", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Nazwa { get; set; }

        /// <summary>
        /// Tax and registry numbers stay as text, which keeps leading zeros and any separators
        /// exactly as they appear in the file.
        /// </summary>
        [XmlElement(ElementName = "nip", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Nip { get; set; }

        [XmlElement(ElementName = "regon", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Regon { get; set; }

        [XmlElement(ElementName = "ulica", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Ulica { get; set; }

        [XmlElement(ElementName = "nr-domu", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Nrdomu { get; set; }

        [XmlElement(ElementName = "nr-lokalu", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Nrlokalu { get; set; }

        [XmlElement(ElementName = "kod-pocztowy", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Kodpocztowy { get; set; }

        [XmlElement(ElementName = "miejscowosc", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Miejscowosc { get; set; }

        [XmlElement(ElementName = "kraj", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Kraj { get; set; }

        [XmlElement(ElementName = "telefon", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Telefon { get; set; }

        [XmlElement(ElementName = "fax", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Fax { get; set; }

        [XmlElement(ElementName = "email", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Email { get; set; }

        [XmlElement(ElementName = "zezwolenie", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Zezwolenie { get; set; }

        [XmlElement(ElementName = "bank-nazwa", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Banknazwa { get; set; }

        /// <summary>
        /// The account number is a string, so long digit runs are kept whole with no numeric range
        /// to overflow.
        /// </summary>
        [XmlElement(ElementName = "bank-nr-konta", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Banknrkonta { get; set; }

        [XmlElement(ElementName = "nr-knt-bdo", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public string Nrkntbdo { get; set; }
    }

    [XmlRoot(ElementName = "kontrahenci", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
    public class Kontrahenci
    {

        /// <summary>
        /// Each repeated kontrahent element becomes one list item, with no extra wrapper element.
        /// Callers should not assume the list is filled when the section has no children.
        /// </summary>
        [XmlElement(ElementName = "kontrahent", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public List<Kontrahent> Kontrahent { get; set; }
    }

}
