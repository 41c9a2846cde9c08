/*
 * Holds the HEADER element of a transaction. lTaNmbr, szDate and lRetailStoreID stay as unparsed
 * strings, so any number or date conversion must be done by the code that reads them.
 */
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.Makro
{
    [XmlRoot(ElementName = "HEADER")]
    public class HEADER
    {

        [XmlElement(ElementName = "lTaNmbr")]
        public string LTaNmbr { get; set; }

        [XmlElement(ElementName = "szDate")]
        public string SzDate { get; set; }

        [XmlElement(ElementName = "lRetailStoreID")]
        public string LRetailStoreID { get; set; }
    }
}
