/*
 * Maps the EXT_STORE element of a transaction. Organisation name, street, city, postal code and
 * tax number are kept as raw strings, and a nested HEADOFFICE object is read from the child
 * element of that name.
 */
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.Makro
{
    [XmlRoot(ElementName = "EXT_STORE")]
    public class EXT_STORE
    {

        [XmlElement(ElementName = "szExternalStorePartyOrganizationName")]
        public string SzExternalStorePartyOrganizationName { get; set; }

        [XmlElement(ElementName = "szExternalStorePartyAddressStreetName")]
        public string SzExternalStorePartyAddressStreetName { get; set; }

        [XmlElement(ElementName = "szExternalStorePartyAddressCityName")]
        public string SzExternalStorePartyAddressCityName { get; set; }

        [XmlElement(ElementName = "szExternalStorePartyAddressPostalLocationZipCode")]
        public string SzExternalStorePartyAddressPostalLocationZipCode { get; set; }

        [XmlElement(ElementName = "szCompanyTaxNmbr")]
        public string SzCompanyTaxNmbr { get; set; }

        /// <summary>
        /// Filled from a HEADOFFICE child of EXT_STORE. If the XML omits that element, this
        /// property stays null and must be checked before its fields are read.
        /// </summary>
        [XmlElement(ElementName = "HEADOFFICE")]
        public HEADOFFICE HEADOFFICE { get; set; }
    }
}
