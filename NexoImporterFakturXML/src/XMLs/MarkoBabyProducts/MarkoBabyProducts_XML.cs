/*
 * XmlSerializer mappings for image URL lists and for FIRM and PROPERTY elements that pair one
 * attribute with their own text content, where FIRMS wraps a single FIRM.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.MarkoBabyProducts
{
    [XmlRoot(ElementName = "IMAGES")]
    public class IMAGES
    {
        /// <summary>
        /// Each repeated URL_IMG child adds one string, in document order.
        /// </summary>
        [XmlElement(ElementName = "URL_IMG")]
        public List<string> URL_IMG { get; set; }
    }

    [XmlRoot(ElementName = "FIRM")]
    public class FIRM
    {
        [XmlAttribute(AttributeName = "role")]
        public string Role { get; set; }
        /// <summary>
        /// XmlText puts the element's inner text here next to the role attribute, so &lt;FIRM
        /// role="x"&gt;N&lt;/FIRM&gt; gives Role "x" and Text "N".
        /// </summary>
        [XmlText]
        public string Text { get; set; }
    }

    [XmlRoot(ElementName = "FIRMS")]
    public class FIRMS
    {
        [XmlElement(ElementName = "FIRM")]
        public FIRM FIRM { get; set; }
    }

    [XmlRoot(ElementName = "PROPERTY")]
    public class PROPERTY
    {
        [XmlAttribute(AttributeName = "name")]
        public string Name { get; set; }
        [XmlText]
        public string Text { get; set; }
    }
}
