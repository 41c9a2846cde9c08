/*
 * Maps an XSLT stylesheet, with HTML markup mixed among its instructions, onto classes that
 * XmlSerializer can fill. Stylesheet is the root, holding output settings, a list of templates and
 * a dokumenty element in the namespace used by the invoice classes. XSLT instructions such as if,
 * choose, when, otherwise, value-of, for-each, call-template, with-param, variable and param are
 * bound to the XSLT namespace, while HTML-like elements such as table, a, b, i, u, p, span, h1,
 * center and br are declared without one. Types refer to each other recursively, as when If holds
 * an If or Otherwise holds a Choose, so nesting depth follows the input. Markup not listed on a
 * class is skipped on read.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.KamsoftOsozEdi2012
{
    /// <summary>
    /// Mirrors xsl:if. Test holds the condition expression as text and is never evaluated here.
    /// __Text takes loose character content inside the element, while Text takes the content of a
    /// nested xsl:text child, so the two stay separate.
    /// </summary>
    [XmlRoot(ElementName = "if", Namespace = "http://www.w3.org/1999/XSL/Transform")]
    public class If
    {
        [XmlElement(ElementName = "tr")]
        public Tr Tr { get; set; }
        [XmlAttribute(AttributeName = "test")]
        public string Test { get; set; }
        [XmlText]
        public string __Text { get; set; }
        [XmlElement(ElementName = "text", Namespace = "http://www.w3.org/1999/XSL/Transform")]
        public string Text { get; set; }
        /// <summary>
        /// Br and B are string lists: each repeated br or b child adds one entry in document order.
        /// </summary>
        [XmlElement(ElementName = "br")]
        public List<string> Br { get; set; }
        [XmlElement(ElementName = "td")]
        public Td Td { get; set; }
        [XmlElement(ElementName = "b")]
        public List<string> B { get; set; }
        [XmlElement(ElementName = "table")]
        public Table Table { get; set; }
        [XmlElement(ElementName = "value-of", Namespace = "http://www.w3.org/1999/XSL/Transform")]
        public List<Valueof> Valueof { get; set; }
        /// <summary>
        /// IIf lets an xsl:if sit directly inside another, so the tree goes as deep as the
        /// stylesheet does. The property cannot be named If because C# forbids a member from
        /// sharing its enclosing type's name.
        /// </summary>
        [XmlElement(ElementName = "if", Namespace = "http://www.w3.org/1999/XSL/Transform")]
        public If IIf { get; set; }
        [XmlElement(ElementName = "u")]
        public U U { get; set; }
        [XmlElement(ElementName = "center")]
        public Center Center { get; set; }
        [XmlElement(ElementName = "i")]
        public I I { get; set; }
        [XmlElement(ElementName = "for-each", Namespace = "http://www.w3.org/1999/XSL/Transform")]
        public Foreach Foreach { get; set; }
        [XmlElement(ElementName = "a")]
        public A A { get; set; }
    }

    /// <summary>
    /// Select holds the xsl:value-of expression verbatim.
    /// </summary>
    [XmlRoot(ElementName = "value-of", Namespace = "http://www.w3.org/1999/XSL/Transform")]
    public class Valueof
    {
        [XmlAttribute(AttributeName = "select")]
        public string Select { get; set; }
    }

    /// <summary>
    /// The value-of, if and td children are lists, so one when branch can hold several of each in
    /// document order, while Calltemplate and A are single.
    /// </summary>
    [XmlRoot(ElementName = "when", Namespace = "http://www.w3.org/1999/XSL/Transform")]
    public class When
    {
        [XmlElement(ElementName = "value-of", Namespace = "http://www.w3.org/1999/XSL/Transform")]
        public List<Valueof> Valueof { get; set; }
        [XmlAttribute(AttributeName = "test")]
        public string Test { get; set; }
        [XmlElement(ElementName = "if", Namespace = "http://www.w3.org/1999/XSL/Transform")]
        public List<If> If { get; set; }
        [XmlText]
        public string Text { get; set; }
        [XmlElement(ElementName = "td")]
        public List<Td> Td { get; set; }
        [XmlElement(ElementName = "call-template", Namespace = "http://www.w3.org/1999/XSL/Transform")]
        public Calltemplate Calltemplate { get; set; }
        [XmlElement(ElementName = "a")]
        public A A { get; set; }
    }

    /// <summary>
    /// Holds one When and one Otherwise, and Otherwise can itself contain a Choose, which is how
    /// chained conditions nest.
    /// </summary>
    [XmlRoot(ElementName = "choose", Namespace = "http://www.w3.org/1999/XSL/Transform")]
    public class Choose
    {
        [XmlElement(ElementName = "when", Namespace = "http://www.w3.org/1999/XSL/Transform")]
        public When When { get; set; }
        [XmlElement(ElementName = "otherwise", Namespace = "http://www.w3.org/1999/XSL/Transform")]
        public Otherwise Otherwise { get; set; }
    }

    [XmlRoot(ElementName = "otherwise", Namespace = "http://www.w3.org/1999/XSL/Transform")]
    public class Otherwise
    {
        [XmlElement(ElementName = "choose", Namespace = "http://www.w3.org/1999/XSL/Transform")]
        public Choose Choose { get; set; }
        [XmlElement(ElementName = "td")]
        public List<Td> Td { get; set; }
        [XmlElement(ElementName = "value-of", Namespace = "http://www.w3.org/1999/XSL/Transform")]
        public Valueof Valueof { get; set; }
        [XmlElement(ElementName = "a")]
        public A A { get; set; }
    }

    [XmlRoot(ElementName = "h1")]
    public class H1
    {
        [XmlElement(ElementName = "choose", Namespace = "http://www.w3.org/1999/XSL/Transform")]
        public Choose Choose { get; set; }
        [XmlElement(ElementName = "value-of", Namespace = "http://www.w3.org/1999/XSL/Transform")]
        public Valueof Valueof { get; set; }
        [XmlElement(ElementName = "if", Namespace = "http://www.w3.org/1999/XSL/Transform")]
        public If If { get; set; }
        [XmlAttribute(AttributeName = "class")]
        public string Class { get; set; }
    }

    [XmlRoot(ElementName = "with-param", Namespace = "http://www.w3.org/1999/XSL/Transform")]
    public class Withparam
    {
        [XmlAttribute(AttributeName = "name")]
        public string Name { get; set; }
        [XmlAttribute(AttributeName = "select")]
        public string Select { get; set; }
    }

    /// <summary>
    /// Each with-param child becomes one Withparam holding its name and select expression,
    /// alongside the called template's Name.
    /// </summary>
    [XmlRoot(ElementName = "call-template", Namespace = "http://www.w3.org/1999/XSL/Transform")]
    public class Calltemplate
    {
        [XmlElement(ElementName = "with-param", Namespace = "http://www.w3.org/1999/XSL/Transform")]
        public List<Withparam> Withparam { get; set; }
        [XmlAttribute(AttributeName = "name")]
        public string Name { get; set; }
    }

    /// <summary>
    /// Both attributes are stored as strings; the select expression is not evaluated.
    /// </summary>
    [XmlRoot(ElementName = "variable", Namespace = "http://www.w3.org/1999/XSL/Transform")]
    public class Variable
    {
        [XmlAttribute(AttributeName = "name")]
        public string Name { get; set; }
        [XmlAttribute(AttributeName = "select")]
        public string Select { get; set; }
    }

    [XmlRoot(ElementName = "span")]
    public class Span
    {
        [XmlElement(ElementName = "variable", Namespace = "http://www.w3.org/1999/XSL/Transform")]
        public Variable Variable { get; set; }
        [XmlElement(ElementName = "value-of", Namespace = "http://www.w3.org/1999/XSL/Transform")]
        public List<Valueof> Valueof { get; set; }
        [XmlAttribute(AttributeName = "style")]
        public string Style { get; set; }
    }

    /// <summary>
    /// Rows and xsl:if children are lists, but Foreach is single. The class, width, style and align
    /// attributes are plain strings.
    /// </summary>
    [XmlRoot(ElementName = "table")]
    public class Table
    {
        [XmlElement(ElementName = "tr")]
        public List<Tr> Tr { get; set; }
        [XmlElement(ElementName = "if", Namespace = "http://www.w3.org/1999/XSL/Transform")]
        public List<If> If { get; set; }
        [XmlAttribute(AttributeName = "class")]
        public string Class { get; set; }
        [XmlAttribute(AttributeName = "width")]
        public string Width { get; set; }
        [XmlAttribute(AttributeName = "style")]
        public string Style { get; set; }
        [XmlElement(ElementName = "for-each", Namespace = "http://www.w3.org/1999/XSL/Transform")]
        public Foreach Foreach { get; set; }
        [XmlAttribute(AttributeName = "align")]
        public string Align { get; set; }
    }

    [XmlRoot(ElementName = "for-each", Namespace = "http://www.w3.org/1999/XSL/Transform")]
    public class Foreach
    {
        [XmlElement(ElementName = "variable", Namespace = "http://www.w3.org/1999/XSL/Transform")]
        public Variable Variable { get; set; }
        [XmlElement(ElementName = "tr")]
        public Tr Tr { get; set; }
        [XmlAttribute(AttributeName = "select")]
        public string Select { get; set; }
        [XmlElement(ElementName = "br")]
        public List<string> Br { get; set; }
        [XmlElement(ElementName = "i")]
        public List<I> I { get; set; }
    }

    [XmlRoot(ElementName = "u")]
    public class U
    {
        [XmlElement(ElementName = "value-of", Namespace = "http://www.w3.org/1999/XSL/Transform")]
        public Valueof Valueof { get; set; }
    }

    [XmlRoot(ElementName = "center")]
    public class Center
    {
        [XmlElement(ElementName = "tr")]
        public Tr Tr { get; set; }
    }

    /// <summary>
    /// Href and Target are attributes. As in If, __Text catches bare text inside the link while
    /// Text lists the xsl:text children. Br is a single string, empty rather than null when an
    /// empty br child is present.
    /// </summary>
    [XmlRoot(ElementName = "a")]
    public class A
    {
        [XmlAttribute(AttributeName = "href")]
        public string Href { get; set; }
        [XmlAttribute(AttributeName = "target")]
        public string Target { get; set; }
        [XmlText]
        public string __Text { get; set; }
        [XmlElement(ElementName = "text", Namespace = "http://www.w3.org/1999/XSL/Transform")]
        public List<string> Text { get; set; }
        [XmlElement(ElementName = "value-of", Namespace = "http://www.w3.org/1999/XSL/Transform")]
        public List<Valueof> Valueof { get; set; }
        [XmlElement(ElementName = "if", Namespace = "http://www.w3.org/1999/XSL/Transform")]
        public If If { get; set; }
        [XmlElement(ElementName = "br")]
        public string Br { get; set; }
    }

    /// <summary>
    /// A is a list, so a paragraph can hold several links in document order next to one conditional
    /// and one br.
    /// </summary>
    [XmlRoot(ElementName = "p")]
    public class P
    {
        [XmlElement(ElementName = "if", Namespace = "http://www.w3.org/1999/XSL/Transform")]
        public If If { get; set; }
        [XmlElement(ElementName = "a")]
        public List<A> A { get; set; }
        [XmlElement(ElementName = "br")]
        public string Br { get; set; }
        [XmlAttribute(AttributeName = "style")]
        public string Style { get; set; }
    }

    /// <summary>
    /// Only the name attribute of xsl:param is modeled; any select or body on the element is
    /// skipped.
    /// </summary>
    [XmlRoot(ElementName = "param", Namespace = "http://www.w3.org/1999/XSL/Transform")]
    public class Param
    {
        [XmlAttribute(AttributeName = "name")]
        public string Name { get; set; }
    }

    [XmlRoot(ElementName = "b")]
    public class B
    {
        [XmlElement(ElementName = "a")]
        public A A { get; set; }
        [XmlElement(ElementName = "br")]
        public string Br { get; set; }
        [XmlElement(ElementName = "choose", Namespace = "http://www.w3.org/1999/XSL/Transform")]
        public Choose Choose { get; set; }
        [XmlElement(ElementName = "value-of", Namespace = "http://www.w3.org/1999/XSL/Transform")]
        public Valueof Valueof { get; set; }
        [XmlAttribute(AttributeName = "style")]
        public string Style { get; set; }
    }

    [XmlRoot(ElementName = "i")]
    public class I
    {
        [XmlElement(ElementName = "b")]
        public B B { get; set; }
    }

    /// <summary>
    /// Root type: a serializer built for it expects a stylesheet element in the XSLT namespace.
    /// Xsl, Ksx and Ds are declared against the xmlns namespace, so they map to prefix declarations
    /// on the root rather than to ordinary attributes. Dokumenty is bound to the invoice namespace,
    /// not the XSLT one.
    /// </summary>
    [XmlRoot(ElementName = "stylesheet", Namespace = "http://www.w3.org/1999/XSL/Transform")]
    public class Stylesheet
    {
        [XmlElement(ElementName = "output", Namespace = "http://www.w3.org/1999/XSL/Transform")]
        public Output Output { get; set; }
        [XmlElement(ElementName = "dokumenty", Namespace = "http://www.ks-ewd.pl/osoz-edi")]
        public Dokumenty Dokumenty { get; set; }
        [XmlElement(ElementName = "template", Namespace = "http://www.w3.org/1999/XSL/Transform")]
        public List<Template> Template { get; set; }
        [XmlAttribute(AttributeName = "version")]
        public string Version { get; set; }
        [XmlAttribute(AttributeName = "xsl", Namespace = "http://www.w3.org/2000/xmlns/")]
        public string Xsl { get; set; }
        [XmlAttribute(AttributeName = "ksx", Namespace = "http://www.w3.org/2000/xmlns/")]
        public string Ksx { get; set; }
        [XmlAttribute(AttributeName = "ds", Namespace = "http://www.w3.org/2000/xmlns/")]
        public string Ds { get; set; }
    }
}
