/*
 * Maps an "ArrayOfInvoice" XML list of invoices. Properties without attributes use their own names
 * as element names. Three values are stored as raw strings under elements ending in "Field", and
 * ignored typed properties parse them on read, giving null instead of failing the whole document
 * on bad input.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs
{
	[XmlRoot(ElementName = "ArrayOfInvoice")]
	public class XmlOne
	{
		[XmlElement(ElementName = "Invoice")]
		public List<Invoice> Invoice { get; set; }

		

	}

	public class Invoice
	{
		public uint InvoiceCode { get; set; }
		public string InvoiceNumber { get; set; }
		public string PaymentType { get; set; }
		public DateTime CreatedDate { get; set; }
		public DateTime? DueDate { get; set; }

		[XmlIgnore]
		public DateTime? PaymentDateField
		{
			get
			{
				// Uses the current culture and returns null for a missing or unreadable date.
				if (DateTime.TryParse(PaymentDate, out DateTime value))
				{
					return value;
				}
				return null;
			}
			set
			{
				// Writes seconds precision without an offset or fractional part, so a round trip
				// drops milliseconds.
				PaymentDate = value == null ? null : value.Value.ToString("yyyy-MM-ddTHH:mm:ss");
			}
		}

		[XmlElement("PaymentDateField")]
		public string PaymentDate { get; set; }


		[XmlIgnore]
		public int? DaysOfDelayField
		{
			get
			{
				// Text such as "3.0" or "" gives null, not an error.
				if (int.TryParse(DaysOfDelay, out int value))
				{
					return value;
				}
				return null;
			}
			set
			{
				DaysOfDelay = value == null ? null : value.Value.ToString();
			}
		}

		[XmlElement("DaysOfDelayField")]
		public string DaysOfDelay { get; set; }


		public decimal Total { get; set; }

		[XmlIgnore]
		public decimal? PaidField
		{
			get
			{
				// Turns a comma into a dot before the invariant parse: "1234,50" becomes 1234.50,
				// while "1.234,50" becomes "1.234.50" and yields null.
				if (decimal.TryParse(Paid?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal value))
				{
					return value;
				}
				return null;
			}
			set
			{
				// Uses the current culture, so "12,5" may be written; the getter's comma
				// replacement still reads it back as 12.5.
				Paid = value == null ? null : value.Value.ToString();
			}
		}

		[XmlElement("PaidField")]
		public string Paid { get; set; }
		public decimal? RemainingPay { get; set; }
		public int? PaymentStatus { get; set; }
		public string Currency { get; set; }
		public string BranchAddress { get; set; }
		public string Evidence { get; set; }
		public bool? IsAllowedToCheckInvoices { get; set; }
		public List<InvoiceItem> Items { get; set; }

		
	}

	public class InvoiceItem
	{
		public string Code { get; set; }
		public string Name { get; set; }
		public string Quality { get; set; }
		public decimal Amount { get; set; }
		public string QuantityUnit { get; set; }
		public decimal Price { get; set; }
		public decimal PriceAfterDiscount { get; set; }
		public string Currency { get; set; }
		public decimal Discount { get; set; }
		public decimal DiscountPartner { get; set; }
		public decimal Vat { get; set; }

		
	}
}
