/*
 * Entry type whose XmlRoot is TAS; it binds a single NEW_TA child that holds the transaction.
 */
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.Makro
{
    [XmlRoot(ElementName = "TAS")]
    public class TAS
    {

        [XmlElement(ElementName = "NEW_TA")]
        public NEW_TA NEW_TA { get; set; }
    }
}
