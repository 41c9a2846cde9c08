/*
 * Maps a Dallenia ROOT document for XmlSerializer using nullable reference types. ROOT holds one
 * DOKUMENT, whose POZYCJE lists POZYCJA entries that each wrap a single TOWAR. TOWAR carries KOD,
 * NAZWA, OPIS and EAN as raw text, plus its own STAWKA_VAT object.
 */
namespace NexoImporterFakturXML.XMLs.Dallenia;

using System.Xml.Serialization;

[XmlRoot(ElementName = "TOWAR")]
public class TOWAR
{
    [XmlElement(ElementName = "KOD")]
    public string? KOD { get; set; }

    [XmlElement(ElementName = "NAZWA")]
    public string? NAZWA { get; set; }

    [XmlElement(ElementName = "OPIS")]
    public string? OPIS { get; set; }

    [XmlElement(ElementName = "EAN")]
    public string? EAN { get; set; }

    [XmlElement(ElementName = "STAWKA_VAT")]
    public STAWKA_VAT? STAWKA_VAT { get; set; }
}

[XmlRoot(ElementName = "POZYCJA")]
public class POZYCJA
{
    /// <summary>
    /// Here POZYCJA exposes only TOWAR, so the serializer skips any other child elements of a
    /// position.
    /// </summary>
    [XmlElement(ElementName = "TOWAR")]
    public TOWAR? TOWAR { get; set; }
}

[XmlRoot(ElementName = "POZYCJE")]
public class POZYCJE
{
    [XmlElement(ElementName = "POZYCJA")]
    public List<POZYCJA>? POZYCJA { get; set; }
}

[XmlRoot(ElementName = "PLATNOSCI")]
public class PLATNOSCI
{
    [XmlElement(ElementName = "PLATNOSC")]
    public PLATNOSC? PLATNOSC { get; set; }
}

[XmlRoot(ElementName = "DOKUMENT")]
public class DOKUMENT
{
    [XmlElement(ElementName = "NAGLOWEK")]
    public NAGLOWEK? NAGLOWEK { get; set; }

    [XmlElement(ElementName = "POZYCJE")]
    public POZYCJE? POZYCJE { get; set; }

    [XmlElement(ElementName = "PLATNOSCI")]
    public PLATNOSCI? PLATNOSCI { get; set; }
}

[XmlRoot(ElementName = "ROOT")]
public class Root
{
    [XmlElement(ElementName = "DOKUMENT")]
    public DOKUMENT? DOKUMENT { get; set; }
}
