/*
 * Maps the stawki section of a summary; each stawka child becomes one Stawka item, in the order
 * the elements appear.
 */
namespace NexoImporterFakturXML.XMLs.KamsoftXsl
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    [XmlRoot(ElementName = "stawki", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
    public class Stawki
    {

        [XmlElement(ElementName = "stawka", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public List<Stawka> Stawka { get; set; }
    }

}
