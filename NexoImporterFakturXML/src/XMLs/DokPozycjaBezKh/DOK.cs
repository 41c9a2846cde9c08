/*
 * Maps a DOK root element: its faktura and data attributes become strings, and its repeated
 * POZYCJA children, which have no wrapper, fill the list.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.DokPozycjaBezKh
{
    [XmlRoot(ElementName = "DOK")]
    public class DOK
    {
        [XmlElement(ElementName = "POZYCJA")]
        public List<POZYCJA> POZYCJA { get; set; }

        [XmlAttribute(AttributeName = "faktura")]
        public string Faktura { get; set; }

        [XmlAttribute(AttributeName = "data")]
        public string Data { get; set; }
    }
}
