/*
 * Maps an import document onto XmlSerializer classes: Import wraps one Dokument, whose attributes
 * give type, number, date and city, followed by a flat list of pozycja lines. Values are read as
 * raw strings. [XmlIgnore] companion properties turn them into nullable decimals or a DateTime and
 * return null, rather than throwing, when the text does not parse.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Web;
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.Liber
{

    [XmlRoot(ElementName = "pozycja")]
    public class Pozycja
    {

        [XmlElement(ElementName = "towar")]
        public Towar Towar { get; set; }

        [XmlElement(ElementName = "ilosc")]
        public string Ilosc { get; set; }

        /// <summary>
        /// Commas become periods, then the text is parsed with invariant culture. So "12,5" and
        /// "12.5" both give 12.5m, while "1.234,5" becomes "1.234.5" and yields null. The setter
        /// formats with the current culture; under a comma-decimal culture, 12.5m is stored as
        /// "12,5" and reads back as 12.5m. Setting null stores an empty string, which reads back as
        /// null.
        /// </summary>
        [XmlIgnore]
        public decimal? IloscField
        {
            get
            {
                if (decimal.TryParse(this.Ilosc.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal result))
                    return result;

                return null;
            }

            set
            {
                Ilosc = value.ToString();
            }
        }

        [XmlElement(ElementName = "jm")]
        public string Jm { get; set; }

        [XmlElement(ElementName = "cenaNetto")]
        public string CenaNetto { get; set; }

        /// <summary>
        /// Same parse and write rules as IloscField, applied to CenaNetto.
        /// </summary>
        [XmlIgnore]
        public decimal? CenaNettoField
        {
            get
            {
                if (decimal.TryParse(this.CenaNetto.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal result))
                    return result;

                return null;
            }

            set
            {
                CenaNetto = value.ToString();
            }
        }

        [XmlElement(ElementName = "cenaBrutto")]
        public string CenaBrutto { get; set; }

        /// <summary>
        /// Same rules as IloscField, applied to CenaBrutto.
        /// </summary>
        [XmlIgnore]
        public decimal? CenaBruttoField
        {
            get
            {
                if (decimal.TryParse(this.CenaBrutto.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal result))
                    return result;

                return null;
            }

            set
            {
                CenaBrutto = value.ToString();
            }
        }

        [XmlElement(ElementName = "vat")]
        public string Vat { get; set; }

        /// <summary>
        /// Same rules for Vat; a rate with a percent sign, such as "23%", does not parse and gives
        /// null.
        /// </summary>
        [XmlIgnore]
        public decimal? VatField
        {
            get
            {
                if (decimal.TryParse(this.Vat.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal result))
                    return result;

                return null;
            }

            set
            {
                Vat = value.ToString();
            }
        }

        [XmlElement(ElementName = "indeksDostawcy")]
        public string IndeksDostawcy { get; set; }

        [XmlElement(ElementName = "pkwiu")]
        public string Pkwiu { get; set; }
    }

    [XmlRoot(ElementName = "dokument")]
    public class Dokument
    {

        [XmlElement(ElementName = "uwagi")]
        public string Uwagi { get; set; }

        [XmlElement(ElementName = "kontrahent")]
        public Kontrahent Kontrahent { get; set; }

        [XmlElement(ElementName = "platnosc")]
        public Platnosc Platnosc { get; set; }

        /// <summary>
        /// pozycja elements repeat directly under dokument with no wrapper and stay in document
        /// order.
        /// </summary>
        [XmlElement(ElementName = "pozycja")]
        public List<Pozycja> Pozycja { get; set; }

        [XmlAttribute(AttributeName = "typ")]
        public string Typ { get; set; }

        [XmlAttribute(AttributeName = "nrDok")]
        public string NrDok { get; set; }

        [XmlAttribute(AttributeName = "dataDok")]
        public string DataDok { get; set; }

        /// <summary>
        /// Unlike the decimal helpers, this uses DateTime.TryParse under the current culture with
        /// no rewriting, so whether the day or the month comes first depends on the machine. The
        /// setter also formats with the current culture, so a set followed by a get round-trips
        /// only on the same culture.
        /// </summary>
        [XmlIgnore]
        public DateTime? DataDokField
        {
            get
            {
                if (DateTime.TryParse(this.DataDok, out DateTime result))
                    return result;

                return null;
            }

            set
            {
                DataDok = value.ToString();
            }
        }

        [XmlAttribute(AttributeName = "mlv")]
        public string Mlv { get; set; }

        [XmlAttribute(AttributeName = "miasto")]
        public string Miasto { get; set; }
    }

    /// <summary>
    /// The document root, holding a single Dokument property rather than a collection.
    /// </summary>
    [XmlRoot(ElementName = "import")]
    public class Import
    {

        [XmlElement(ElementName = "dokument")]
        public Dokument Dokument { get; set; }
    }
}
