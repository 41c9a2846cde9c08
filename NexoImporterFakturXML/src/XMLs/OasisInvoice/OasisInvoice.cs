/*
 * Root object that XmlSerializer builds from an OasisInvoice document. It gathers the header, the
 * three address records, the invoice lines and the send settings into one graph. The root element
 * sits in its own XML namespace, while each child is declared with an empty namespace. The file
 * must therefore use unqualified child tags for them to bind. Consumers walk from this object down
 * to the typed records and their decimal companions.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.OasisInvoice;
[XmlRoot(ElementName = "OasisInvoice", Namespace = "http://OasisInvoice.OasisInvoice")]
public class OasisInvoice
{
    [XmlElement(ElementName = "Header", Namespace = "")]
    public Header Header { get; set; }
    [XmlElement(ElementName = "InvoiceTo", Namespace = "")]
    public InvoiceTo InvoiceTo { get; set; }
    [XmlElement(ElementName = "DeliverTo", Namespace = "")]
    public DeliverTo DeliverTo { get; set; }
    [XmlElement(ElementName = "InvoiceFrom", Namespace = "")]
    public InvoiceFrom InvoiceFrom { get; set; }
    /// <summary>
    /// With XmlElement on a list, repeated Line elements sit directly under the root with no
    /// wrapper element, and each becomes one entry in document order.
    /// </summary>
    [XmlElement(ElementName = "Line", Namespace = "")]
    public List<Line> Line { get; set; }
    [XmlElement(ElementName = "SendProperties", Namespace = "")]
    public SendProperties SendProperties { get; set; }
    [XmlAttribute(AttributeName = "ns0", Namespace = "http://www.w3.org/2000/xmlns/")]
    public string Ns0 { get; set; }
    [XmlAttribute(AttributeName = "xsi", Namespace = "http://www.w3.org/2000/xmlns/")]
    public string Xsi { get; set; }
    /// <summary>
    /// Captures any loose text directly inside the root element, apart from the child records.
    /// </summary>
    [XmlText]
    public string Text { get; set; }
}
