/*
 * Maps the HEADOFFICE element found inside EXT_STORE, with eight string fields covering tax
 * identifiers, the registration office and the address. None of them is parsed or checked. A
 * missing child element leaves its property null, and XmlSerializer skips child elements that are
 * not listed here.
 */
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.Makro
{
    [XmlRoot(ElementName = "HEADOFFICE")]
    public class HEADOFFICE
    {

        /// <summary>
        /// The two tax identifiers come from separate elements, szHeadOfficeCompanyTaxNmbr and
        /// szHeadOfficePartyOrganizationTaxID, and nothing here compares or merges them.
        /// </summary>
        [XmlElement(ElementName = "szHeadOfficeCompanyTaxNmbr")]
        public string SzHeadOfficeCompanyTaxNmbr { get; set; }

        [XmlElement(ElementName = "szHeadOfficePartyOrganizationTaxID")]
        public string SzHeadOfficePartyOrganizationTaxID { get; set; }

        [XmlElement(ElementName = "szHeadOfficePartyOrganizationRegistrationOfficeCityName")]
        public string SzHeadOfficePartyOrganizationRegistrationOfficeCityName { get; set; }

        [XmlElement(ElementName = "szHeadOfficePartyOrganizationRegistrationOfficeID")]
        public string SzHeadOfficePartyOrganizationRegistrationOfficeID { get; set; }

        /// <summary>
        /// The address is kept both as a free-text description and as separate street, city and
        /// postal code fields, each exactly as given.
        /// </summary>
        [XmlElement(ElementName = "szHeadOfficePartyAddressDescription")]
        public string SzHeadOfficePartyAddressDescription { get; set; }

        [XmlElement(ElementName = "szHeadOfficePartyAddressStreetName")]
        public string SzHeadOfficePartyAddressStreetName { get; set; }

        [XmlElement(ElementName = "szHeadOfficePartyAddressCityName")]
        public string SzHeadOfficePartyAddressCityName { get; set; }

        [XmlElement(ElementName = "szHeadOfficePartyAddressPostalLocationZipCode")]
        public string SzHeadOfficePartyAddressPostalLocationZipCode { get; set; }
    }
}
