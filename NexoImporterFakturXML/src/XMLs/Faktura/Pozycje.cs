/*
 * Collects the repeated Pozycja elements placed directly under Pozycje, in document order.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.Faktura
{

    [XmlRoot(ElementName = "Pozycje")]
    public class Pozycje
    {
        [XmlElement(ElementName = "Pozycja")]
        public List<Pozycja> Pozycja { get; set; }
    }

}
