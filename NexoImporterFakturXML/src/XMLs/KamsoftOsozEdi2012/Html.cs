/*
 * Maps XSLT stylesheet markup, and the HTML it emits, onto classes for XmlSerializer, so a
 * stylesheet can be read as an object tree. The Namespace on each attribute tells the XSLT
 * instructions apart from the unqualified HTML elements. The XSLT instructions are template,
 * apply-templates, for-each, choose, if, value-of, param and variable. The HTML elements are html,
 * head, body, style, td, tr, p, b, br, h1, h2 and table. Template is the hub: it can hold a whole
 * html page or a fragment of mixed XSLT and HTML. Html nests head and body, and body's
 * apply-templates list passes control on to other templates through their select expressions.
 */
namespace NexoImporterFakturXML.XMLs.KamsoftOsozEdi2012
{
    [System.Xml.Serialization.XmlRootAttribute(ElementName="apply-templates", Namespace="http://www.w3.org/1999/XSL/Transform")]
    public class Applytemplates
    {
        
        /// <summary>
        /// Holds the XPath select expression as raw text; nothing in these classes evaluates it.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="select")]
        public string Select { get; set; }
    }
    /// <summary>
    /// Single-valued properties here take one child of that name. Param, Valueof, If, B and Br are
    /// lists, so every repeated sibling with those names is kept.
    /// </summary>
    [System.Xml.Serialization.XmlRootAttribute(ElementName="template", Namespace="http://www.w3.org/1999/XSL/Transform")]
    public class Template
    {
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName="apply-templates", Namespace="http://www.w3.org/1999/XSL/Transform", IsNullable=false)]
        public Applytemplates Applytemplates { get; set; }

        /// <summary>
        /// Match holds the match pattern and Name holds the name attribute. An XSLT template can
        /// carry either or both, so each of them may be null after reading.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="match")]
        public string Match { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(ElementName="html", IsNullable=false)]
        public Html Html { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(ElementName="for-each", Namespace="http://www.w3.org/1999/XSL/Transform", IsNullable=false)]
        public Foreach Foreach { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(ElementName="p", IsNullable=false)]
        public P P { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(ElementName="param", Namespace="http://www.w3.org/1999/XSL/Transform", IsNullable=false)]
        public System.Collections.Generic.List<Param> Param { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(ElementName="choose", Namespace="http://www.w3.org/1999/XSL/Transform", IsNullable=false)]
        public Choose Choose { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="name")]
        public string Name { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(ElementName="value-of", Namespace="http://www.w3.org/1999/XSL/Transform", IsNullable=false)]
        public System.Collections.Generic.List<Valueof> Valueof { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(ElementName="if", Namespace="http://www.w3.org/1999/XSL/Transform", IsNullable=false)]
        public System.Collections.Generic.List<If> If { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(ElementName="b", IsNullable=false)]
        public System.Collections.Generic.List<B> B { get; set; }

        /// <summary>
        /// Each br element adds one entry, normally an empty string because br has no text, so the
        /// entry count equals the number of line breaks.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName="br", IsNullable=false)]
        public System.Collections.Generic.List<string> Br { get; set; }
    }
    [System.Xml.Serialization.XmlRootAttribute(ElementName="html")]
    public class Html
    {
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName="head", IsNullable=false)]
        public Head Head { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(ElementName="body", IsNullable=false)]
        public Body Body { get; set; }
    }
    /// <summary>
    /// Text receives the stylesheet body between the style tags, while media and type are kept as
    /// attribute strings.
    /// </summary>
    [System.Xml.Serialization.XmlRootAttribute(ElementName="style")]
    public class Style
    {
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="media")]
        public string Media { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="type")]
        public string Type { get; set; }

        [System.Xml.Serialization.XmlTextAttribute()]
        public string Text { get; set; }
    }
    [System.Xml.Serialization.XmlRootAttribute(ElementName="head")]
    public class Head
    {
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName="style", IsNullable=false)]
        public Style Style { get; set; }
    }
    /// <summary>
    /// Each apply-templates child of body becomes one list entry, so a body that delegates to
    /// several templates keeps them in document order.
    /// </summary>
    [System.Xml.Serialization.XmlRootAttribute(ElementName="body")]
    public class Body
    {
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName="apply-templates", Namespace="http://www.w3.org/1999/XSL/Transform", IsNullable=false)]
        public System.Collections.Generic.List<Applytemplates> Applytemplates { get; set; }
    }
    /// <summary>
    /// A table cell can carry a nested table, headings, an XSLT variable or an xsl:if. Colspan and
    /// Style stay strings, so a value such as "2" is never checked as a number.
    /// </summary>
    [System.Xml.Serialization.XmlRootAttribute(ElementName="td")]
    public class Td
    {
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName="br", IsNullable=false)]
        public System.Collections.Generic.List<string> Br { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="colspan")]
        public string Colspan { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="style")]
        public string Style { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(ElementName="h1", IsNullable=false)]
        public H1 H1 { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(ElementName="table", IsNullable=false)]
        public Table Table { get; set; }

        /// <summary>
        /// Mapped to a plain string, so only the text of the h2 element is read into it.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName="h2", IsNullable=false)]
        public string H2 { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(ElementName="variable", Namespace="http://www.w3.org/1999/XSL/Transform", IsNullable=false)]
        public Variable Variable { get; set; }

        /// <summary>
        /// Unlike Tr.If and Template.If, which are lists, a cell keeps a single xsl:if child.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName="if", Namespace="http://www.w3.org/1999/XSL/Transform", IsNullable=false)]
        public If If { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="class")]
        public string Class { get; set; }
    }
    /// <summary>
    /// A row stores its cells and its xsl:if blocks as two separate lists, so the interleaving of
    /// td and if children is not kept between them.
    /// </summary>
    [System.Xml.Serialization.XmlRootAttribute(ElementName="tr")]
    public class Tr
    {
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName="td", IsNullable=false)]
        public System.Collections.Generic.List<Td> Td { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(ElementName="if", Namespace="http://www.w3.org/1999/XSL/Transform", IsNullable=false)]
        public System.Collections.Generic.List<If> If { get; set; }
    }
}
