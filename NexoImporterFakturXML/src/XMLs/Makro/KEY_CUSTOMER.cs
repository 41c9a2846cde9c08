/*
 * Maps the KEY_CUSTOMER element under CUSTOMER: customer and external store identifiers,
 * organisation name, address parts and tax ID, all as raw strings. Each property is bound to one
 * child element by exact, case-sensitive name, so an element spelt differently in the XML is
 * skipped and its property stays null.
 */
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.Makro
{
    [XmlRoot(ElementName = "KEY_CUSTOMER")]
    public class KEY_CUSTOMER
    {

        [XmlElement(ElementName = "szCustomerID")]
        public string SzCustomerID { get; set; }

        [XmlElement(ElementName = "szKeyCustomerExternalStoreID")]
        public string SzKeyCustomerExternalStoreID { get; set; }

        [XmlElement(ElementName = "szKeyCustomerPartyOrganizationName")]
        public string SzKeyCustomerPartyOrganizationName { get; set; }

        [XmlElement(ElementName = "szKeyCustomerPartyAddressCityName")]
        public string SzKeyCustomerPartyAddressCityName { get; set; }

        [XmlElement(ElementName = "szKeyCustomerPartyAddressPostalLocationZipCode")]
        public string SzKeyCustomerPartyAddressPostalLocationZipCode { get; set; }

        [XmlElement(ElementName = "szKeyCustomerPartyAddressStreetName")]
        public string SzKeyCustomerPartyAddressStreetName { get; set; }

        /// <summary>
        /// The house name comes from its own element, separate from the street name, and the two
        /// are not joined here.
        /// </summary>
        [XmlElement(ElementName = "szKeyCustomerPartyAddressHouseName")]
        public string SzKeyCustomerPartyAddressHouseName { get; set; }

        [XmlElement(ElementName = "szKeyCustomerPartyOrganizationTaxID")]
        public string SzKeyCustomerPartyOrganizationTaxID { get; set; }
    }
}
