/*
 * Binds a procedure-designations element, keeping only its type attribute; any child elements are
 * dropped.
 */
using System;
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.Evmelin
{
    [XmlRoot(ElementName = "procedure-designations")]
    public class Proceduredesignations
    {
        [XmlAttribute(AttributeName = "type")]
        public string? Type { get; set; }
    }

}
