/*
 * Binds a gtu-codes element, keeping only its type attribute; child elements are dropped.
 */
using System;
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.Evmelin
{
    [XmlRoot(ElementName = "gtu-codes")]
    public class Gtucodes
    {
        [XmlAttribute(AttributeName = "type")]
        public string? Type { get; set; }
    }

}
