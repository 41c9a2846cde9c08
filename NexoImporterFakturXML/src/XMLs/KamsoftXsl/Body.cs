/*
 * Maps the HTML body of the output template; only its xsl:apply-templates children are bound, each
 * repeated element becoming one list item.
 */
namespace NexoImporterFakturXML.XMLs.KamsoftXsl
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    [XmlRoot(ElementName = "body")]
    public class Body
    {


        [XmlElement(ElementName = "apply-templates", Namespace = "http://www.w3.org/1999/XSL/Transform")]
        public List<Applytemplates> Applytemplates { get; set; }
    }

}
