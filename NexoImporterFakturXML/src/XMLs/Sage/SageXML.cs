/*
 * Maps parts of an XML document that has no namespace onto plain classes for
 * System.Xml.Serialization.XmlSerializer, with one class per element. Only Stopka contains another
 * class here (a KwotaVAT), so every other type can only be read as a root. Its XmlRoot name must
 * then equal the element the reader is on, or Deserialize throws an InvalidOperationException. The
 * types hold no logic and share no state, and unknown elements are skipped rather than reported.
 */
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.Sage
{
    /// <summary>
    /// Holds only a version string, so other children of e-Faktura are ignored when this type is
    /// the root, because the serializer skips unmatched elements without an error.
    /// </summary>
    [XmlRoot(ElementName = "e-Faktura")]
    public class EFaktura
    {
        [XmlElement(ElementName = "Wersja")]
        public string Wersja { get; set; }
    }

    /// <summary>
    /// Every field stays raw text, so values such as NIP or NumerRachunkuBankowego keep their
    /// leading zeros and spacing. An absent element leaves the property null, while an empty one
    /// gives an empty string.
    /// </summary>
    [XmlRoot(ElementName = "Wystawca")]
    public class Wystawca
    {
        [XmlElement(ElementName = "GUID")]
        public string GUID { get; set; }
        [XmlElement(ElementName = "Kod")]
        public string Kod { get; set; }
        [XmlElement(ElementName = "Nazwa")]
        public string Nazwa { get; set; }
        [XmlElement(ElementName = "Ulica")]
        public string Ulica { get; set; }
        [XmlElement(ElementName = "NumerDomu")]
        public string NumerDomu { get; set; }
        [XmlElement(ElementName = "NumerLokalu")]
        public string NumerLokalu { get; set; }
        [XmlElement(ElementName = "KodPocztowy")]
        public string KodPocztowy { get; set; }
        [XmlElement(ElementName = "Miejscowosc")]
        public string Miejscowosc { get; set; }
        [XmlElement(ElementName = "Wojewodztwo")]
        public string Wojewodztwo { get; set; }
        [XmlElement(ElementName = "Kraj")]
        public string Kraj { get; set; }
        [XmlElement(ElementName = "NIP")]
        public string NIP { get; set; }
        [XmlElement(ElementName = "REGON")]
        public string REGON { get; set; }
        [XmlElement(ElementName = "PESEL")]
        public string PESEL { get; set; }
        [XmlElement(ElementName = "VIES")]
        public string VIES { get; set; }
        [XmlElement(ElementName = "VATUE")]
        public string VATUE { get; set; }
        [XmlElement(ElementName = "NumerRachunkuBankowego")]
        public string NumerRachunkuBankowego { get; set; }
        [XmlElement(ElementName = "Telefon1")]
        public string Telefon1 { get; set; }
        [XmlElement(ElementName = "Telefon2")]
        public string Telefon2 { get; set; }
        [XmlElement(ElementName = "Fax")]
        public string Fax { get; set; }
        [XmlElement(ElementName = "Email")]
        public string Email { get; set; } 
    }

    /// <summary>
    /// Has the same fields as Wystawca except Wojewodztwo, so a Wojewodztwo element inside Odbiorca
    /// is silently dropped.
    /// </summary>
    [XmlRoot(ElementName = "Odbiorca")]
    public class Odbiorca
    {
        [XmlElement(ElementName = "GUID")]
        public string GUID { get; set; }
        [XmlElement(ElementName = "Kod")]
        public string Kod { get; set; }
        [XmlElement(ElementName = "Nazwa")]
        public string Nazwa { get; set; }
        [XmlElement(ElementName = "Ulica")]
        public string Ulica { get; set; }
        [XmlElement(ElementName = "NumerDomu")]
        public string NumerDomu { get; set; }
        [XmlElement(ElementName = "NumerLokalu")]
        public string NumerLokalu { get; set; }
        [XmlElement(ElementName = "KodPocztowy")]
        public string KodPocztowy { get; set; }
        [XmlElement(ElementName = "Miejscowosc")]
        public string Miejscowosc { get; set; }
        [XmlElement(ElementName = "Kraj")]
        public string Kraj { get; set; }
        [XmlElement(ElementName = "NIP")]
        public string NIP { get; set; }
        [XmlElement(ElementName = "REGON")]
        public string REGON { get; set; }
        [XmlElement(ElementName = "PESEL")]
        public string PESEL { get; set; }
        [XmlElement(ElementName = "VIES")]
        public string VIES { get; set; }
        [XmlElement(ElementName = "VATUE")]
        public string VATUE { get; set; }
        [XmlElement(ElementName = "NumerRachunkuBankowego")]
        public string NumerRachunkuBankowego { get; set; }
        [XmlElement(ElementName = "Telefon1")]
        public string Telefon1 { get; set; }
        [XmlElement(ElementName = "Telefon2")]
        public string Telefon2 { get; set; }
        [XmlElement(ElementName = "Fax")]
        public string Fax { get; set; }
        [XmlElement(ElementName = "Email")]
        public string Email { get; set; }
    }

    [XmlRoot(ElementName = "StawkaVAT")]
    public class StawkaVAT
    {
        [XmlElement(ElementName = "Kod")]
        public string Kod { get; set; }
        [XmlElement(ElementName = "Nazwa")]
        public string Nazwa { get; set; }
        /// <summary>
        /// Parsed with XmlConvert rules, so the decimal separator must be a dot whatever the
        /// machine culture: 8.5 parses, but 8,5 makes Deserialize throw. An absent element leaves
        /// 0.
        /// </summary>
        [XmlElement(ElementName = "Wartosc")]
        public decimal Wartosc { get; set; }
        /// <summary>
        /// Kept as strings, so no date parsing happens and any format in the file is accepted.
        /// </summary>
        [XmlElement(ElementName = "ObowiazujeOd")]
        public string ObowiazujeOd { get; set; }
        [XmlElement(ElementName = "ObowiazujeDo")]
        public string ObowiazujeDo { get; set; }
        [XmlElement(ElementName = "StawkaRR")]
        public string StawkaRR { get; set; }
        [XmlElement(ElementName = "Typ")]
        public string Typ { get; set; }
    }

    [XmlRoot(ElementName = "KwotaVAT")]
    public class KwotaVAT
    {
        /// <summary>
        /// Holds the text of the StawkaVAT element, not the StawkaVAT class above, so it carries
        /// only the element's string content.
        /// </summary>
        [XmlElement(ElementName = "StawkaVAT")]
        public string StawkaVAT { get; set; }
        /// <summary>
        /// Netto and VAT follow the same decimal rules as StawkaVAT.Wartosc: an absent element
        /// gives 0, and non-numeric text throws.
        /// </summary>
        [XmlElement(ElementName = "Netto")]
        public decimal Netto { get; set; }
        [XmlElement(ElementName = "VAT")]
        public decimal VAT { get; set; }
    }

    [XmlRoot(ElementName = "Stopka")]
    public class Stopka
    {
        /// <summary>
        /// A single KwotaVAT object, not a list, so a Stopka maps only one set of Netto and VAT
        /// amounts.
        /// </summary>
        [XmlElement(ElementName = "KwotaVAT")]
        public KwotaVAT KwotaVAT { get; set; }
    }

    /// <summary>
    /// Shares its element name with the Nazwa string properties of Wystawca and Odbiorca but is not
    /// used by them. It maps only a Nazwa element with an Opis child, read as its own root.
    /// </summary>
    [XmlRoot(ElementName = "Nazwa")]
    public class Nazwa
    {
        [XmlElement(ElementName = "Opis")]
        public string Opis { get; set; }
    } 
}
