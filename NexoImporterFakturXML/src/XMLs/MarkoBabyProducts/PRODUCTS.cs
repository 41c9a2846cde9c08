/*
 * Root type for the product feed. Repeated PRODUCT children fill the list, and count and login
 * come from attributes on the PRODUCTS tag.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.MarkoBabyProducts
{
    [XmlRoot(ElementName = "PRODUCTS")]
    public class PRODUCTS
    {
        [XmlElement(ElementName = "PRODUCT")]
        public List<PRODUCT> PRODUCT { get; set; }

        /// <summary>
        /// count stays a string and is not checked against the number of PRODUCT entries.
        /// </summary>
        [XmlAttribute(AttributeName = "count")]
        public string Count { get; set; }

        [XmlAttribute(AttributeName = "login")]
        public string Login { get; set; }
    }
}
