/*
 * Binds an approval-status element and keeps only its nil attribute as unparsed text.
 */
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.Evmelin
{
    [XmlRoot(ElementName = "approval-status")]
    public class Approvalstatus
    {
        [XmlAttribute(AttributeName = "nil")]
        public string? Nil { get; set; }
    }

}
