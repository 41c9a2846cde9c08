/*
 * Maps a Ceneo product list for XmlSerializer: a list root with repeated product elements, each
 * carrying text fields, units and name-value attributes. VatRate and AvailabilityCount also get
 * XmlIgnore decimal views. These parse the raw text on each read and return null when it is
 * missing or not a number.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.Ceneo
{
    [XmlRoot(ElementName = "unit")]
    public class Unit
    {
        [XmlText]
        public string Text { get; set; }
    }

    [XmlRoot(ElementName = "units")]
    public class Units
    {
        [XmlElement(ElementName = "unit")]
        public List<Unit> Unit { get; set; }
    }

    [XmlRoot(ElementName = "attribute")]
    public class Attribute
    {
        [XmlElement(ElementName = "name")]
        public string Name { get; set; }
        [XmlElement(ElementName = "value")]
        public string Value { get; set; }
    }

    [XmlRoot(ElementName = "attributes")]
    public class Attributes
    {
        [XmlElement(ElementName = "attribute")]
        public List<Attribute> Attribute { get; set; }
    }

    [XmlRoot(ElementName = "product")]
    public class Product
    {
        [XmlElement(ElementName = "indexCatalogue")]
        public string IndexCatalogue { get; set; }
        [XmlElement(ElementName = "name")]
        public string Name { get; set; }
        [XmlElement(ElementName = "description")]
        public string Description { get; set; }
        /// <summary>
        /// Units holds a list of unit elements, and their text is the only content kept.
        /// </summary>
        [XmlElement(ElementName = "units")]
        public Units Units { get; set; }
        [XmlElement(ElementName = "basePriceNet")]
        public string BasePriceNet { get; set; }
        [XmlElement(ElementName = "vatCode")]
        public string VatCode { get; set; }
        [XmlElement(ElementName = "vatRate")]
        public string VatRate { get; set; }
        [XmlIgnore]
        public decimal? VatRateField
        {
            // Commas are turned into dots before an invariant parse, so "23,00" gives 23.00.
            // Anything unparseable gives null rather than zero.
            get => decimal.TryParse(VatRate?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out var res) ? res : null;
        }
        [XmlElement(ElementName = "attributes")]
        public Attributes Attributes { get; set; }
        [XmlElement(ElementName = "availabilityCount")]
        public string AvailabilityCount { get; set; }
        [XmlIgnore]
        public decimal? AvailabilityCountField
        {
            // Uses the same parsing as VatRateField; a missing availabilityCount element leaves
            // the string null and this view null too.
            get => decimal.TryParse(AvailabilityCount?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out var res) ? res : null;
        }
    }

    [XmlRoot(ElementName = "list")]
    public class List
    {
        /// <summary>
        /// Repeated product elements sit directly under list, without a wrapper.
        /// </summary>
        [XmlElement(ElementName = "product")]
        public List<Product> Product { get; set; }
    }
}
