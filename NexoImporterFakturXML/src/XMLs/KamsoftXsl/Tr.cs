/*
 * Maps a table row as its Td cells plus any xsl:if elements placed directly in the row; the two
 * lists are filled independently.
 */
namespace NexoImporterFakturXML.XMLs.KamsoftXsl
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    [XmlRoot(ElementName = "tr")]
    public class Tr
    {

        [XmlElement(ElementName = "td")]
        public List<Td> Td { get; set; }

        [XmlElement(ElementName = "if", Namespace = "http://www.w3.org/1999/XSL/Transform")]
        public List<If> If { get; set; }
    }

}
