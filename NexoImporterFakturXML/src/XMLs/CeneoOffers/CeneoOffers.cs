/*
 * Maps a Ceneo offers feed for XmlSerializer: repeated o elements, each with name, desc and an
 * attrs list of named a values. Price and stock are carried as XML attributes rather than
 * elements.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.CeneoOffers
{
    [XmlRoot(ElementName = "a")]
    public class A
    {
        [XmlAttribute(AttributeName = "name")]
        public string Name { get; set; }
        [XmlText]
        public string Text { get; set; }
    }

    [XmlRoot(ElementName = "attrs")]
    public class Attrs
    {
        /// <summary>
        /// Each a element keeps its name attribute and text, so attrs acts as a list of name-value
        /// pairs, and duplicate names are all kept.
        /// </summary>
        [XmlElement(ElementName = "a")]
        public List<A> A { get; set; }
    }

    [XmlRoot(ElementName = "o")]
    public class O
    {
        [XmlElement(ElementName = "name")]
        public string Name { get; set; }
        [XmlElement(ElementName = "desc")]
        public string Desc { get; set; }
        [XmlElement(ElementName = "attrs")]
        public Attrs Attrs { get; set; }
        [XmlAttribute(AttributeName = "price")]
        public string Price { get; set; }
        /// <summary>
        /// Parses on each read after swapping commas for dots under the invariant culture, so
        /// "19,99" gives 19.99. A missing attribute or bad number gives null.
        /// </summary>
        [XmlIgnore]
        public decimal? PriceField
        {
            get => decimal.TryParse(Price?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out var res) ? res : null;
        }
        [XmlAttribute(AttributeName = "stock")]
        public string Stock { get; set; }
        [XmlIgnore]
        public decimal? StockField
        {
            get => decimal.TryParse(Stock?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out var res) ? res : null;
        }
    }

    [XmlRoot(ElementName = "offers")]
    public class Offers
    {
        [XmlElement(ElementName = "o")]
        public List<O> O { get; set; }
    }
}
