/*
 * XmlSerializer classes for an INVOICES document holding one INVOICE made of an envelope, a header
 * with buyer and shipment data, and lines with a summary. Every value, including dates,
 * quantities, prices and VAT amounts, is declared as a string. The serializer therefore copies the
 * text as written, and turning it into numbers or dates in whatever format the file uses falls to
 * the code that reads these objects.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.WortmannInvoice
{

	/// <summary>
	/// Message metadata, with creation date and time kept as separate text fields.
	/// </summary>
	[XmlRoot(ElementName = "ENVELOPE")]
	public class ENVELOPE
	{
		[XmlElement(ElementName = "MESSAGE_TYPE")]
		public string MESSAGE_TYPE { get; set; }
		[XmlElement(ElementName = "MESSAGE_ID")]
		public string MESSAGE_ID { get; set; }
		[XmlElement(ElementName = "CREATING_DATE")]
		public string CREATING_DATE { get; set; }
		[XmlElement(ElementName = "CREATING_TIME")]
		public string CREATING_TIME { get; set; }
		[XmlElement(ElementName = "SENDER_ID")]
		public string SENDER_ID { get; set; }
		[XmlElement(ElementName = "RECEIVER_ID")]
		public string RECEIVER_ID { get; set; }
	}

	[XmlRoot(ElementName = "ADDRESS")]
	public class ADDRESS
	{
		[XmlElement(ElementName = "NAME1")]
		public string NAME1 { get; set; }
		[XmlElement(ElementName = "ADDRESS1")]
		public string ADDRESS1 { get; set; }
		[XmlElement(ElementName = "POSTCODE")]
		public string POSTCODE { get; set; }
		[XmlElement(ElementName = "CITY")]
		public string CITY { get; set; }
		[XmlElement(ElementName = "COUNTRY")]
		public string COUNTRY { get; set; }
		/// <summary>
		/// TYPE comes from an attribute on the ADDRESS element, not from a child element.
		/// </summary>
		[XmlAttribute(AttributeName = "TYPE")]
		public string TYPE { get; set; }

		[XmlElement(ElementName = "CONTACT_PERSON")]
		public string CONTACT_PERSON { get; set; }
	}

	/// <summary>
	/// BUY and SHIPMENT both reuse ADDRESS, so buyer and delivery addresses share one shape.
	/// </summary>
	[XmlRoot(ElementName = "BUY")]
	public class BUY
	{
		[XmlElement(ElementName = "CUSTOMER_ID")]
		public string CUSTOMER_ID { get; set; }
		[XmlElement(ElementName = "WEBSHOP_ID")]
		public string WEBSHOP_ID { get; set; }
		[XmlElement(ElementName = "VAT_ID")]
		public string VAT_ID { get; set; }
		[XmlElement(ElementName = "CURRENCY")]
		public string CURRENCY { get; set; }
		[XmlElement(ElementName = "ADDRESS")]
		public ADDRESS ADDRESS { get; set; }
	}

	[XmlRoot(ElementName = "SHIPMENT")]
	public class SHIPMENT
	{
		[XmlElement(ElementName = "ADDRESS")]
		public ADDRESS ADDRESS { get; set; }
	}

	[XmlRoot(ElementName = "HEADER")]
	public class HEADER
	{
		[XmlElement(ElementName = "DOCUMENT_ID")]
		public string DOCUMENT_ID { get; set; }
		[XmlElement(ElementName = "DOCUMENT_DATE")]
		public string DOCUMENT_DATE { get; set; }
		[XmlElement(ElementName = "CUSTOMER_ORDER_ID")]
		public string CUSTOMER_ORDER_ID { get; set; }
		[XmlElement(ElementName = "CONTACT_PHONE")]
		public string CONTACT_PHONE { get; set; }
		[XmlElement(ElementName = "KOMMISSION")]
		public string KOMMISSION { get; set; }
		[XmlElement(ElementName = "BUY")]
		public BUY BUY { get; set; }
		[XmlElement(ElementName = "SHIPMENT")]
		public SHIPMENT SHIPMENT { get; set; }
	}

	/// <summary>
	/// The POSITION attribute and the ORIGINAL_POSITION element are kept separately, both as text.
	/// </summary>
	[XmlRoot(ElementName = "LINE")]
	public class LINE
	{
		[XmlElement(ElementName = "ITEM_NO")]
		public string ITEM_NO { get; set; }
		[XmlElement(ElementName = "QUANTITY")]
		public string QUANTITY { get; set; }
		[XmlElement(ElementName = "ITEM_PRICE")]
		public string ITEM_PRICE { get; set; }
		[XmlElement(ElementName = "UNIT")]
		public string UNIT { get; set; }
		[XmlElement(ElementName = "AMOUNT")]
		public string AMOUNT { get; set; }
		[XmlElement(ElementName = "VAT_AMOUNT")]
		public string VAT_AMOUNT { get; set; }
		[XmlElement(ElementName = "VAT_PERCENT")]
		public string VAT_PERCENT { get; set; }
		[XmlElement(ElementName = "ORIGINAL_POSITION")]
		public string ORIGINAL_POSITION { get; set; }
		[XmlAttribute(AttributeName = "POSITION")]
		public string POSITION { get; set; }
	}

	[XmlRoot(ElementName = "SUMMARY")]
	public class SUMMARY
	{
		/// <summary>
		/// The line count and totals are text too, and nothing here checks them against the lines.
		/// </summary>
		[XmlElement(ElementName = "NO_OF_LINES")]
		public string NO_OF_LINES { get; set; }
		[XmlElement(ElementName = "INVOICE_AMOUNT")]
		public string INVOICE_AMOUNT { get; set; }
		[XmlElement(ElementName = "INVOICE_VAT_AMOUNT")]
		public string INVOICE_VAT_AMOUNT { get; set; }
		[XmlElement(ElementName = "INVOICE_AMOUNT_INCL_VAT")]
		public string INVOICE_AMOUNT_INCL_VAT { get; set; }
	}

	[XmlRoot(ElementName = "LINES")]
	public class LINES
	{
		/// <summary>
		/// LINE elements sit directly under LINES next to SUMMARY, with no extra wrapper.
		/// </summary>
		[XmlElement(ElementName = "LINE")]
		public List<LINE> LINE { get; set; }
		[XmlElement(ElementName = "SUMMARY")]
		public SUMMARY SUMMARY { get; set; }
	}

	[XmlRoot(ElementName = "INVOICE")]
	public class INVOICE
	{
		[XmlElement(ElementName = "ENVELOPE")]
		public ENVELOPE ENVELOPE { get; set; }
		[XmlElement(ElementName = "HEADER")]
		public HEADER HEADER { get; set; }
		[XmlElement(ElementName = "LINES")]
		public LINES LINES { get; set; }
	}

	/// <summary>
	/// Root type: the document element must be INVOICES, and it carries one INVOICE.
	/// </summary>
	[XmlRoot(ElementName = "INVOICES")]
	public class INVOICES
	{
		[XmlElement(ElementName = "INVOICE")]
		public INVOICE INVOICE { get; set; }
	}

}
