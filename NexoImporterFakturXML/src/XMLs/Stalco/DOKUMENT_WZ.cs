/*
 * Maps a DOKUMENT_WZ XML document with no namespace onto classes for XmlSerializer. The root holds
 * BAZA, USER, NAGLOWEK, KONTRAHENT and TRESC. NAGLOWEK holds DOKUMENT and a PLATNOSC that wraps
 * one ELEMENT_WYLICZENIOWY2, KONTRAHENT wraps one ELEMENT_WYLICZENIOWY3, and TRESC collects every
 * ELEMENT_WYLICZENIOWY4 line. Every leaf property declared here is a string, so no number or date
 * is parsed during deserialization, and malformed values only surface when a consumer converts
 * them.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.Stalco
{
    [XmlRoot(ElementName = "ELEMENT_WYLICZENIOWY2")]
    public class ELEMENT_WYLICZENIOWY2
    {

        [XmlElement(ElementName = "FORMA")]
        public string FORMA { get; set; }

        [XmlElement(ElementName = "TERMIN")]
        public string TERMIN { get; set; }

        /// <summary>
        /// KWOTA and TERMIN are raw text, so converting them to an amount or a date, and choosing
        /// the culture for that, is left to the code that reads them.
        /// </summary>
        [XmlElement(ElementName = "KWOTA")]
        public string KWOTA { get; set; }

        [XmlElement(ElementName = "ID_PLATNIKA")]
        public string ID_PLATNIKA { get; set; }
    }

    [XmlRoot(ElementName = "PLATNOSC")]
    public class PLATNOSC
    {

        /// <summary>
        /// A single object, so PLATNOSC can carry only one ELEMENT_WYLICZENIOWY2 entry in this
        /// mapping.
        /// </summary>
        [XmlElement(ElementName = "ELEMENT_WYLICZENIOWY2")]
        public ELEMENT_WYLICZENIOWY2 ELEMENT_WYLICZENIOWY2 { get; set; }
    }

    [XmlRoot(ElementName = "NAGLOWEK")]
    public class NAGLOWEK
    {

        [XmlElement(ElementName = "DOKUMENT")]
        public DOKUMENT DOKUMENT { get; set; }

        [XmlElement(ElementName = "PLATNOSC")]
        public PLATNOSC PLATNOSC { get; set; }
    }

    [XmlRoot(ElementName = "ELEMENT_WYLICZENIOWY3")]
    public class ELEMENT_WYLICZENIOWY3
    {

        [XmlElement(ElementName = "ID")]
        public string ID { get; set; }

        /// <summary>
        /// These element names are lowercase while ID is uppercase. XML names are case-sensitive,
        /// so each XmlElement must match the file exactly or the property stays null.
        /// </summary>
        [XmlElement(ElementName = "id_k")]
        public string Id_k { get; set; }

        [XmlElement(ElementName = "obowiazuje_od")]
        public string Obowiazuje_od { get; set; }

        [XmlElement(ElementName = "logo")]
        public string Logo { get; set; }

        [XmlElement(ElementName = "nazwa")]
        public string Nazwa { get; set; }

        [XmlElement(ElementName = "nip")]
        public string Nip { get; set; }

    }

    [XmlRoot(ElementName = "KONTRAHENT")]
    public class KONTRAHENT
    {

        [XmlElement(ElementName = "ELEMENT_WYLICZENIOWY3")]
        public ELEMENT_WYLICZENIOWY3 ELEMENT_WYLICZENIOWY3 { get; set; }
    }

    [XmlRoot(ElementName = "ELEMENT_WYLICZENIOWY4")]
    public class ELEMENT_WYLICZENIOWY4
    {

        [XmlElement(ElementName = "ID_DOK")]
        public string ID_DOK { get; set; }

        [XmlElement(ElementName = "LP")]
        public string LP { get; set; }

        [XmlElement(ElementName = "ID_TOWAR")]
        public string ID_TOWAR { get; set; }

        [XmlElement(ElementName = "ID_MODELU")]
        public string ID_MODELU { get; set; }

        [XmlElement(ElementName = "NAZWA")]
        public string NAZWA { get; set; }

        [XmlElement(ElementName = "SYMBOL")]
        public string SYMBOL { get; set; }

        [XmlElement(ElementName = "KRESKI")]
        public string KRESKI { get; set; }

        [XmlElement(ElementName = "INDEKS")]
        public string INDEKS { get; set; }

        /// <summary>
        /// ILOSC and all the CENA_ values are strings, so a value such as 1,5 or 12.30 is stored as
        /// text without choosing a decimal separator. Parsing, and any check of net against gross,
        /// is left to the consumer.
        /// </summary>
        [XmlElement(ElementName = "ILOSC")]
        public string ILOSC { get; set; }

        [XmlElement(ElementName = "CENA_NET")]
        public string CENA_NET { get; set; }

        [XmlElement(ElementName = "CENA_BRU")]
        public string CENA_BRU { get; set; }

        [XmlElement(ElementName = "CENA_NET0")]
        public string CENA_NET0 { get; set; }

        [XmlElement(ElementName = "CENA_BRU0")]
        public string CENA_BRU0 { get; set; }

        [XmlElement(ElementName = "CENA_NET2")]
        public string CENA_NET2 { get; set; }

        [XmlElement(ElementName = "CENA_BRU2")]
        public string CENA_BRU2 { get; set; }

        [XmlElement(ElementName = "CENA_NET3")]
        public string CENA_NET3 { get; set; }

        [XmlElement(ElementName = "CENA_BRU3")]
        public string CENA_BRU3 { get; set; }

        [XmlElement(ElementName = "CENA_NET4")]
        public string CENA_NET4 { get; set; }

        [XmlElement(ElementName = "CENA_BRU4")]
        public string CENA_BRU4 { get; set; }

        /// <summary>
        /// ST_VAT, ST_VAT_ZESTAWU and ST_VAT_FAKTURY are separate text fields and are not checked
        /// against each other here.
        /// </summary>
        [XmlElement(ElementName = "ST_VAT")]
        public string ST_VAT { get; set; }

        [XmlElement(ElementName = "JM")]
        public string JM { get; set; }

        [XmlElement(ElementName = "RODZAJ")]
        public string RODZAJ { get; set; }

        [XmlElement(ElementName = "OP_ZW")]
        public string OP_ZW { get; set; }

        [XmlElement(ElementName = "PKWIU")]
        public string PKWIU { get; set; }

        [XmlElement(ElementName = "ID_ZEST")]
        public string ID_ZEST { get; set; }

        [XmlElement(ElementName = "ST_VAT_ZESTAWU")]
        public string ST_VAT_ZESTAWU { get; set; }

        [XmlElement(ElementName = "ST_VAT_FAKTURY")]
        public string ST_VAT_FAKTURY { get; set; }

        [XmlElement(ElementName = "WPRZOD")]
        public string WPRZOD { get; set; }

        [XmlElement(ElementName = "ALIAS")]
        public string ALIAS { get; set; }

        [XmlElement(ElementName = "DODATEK")]
        public string DODATEK { get; set; }

        [XmlElement(ElementName = "SERIAL")]
        public string SERIAL { get; set; }

        [XmlElement(ElementName = "OKR_GW")]
        public string OKR_GW { get; set; }

        [XmlElement(ElementName = "MALE_OPAK")]
        public string MALE_OPAK { get; set; }

        [XmlElement(ElementName = "JM_M")]
        public string JM_M { get; set; }

        [XmlElement(ElementName = "SPR_MJM")]
        public string SPR_MJM { get; set; }

        [XmlElement(ElementName = "DUZE_OPAK")]
        public string DUZE_OPAK { get; set; }

        [XmlElement(ElementName = "JM_D")]
        public string JM_D { get; set; }

        /// <summary>
        /// IL_MIN and IL_MAX are text as well, so no check that the minimum is below the maximum
        /// happens while reading.
        /// </summary>
        [XmlElement(ElementName = "IL_MIN")]
        public string IL_MIN { get; set; }

        [XmlElement(ElementName = "IL_MAX")]
        public string IL_MAX { get; set; }
    }

    [XmlRoot(ElementName = "TRESC")]
    public class TRESC
    {

        /// <summary>
        /// Each ELEMENT_WYLICZENIOWY4 child of TRESC is appended in document order, so the list
        /// index follows the file, not the LP value.
        /// </summary>
        [XmlElement(ElementName = "ELEMENT_WYLICZENIOWY4")]
        public List<ELEMENT_WYLICZENIOWY4> ELEMENT_WYLICZENIOWY4 { get; set; }
    }

    /// <summary>
    /// The root type passed to XmlSerializer, so its XmlRoot name must equal the top element.
    /// Children are matched by name in any order, and absent sections stay null.
    /// </summary>
    [XmlRoot(ElementName = "DOKUMENT_WZ")]
    public class DOKUMENT_WZ
    {

        [XmlElement(ElementName = "BAZA")]
        public BAZA BAZA { get; set; }

        [XmlElement(ElementName = "USER")]
        public USER USER { get; set; }

        [XmlElement(ElementName = "NAGLOWEK")]
        public NAGLOWEK NAGLOWEK { get; set; }

        [XmlElement(ElementName = "KONTRAHENT")]
        public KONTRAHENT KONTRAHENT { get; set; }

        [XmlElement(ElementName = "TRESC")]
        public TRESC TRESC { get; set; }
    }

}
