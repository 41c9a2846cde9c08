/*
 * Binds the send-settings record of an OasisInvoice document. InvXML, InvPDF and RecordType are
 * int here, unlike the string fields elsewhere.
 */
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.OasisInvoice;
[XmlRoot(ElementName = "SendProperties")]
public class SendProperties
{
    /// <summary>
    /// Typed int, so non-numeric text in this element makes deserialization of the whole document
    /// fail, not just this field.
    /// </summary>
    [XmlElement(ElementName = "InvXML")]
    public int InvXML { get; set; }
    [XmlElement(ElementName = "InvPDF")]
    public int InvPDF { get; set; }
    [XmlElement(ElementName = "EmailURI")]
    public string EmailURI { get; set; }
    [XmlElement(ElementName = "Filler")]
    public object Filler { get; set; }
    /// <summary>
    /// An int attribute here, whereas the other records keep RecordType as a string, so a
    /// non-numeric value fails the read.
    /// </summary>
    [XmlAttribute(AttributeName = "RecordType")]
    public int RecordType { get; set; }
    [XmlText]
    public string Text { get; set; }
}
