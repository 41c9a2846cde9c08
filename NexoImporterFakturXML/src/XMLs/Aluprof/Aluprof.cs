/*
 * Maps the Aluprof invoice XML onto classes for XmlSerializer: an Invoice root with one
 * InvoiceHeader and repeated InvoiceLine elements. The header gives the display number, document
 * date, total and both parties with their tax IDs, plus a due date reached through PaymentTerm and
 * Term. Each line brings a description, a quantity with unit code, a unit price, a line total, a
 * rate nested in Tax and Calculation, and free name-value properties in UserArea. Values are kept
 * as raw strings.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.Aluprof
{
    [XmlRoot(ElementName = "Amount")]
    public class Amount
    {
        /// <summary>
        /// Amount captures only the element text; any attributes on the amount elements are not
        /// mapped and are skipped by the serializer.
        /// </summary>
        [XmlText]
        public string Text { get; set; }
    }

    [XmlRoot(ElementName = "Term")]
    public class Term
    {
        [XmlElement(ElementName = "DueDateTime")]
        public string DueDateTime { get; set; }
    }

    [XmlRoot(ElementName = "PaymentTerm")]
    public class PaymentTerm
    {
        [XmlElement(ElementName = "Term")]
        public Term Term { get; set; }
    }

    [XmlRoot(ElementName = "PartyIDs")]
    public class PartyIDs
    {
        [XmlElement(ElementName = "TaxID")]
        public string TaxID { get; set; }
    }

    [XmlRoot(ElementName = "Party")]
    public class Party
    {
        /// <summary>
        /// SupplierParty and CustomerParty both use Party. The tax ID sits one level down in
        /// PartyIDs, so PartyIDs is null when that element is absent.
        /// </summary>
        [XmlElement(ElementName = "PartyIDs")]
        public PartyIDs PartyIDs { get; set; }
        [XmlElement(ElementName = "Name")]
        public string Name { get; set; }
    }

    [XmlRoot(ElementName = "InvoiceHeader")]
    public class InvoiceHeader
    {
        [XmlElement(ElementName = "DisplayID")]
        public string DisplayID { get; set; }
        [XmlElement(ElementName = "DocumentDateTime")]
        public string DocumentDateTime { get; set; }
        [XmlElement(ElementName = "TotalAmount")]
        public Amount TotalAmount { get; set; }
        [XmlElement(ElementName = "SupplierParty")]
        public Party SupplierParty { get; set; }
        [XmlElement(ElementName = "CustomerParty")]
        public Party CustomerParty { get; set; }
        [XmlElement(ElementName = "PaymentTerm")]
        public PaymentTerm PaymentTerm { get; set; }
    }

    [XmlRoot(ElementName = "Quantity")]
    public class Quantity
    {
        /// <summary>
        /// The C# name is UnitCode but the XML attribute is unitCode in lower camel case, and the
        /// match is case-sensitive.
        /// </summary>
        [XmlAttribute(AttributeName = "unitCode")]
        public string UnitCode { get; set; }
        [XmlText]
        public string Text { get; set; }
    }

    [XmlRoot(ElementName = "Calculation")]
    public class Calculation
    {
        /// <summary>
        /// RateNumeric is reached through Tax and then Calculation, so a reader needs both levels
        /// present before using it.
        /// </summary>
        [XmlElement(ElementName = "RateNumeric")]
        public string RateNumeric { get; set; }
    }

    [XmlRoot(ElementName = "Tax")]
    public class Tax
    {
        [XmlElement(ElementName = "Calculation")]
        public Calculation Calculation { get; set; }
    }

    [XmlRoot(ElementName = "UnitPrice")]
    public class UnitPrice
    {
        [XmlElement(ElementName = "BaseAmount")]
        public Amount BaseAmount { get; set; }
    }

    [XmlRoot(ElementName = "NameValue")]
    public class NameValue
    {
        [XmlAttribute(AttributeName = "name")]
        public string Name { get; set; }
        [XmlText]
        public string Text { get; set; }
    }

    [XmlRoot(ElementName = "Property")]
    public class Property
    {
        [XmlElement(ElementName = "NameValue")]
        public NameValue NameValue { get; set; }
    }

    [XmlRoot(ElementName = "UserArea")]
    public class UserArea
    {
        /// <summary>
        /// Each Property wraps one NameValue whose name attribute labels the text; readers look
        /// entries up by that label.
        /// </summary>
        [XmlElement(ElementName = "Property")]
        public List<Property> Property { get; set; }
    }

    [XmlRoot(ElementName = "InvoiceLine")]
    public class InvoiceLine
    {
        [XmlElement(ElementName = "Description")]
        public string Description { get; set; }
        [XmlElement(ElementName = "Quantity")]
        public Quantity Quantity { get; set; }
        [XmlElement(ElementName = "UnitPrice")]
        public UnitPrice UnitPrice { get; set; }
        [XmlElement(ElementName = "TotalAmount")]
        public Amount TotalAmount { get; set; }
        [XmlElement(ElementName = "Tax")]
        public Tax Tax { get; set; }
        [XmlElement(ElementName = "UserArea")]
        public UserArea UserArea { get; set; }
    }

    [XmlRoot(ElementName = "Invoice")]
    public class Invoice
    {
        [XmlElement(ElementName = "InvoiceHeader")]
        public InvoiceHeader InvoiceHeader { get; set; }
        [XmlElement(ElementName = "InvoiceLine")]
        public List<InvoiceLine> InvoiceLine { get; set; }
    }
}
