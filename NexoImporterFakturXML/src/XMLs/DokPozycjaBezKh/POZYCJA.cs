/*
 * Maps one POZYCJA line of a DOK document. The text elements stay strings, while IL, CENAN and
 * CENAB also get XmlIgnore decimal properties that parse the stored string on each get and write
 * it back on set. That keeps the XML text as the only stored form of each value.
 */
using System;
using System.Globalization;
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.DokPozycjaBezKh
{
    [XmlRoot(ElementName = "POZYCJA")]
    public class POZYCJA
    {
        [XmlElement(ElementName = "KOD")]
        public string? KOD { get; set; }

        [XmlElement(ElementName = "IL")]
        public string? IL { get; set; }
        [XmlIgnore]
        public decimal ILField
        {
            // Commas turn into dots before an invariant-culture parse, so "2,5" gives 2.5, while
            // null, empty or unparsable text gives 0.
            get => decimal.TryParse(IL?.Replace(',', '.'), NumberStyles.Number, CultureInfo.InvariantCulture, out var result) ?
                result
                : 0;
            // Writes the decimal as current-culture text; the getter reads it back whether that
            // text uses a comma or a dot.
            set => IL = value.ToString();
        }
        [XmlElement(ElementName = "JM")]
        public string? JM { get; set; }

        [XmlElement(ElementName = "CENAN")]
        public string? CENAN { get; set; }
        [XmlIgnore]
        public decimal CENANField
        {
            get => decimal.TryParse(CENAN?.Replace(',', '.'), NumberStyles.Number, CultureInfo.InvariantCulture, out var result) ?
                result
                : 0;
            set => CENAN = value.ToString();
        }

        [XmlElement(ElementName = "CENAB")]
        public string? CENAB { get; set; }
        [XmlIgnore]
        public decimal CENABField
        {
            get => decimal.TryParse(CENAB?.Replace(',', '.'), NumberStyles.Number, CultureInfo.InvariantCulture, out var result) ?
                result
                : 0;
            set => CENAB = value.ToString();
        }
        [XmlElement(ElementName = "VAT")]
        public string? VAT { get; set; }

        [XmlElement(ElementName = "PKWIU")]
        public string? PKWIU { get; set; }

        [XmlElement(ElementName = "NAZWA")]
        public string? NAZWA { get; set; }

        [XmlElement(ElementName = "EAN")]
        public string? EAN { get; set; }
    }
}
