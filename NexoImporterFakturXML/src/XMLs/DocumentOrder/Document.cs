/*
 * Root of the DocumentOrder format: a serializer built for this type expects a Document element
 * that holds an Order and a DocumentSummary.
 */
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.DocumentOrder
{
    [XmlRoot(ElementName = "Document")]
    public class Document
    {
        [XmlElement(ElementName = "Order")]
        public Order? Order { get; set; }
        [XmlElement(ElementName = "DocumentSummary")]
        public DocumentSummary? DocumentSummary { get; set; }
    }
}
