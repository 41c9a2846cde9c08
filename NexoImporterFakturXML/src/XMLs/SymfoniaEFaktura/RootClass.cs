/*
 * Binds a FormatXML root with no namespace. Its repeated e-Faktura and DokumentHandlowy children
 * are collected into two separate lists in document order, and its schema-location attribute is
 * kept as text.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.SymfoniaEFaktura
{
    [XmlRoot(ElementName = "FormatXML")]
    public class FormatXML
    {

        [XmlElement(ElementName = "e-Faktura")]
        public List<EFaktura>? EFaktura { get; set; }

        [XmlElement(ElementName = "DokumentHandlowy")]
        public List<DokumentHandlowy>? DokumentHandlowy { get; set; }
        [XmlAttribute(AttributeName = "xsi", Namespace = "http://www.w3.org/2000/xmlns/")]
        public string? Xsi { get; set; }
        [XmlAttribute(AttributeName = "noNamespaceSchemaLocation", Namespace = "http://www.w3.org/2001/XMLSchema-instance")]
        public string? NoNamespaceSchemaLocation { get; set; }
    }
}
