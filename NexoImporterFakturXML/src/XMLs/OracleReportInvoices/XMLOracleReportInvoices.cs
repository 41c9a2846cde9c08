/*
 * Maps an invoice report XML onto classes for XmlSerializer. Each class mirrors one element, each
 * property binds one child element, and every leaf value is kept as the raw string read from the
 * document. An INVOICE has a HEADER with addresses, company and tax summary. It also has DETAILS,
 * whose INVOICE_LINES list each line with its ORDER_LINE, that line's WSH_DELIVERY entries and a
 * TAX_LINE. Numeric and date values are also exposed through [XmlIgnore] properties ending in
 * "Field". These parse the string on every read and write a string back on set, so serialization
 * only ever sees the string form.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.OracleReportInvoices
{
    /// <summary>
    /// One shipment record of an order line. ORDER_LINE collects any number of these from repeated
    /// sibling elements.
    /// </summary>
    [XmlRoot(ElementName = "WSH_DELIVERY")]
    public class WSH_DELIVERY
    {
        [XmlElement(ElementName = "DELIVERY_DETAIL_ID")]
        public string DELIVERY_DETAIL_ID { get; set; }
        [XmlElement(ElementName = "DELIVERY_NAME")]
        public string DELIVERY_NAME { get; set; }
        [XmlElement(ElementName = "LOT_NUMBER")]
        public string LOT_NUMBER { get; set; }
        [XmlElement(ElementName = "SHIPPED_QUANTITY")]
        public string SHIPPED_QUANTITY { get; set; }
        [XmlElement(ElementName = "UOM")]
        public string UOM { get; set; }
        [XmlElement(ElementName = "EXPIRATION_DATE")]
        public string EXPIRATION_DATE { get; set; }
        /// <summary>
        /// Typed view of EXPIRATION_DATE. It is excluded from serialization so the element is read
        /// and written only through the string property.
        /// </summary>
        [XmlIgnore]
        public DateTime? EXPIRATION_DATEField
        {
            // Parses with DateTime.TryParse under the current thread culture, so the same text can
            // read differently on machines with other regional settings. A missing element (null)
            // or unreadable text gives null instead of an exception.
            get
            {
                if (DateTime.TryParse(EXPIRATION_DATE, out DateTime d))
                {
                    return d;
                }
                else { return null; }
            }
            // Stores the date through ToString() in the current culture. Assigning null stores an
            // empty string, which the getter reads back as null.
            set
            {
                EXPIRATION_DATE = value.ToString();
            }
        }


    }

    /// <summary>
    /// Order line that an invoice line is linked to, carrying item, pricing, carrier and delivery
    /// data.
    /// </summary>
    [XmlRoot(ElementName = "ORDER_LINE")]
    public class ORDER_LINE
    {
        [XmlElement(ElementName = "FREIGHT_CARRIER_CODE")]
        public string FREIGHT_CARRIER_CODE { get; set; }
        [XmlElement(ElementName = "ORDER_HEADER_ID")]
        public string ORDER_HEADER_ID { get; set; }
        [XmlElement(ElementName = "ORDER_LINE_ID")]
        public string ORDER_LINE_ID { get; set; }
        [XmlElement(ElementName = "ORDER_NUMBER")]
        public string ORDER_NUMBER { get; set; }
        [XmlElement(ElementName = "ORDER_LINE_NUMBER")]
        public string ORDER_LINE_NUMBER { get; set; }
        [XmlElement(ElementName = "ORDER_DATE")]
        public string ORDER_DATE { get; set; }
        [XmlElement(ElementName = "ORDERED_ITEM")]
        public string ORDERED_ITEM { get; set; }
        [XmlElement(ElementName = "ITEM_DESCRIPTION")]
        public string ITEM_DESCRIPTION { get; set; }
        [XmlElement(ElementName = "ITEM_LONG_DESCRIPTION")]
        public string ITEM_LONG_DESCRIPTION { get; set; }
        [XmlElement(ElementName = "UNIT_SELLING_PRICE")]
        public string UNIT_SELLING_PRICE { get; set; }
        /// <summary>
        /// Price parsed as a decimal on every read. Missing or invalid text yields 0, so a zero
        /// price cannot be told apart from an absent one through this property.
        /// </summary>
        [XmlIgnore]
        public decimal UNIT_SELLING_PRICEField
        {
            get
            {
                // Commas become dots before parsing with the invariant culture, so "12,50" and
                // "12.50" both give 12.50. Text holding both separators, such as "1,234.50",
                // becomes "1.234.50", fails to parse and yields 0.
                if (decimal.TryParse(UNIT_SELLING_PRICE?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal d))
                {
                    return d;
                }
                else { return 0; }
            }
            // Writes with the current culture's ToString(). Under a culture with a comma decimal
            // separator, 12.5 is stored as "12,5", which the getter still reads as 12.5 because of
            // the comma replacement.
            set
            {
                UNIT_SELLING_PRICE = value.ToString();
            }
        }
        [XmlElement(ElementName = "UNIT_LIST_PRICE")]
        public string UNIT_LIST_PRICE { get; set; }
        /// <summary>
        /// Same rules as UNIT_SELLING_PRICEField: commas become dots, parsing uses the invariant
        /// culture, and missing or unparsable text gives 0.
        /// </summary>
        [XmlIgnore]
        public decimal UNIT_LIST_PRICEField
        {
            get
            {
                if (decimal.TryParse(UNIT_LIST_PRICE?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal d))
                {
                    return d;
                }
                else { return 0; }
            }
            set
            {
                UNIT_LIST_PRICE = value.ToString();
            }
        }
        [XmlElement(ElementName = "CUST_PO_NUMBER")]
        public string CUST_PO_NUMBER { get; set; }
        [XmlElement(ElementName = "FREIGHT_BILL_METHOD")]
        public string FREIGHT_BILL_METHOD { get; set; }
        [XmlElement(ElementName = "PORT")]
        public string PORT { get; set; }
        [XmlElement(ElementName = "TEXT")]
        public string TEXT { get; set; }
        /// <summary>
        /// Repeated WSH_DELIVERY elements sit directly inside ORDER_LINE with no wrapper element.
        /// They are gathered into this list in document order.
        /// </summary>
        [XmlElement(ElementName = "WSH_DELIVERY")]
        public List<WSH_DELIVERY> WSH_DELIVERY { get; set; }
        [XmlElement(ElementName = "PRICE_LIST_CODE")]
        public string PRICE_LIST_CODE { get; set; }
    }

    /// <summary>
    /// Tax data attached to one invoice line. Its TAX_RATE is a plain string property, unrelated to
    /// the TAX_RATE class used by the header summary.
    /// </summary>
    [XmlRoot(ElementName = "TAX_LINE")]
    public class TAX_LINE
    {
        [XmlElement(ElementName = "EXTENDED_AMOUNT")]
        public string EXTENDED_AMOUNT { get; set; }
        [XmlElement(ElementName = "TAX_CODE")]
        public string TAX_CODE { get; set; }
        [XmlElement(ElementName = "DESCRIPTION")]
        public string DESCRIPTION { get; set; }
        [XmlElement(ElementName = "TAX_RATE")]
        public string TAX_RATE { get; set; }
        /// <summary>
        /// Nullable, unlike the other decimal accessors here. A missing or unparsable rate gives
        /// null rather than 0, so callers can tell an absent rate from a real 0 rate.
        /// </summary>
        [XmlIgnore]
        public decimal? TAX_RATEField
        {
            get
            {
                // Same comma-to-dot rule as the other decimals: "23,00" reads as 23.00. A null
                // TAX_RATE passes through the null-conditional Replace, TryParse fails, and the
                // result is null.
                if (decimal.TryParse(TAX_RATE?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal d))
                {
                    return d;
                }
                else { return null; }
            }
            // Assigning null stores an empty string, which the getter parses back to null.
            set
            {
                TAX_RATE = value.ToString();
            }
        }
        [XmlElement(ElementName = "LINK_TO_CUST_TRX_LINE_ID")]
        public string LINK_TO_CUST_TRX_LINE_ID { get; set; }
    }

    /// <summary>
    /// One invoice line with its quantities, unit of measure, price and amount. It also holds at
    /// most one nested ORDER_LINE and one nested TAX_LINE.
    /// </summary>
    [XmlRoot(ElementName = "INVOICE_LINE")]
    public class INVOICE_LINE
    {
        [XmlElement(ElementName = "CUSTOMER_TRX_LINE_ID")]
        public string CUSTOMER_TRX_LINE_ID { get; set; }
        [XmlElement(ElementName = "LINE_NUMBER")]
        public string LINE_NUMBER { get; set; }
        [XmlElement(ElementName = "LINE_TYPE")]
        public string LINE_TYPE { get; set; }
        [XmlElement(ElementName = "DESCRIPTION")]
        public string DESCRIPTION { get; set; }
        [XmlElement(ElementName = "QUANTITY_ORDERED")]
        public string QUANTITY_ORDERED { get; set; }
        /// <summary>
        /// Parses like the price accessors: comma to dot, invariant culture, 0 when missing or
        /// unparsable. For example "3,000" becomes "3.000" and reads as 3, not three thousand.
        /// </summary>
        [XmlIgnore]
        public decimal QUANTITY_ORDEREDField
        {
            get
            {
                if (decimal.TryParse(QUANTITY_ORDERED?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal d))
                {
                    return d;
                }
                else { return 0; }
            }
            set
            {
                QUANTITY_ORDERED = value.ToString();
            }
        }
        [XmlElement(ElementName = "QUANTITY_INVOICED")]
        public string QUANTITY_INVOICED { get; set; }
        /// <summary>
        /// Same parsing as QUANTITY_ORDEREDField, so a line without QUANTITY_INVOICED reads as 0
        /// invoiced.
        /// </summary>
        [XmlIgnore]
        public decimal QUANTITY_INVOICEDField
        {
            get
            {
                if (decimal.TryParse(QUANTITY_INVOICED?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal d))
                {
                    return d;
                }
                else { return 0; }
            }
            set
            {
                QUANTITY_INVOICED = value.ToString();
            }
        }
        [XmlElement(ElementName = "UNIT_OF_MEASURE")]
        public string UNIT_OF_MEASURE { get; set; }
        [XmlElement(ElementName = "UNIT_SELLING_PRICE")]
        public string UNIT_SELLING_PRICE { get; set; }
        /// <summary>
        /// Shares the element name UNIT_SELLING_PRICE with ORDER_LINE, but this one is read from
        /// the invoice line itself.
        /// </summary>
        [XmlIgnore]
        public decimal UNIT_SELLING_PRICEField
        {
            get
            {
                if (decimal.TryParse(UNIT_SELLING_PRICE?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal d))
                {
                    return d;
                }
                else { return 0; }
            }
            set
            {
                UNIT_SELLING_PRICE = value.ToString();
            }
        }
        [XmlElement(ElementName = "EXTENDED_AMOUNT")]
        public string EXTENDED_AMOUNT { get; set; }
        /// <summary>
        /// Line amount as a decimal. It reads 0 when the element is absent or its text cannot be
        /// parsed; "-15,20" reads as -15.20 because NumberStyles.Number allows a leading sign.
        /// </summary>
        [XmlIgnore]
        public decimal EXTENDED_AMOUNTField
        {
            get
            {
                if (decimal.TryParse(EXTENDED_AMOUNT?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal d))
                {
                    return d;
                }
                else { return 0; }
            }
            set
            {
                EXTENDED_AMOUNT = value.ToString();
            }
        }
        [XmlElement(ElementName = "SALES_ORDER")]
        public string SALES_ORDER { get; set; }
        [XmlElement(ElementName = "SALES_ORDER_DATE")]
        public string SALES_ORDER_DATE { get; set; }
        [XmlElement(ElementName = "SALES_ORDER_LINE")]
        public string SALES_ORDER_LINE { get; set; }
        [XmlElement(ElementName = "BTN_NUMBER")]
        public string BTN_NUMBER { get; set; }
        [XmlElement(ElementName = "REG_NUMBER_EXPORT")]
        public string REG_NUMBER_EXPORT { get; set; }
        [XmlElement(ElementName = "LINK_TO_LINE")]
        public string LINK_TO_LINE { get; set; }
        [XmlElement(ElementName = "AMOUNT_INCLUDES_TAX_FLAG")]
        public string AMOUNT_INCLUDES_TAX_FLAG { get; set; }
        /// <summary>
        /// Single nested element. When the line has no ORDER_LINE the property stays null, so order
        /// and delivery data must be null-checked before use.
        /// </summary>
        [XmlElement(ElementName = "ORDER_LINE")]
        public ORDER_LINE ORDER_LINE { get; set; }
        /// <summary>
        /// Single nested element, null when the line carries no TAX_LINE.
        /// </summary>
        [XmlElement(ElementName = "TAX_LINE")]
        public TAX_LINE TAX_LINE { get; set; }
    }

    /// <summary>
    /// Wrapper whose repeated INVOICE_LINE children are collected into one list in document order.
    /// </summary>
    [XmlRoot(ElementName = "INVOICE_LINES")]
    public class INVOICE_LINES
    {
        [XmlElement(ElementName = "INVOICE_LINE")]
        public List<INVOICE_LINE> INVOICE_LINE { get; set; }
    }

    /// <summary>
    /// Holds only the INVOICE_LINES wrapper, so lines are reached as
    /// INVOICE.DETAILS.INVOICE_LINES.INVOICE_LINE.
    /// </summary>
    [XmlRoot(ElementName = "DETAILS")]
    public class DETAILS
    {
        [XmlElement(ElementName = "INVOICE_LINES")]
        public INVOICE_LINES INVOICE_LINES { get; set; }
    }

    /// <summary>
    /// Output options kept as raw strings. Nothing here interprets the flag values.
    /// </summary>
    [XmlRoot(ElementName = "MEDIA")]
    public class MEDIA
    {
        [XmlElement(ElementName = "LANGUAGE")]
        public string LANGUAGE { get; set; }
        [XmlElement(ElementName = "PRINTYN")]
        public string PRINTYN { get; set; }
        [XmlElement(ElementName = "PRINTER")]
        public string PRINTER { get; set; }
        [XmlElement(ElementName = "PDFYN")]
        public string PDFYN { get; set; }
        [XmlElement(ElementName = "EMAILYN")]
        public string EMAILYN { get; set; }
        [XmlElement(ElementName = "EMAIL_ADDRESS")]
        public string EMAIL_ADDRESS { get; set; }
    }

    /// <summary>
    /// Billing party with address lines and identifiers, all kept as unparsed strings.
    /// </summary>
    [XmlRoot(ElementName = "BILL_TO")]
    public class BILL_TO
    {
        [XmlElement(ElementName = "BILL_TO_REG_NR_COMPANY")]
        public string BILL_TO_REG_NR_COMPANY { get; set; }
        [XmlElement(ElementName = "TAX_REFERENCE")]
        public string TAX_REFERENCE { get; set; }
        [XmlElement(ElementName = "BILL_TO_ADDRESS1")]
        public string BILL_TO_ADDRESS1 { get; set; }
        [XmlElement(ElementName = "BILL_TO_ADDRESS2")]
        public string BILL_TO_ADDRESS2 { get; set; }
        [XmlElement(ElementName = "BILL_TO_ADDRESS3")]
        public string BILL_TO_ADDRESS3 { get; set; }
        [XmlElement(ElementName = "BILL_TO_ADDRESS4")]
        public string BILL_TO_ADDRESS4 { get; set; }
        [XmlElement(ElementName = "BILL_TO_CITY")]
        public string BILL_TO_CITY { get; set; }
        [XmlElement(ElementName = "BILL_TO_COUNTY")]
        public string BILL_TO_COUNTY { get; set; }
        [XmlElement(ElementName = "BILL_TO_STATE")]
        public string BILL_TO_STATE { get; set; }
        [XmlElement(ElementName = "BILL_TO_POSTAL_CODE")]
        public string BILL_TO_POSTAL_CODE { get; set; }
        [XmlElement(ElementName = "BILL_TO_PROVINCE")]
        public string BILL_TO_PROVINCE { get; set; }
        [XmlElement(ElementName = "BILL_TO_COUNTRY_CODE")]
        public string BILL_TO_COUNTRY_CODE { get; set; }
        [XmlElement(ElementName = "BILL_TO_COUNTRY_NAME")]
        public string BILL_TO_COUNTRY_NAME { get; set; }
        [XmlElement(ElementName = "BILL_TO_CUSTOMER_NUMBER")]
        public string BILL_TO_CUSTOMER_NUMBER { get; set; }
        [XmlElement(ElementName = "BILL_TO_CUSTOMER_NAME")]
        public string BILL_TO_CUSTOMER_NAME { get; set; }
        [XmlElement(ElementName = "SITE_USE_ID")]
        public string SITE_USE_ID { get; set; }
    }

    /// <summary>
    /// Delivery party mirroring BILL_TO. Its tax reference and site elements are named
    /// TAX_REFERENCE1 and SITE_USE_ID1, and the attributes must match those names exactly.
    /// </summary>
    [XmlRoot(ElementName = "SHIP_TO")]
    public class SHIP_TO
    {
        [XmlElement(ElementName = "SHIP_TO_REG_NR_COMPANY")]
        public string SHIP_TO_REG_NR_COMPANY { get; set; }
        [XmlElement(ElementName = "TAX_REFERENCE1")]
        public string TAX_REFERENCE1 { get; set; }
        [XmlElement(ElementName = "SHIP_TO_ADDRESS1")]
        public string SHIP_TO_ADDRESS1 { get; set; }
        [XmlElement(ElementName = "SHIP_TO_ADDRESS2")]
        public string SHIP_TO_ADDRESS2 { get; set; }
        [XmlElement(ElementName = "SHIP_TO_ADDRESS3")]
        public string SHIP_TO_ADDRESS3 { get; set; }
        [XmlElement(ElementName = "SHIP_TO_ADDRESS4")]
        public string SHIP_TO_ADDRESS4 { get; set; }
        [XmlElement(ElementName = "SHIP_TO_CITY")]
        public string SHIP_TO_CITY { get; set; }
        [XmlElement(ElementName = "SHIP_TO_COUNTY")]
        public string SHIP_TO_COUNTY { get; set; }
        [XmlElement(ElementName = "SHIP_TO_STATE")]
        public string SHIP_TO_STATE { get; set; }
        [XmlElement(ElementName = "SHIP_TO_POSTAL_CODE")]
        public string SHIP_TO_POSTAL_CODE { get; set; }
        [XmlElement(ElementName = "SHIP_TO_PROVINCE")]
        public string SHIP_TO_PROVINCE { get; set; }
        [XmlElement(ElementName = "SHIP_TO_COUNTRY_CODE")]
        public string SHIP_TO_COUNTRY_CODE { get; set; }
        [XmlElement(ElementName = "SHIP_TO_COUNTRY_NAME")]
        public string SHIP_TO_COUNTRY_NAME { get; set; }
        [XmlElement(ElementName = "SHIP_TO_CUSTOMER_NUMBER")]
        public string SHIP_TO_CUSTOMER_NUMBER { get; set; }
        [XmlElement(ElementName = "SHIP_TO_CUSTOMER_NAME")]
        public string SHIP_TO_CUSTOMER_NAME { get; set; }
        [XmlElement(ElementName = "SITE_USE_ID1")]
        public string SITE_USE_ID1 { get; set; }
    }

    /// <summary>
    /// Groups the billing and delivery parties. Either property stays null when its element is
    /// absent.
    /// </summary>
    [XmlRoot(ElementName = "ADDRESS")]
    public class ADDRESS
    {
        [XmlElement(ElementName = "BILL_TO")]
        public BILL_TO BILL_TO { get; set; }
        [XmlElement(ElementName = "SHIP_TO")]
        public SHIP_TO SHIP_TO { get; set; }
    }

    [XmlRoot(ElementName = "COMPANY")]
    public class COMPANY
    {
        [XmlElement(ElementName = "COMPANY_CODE")]
        public string COMPANY_CODE { get; set; }
    }

    /// <summary>
    /// Invoice-level tax entry. Its amount, rate and taxable-amount accessors all use the
    /// comma-to-dot, invariant-culture rule and read 0 when absent.
    /// </summary>
    [XmlRoot(ElementName = "TAX_RATE")]
    public class TAX_RATE
    {
        [XmlElement(ElementName = "TAX_CODE")]
        public string TAX_CODE { get; set; }
        [XmlElement(ElementName = "DESCRIPTION")]
        public string DESCRIPTION { get; set; }
        [XmlElement(ElementName = "INV_TAX_EXTENDED_AMOUNT")]
        public string INV_TAX_EXTENDED_AMOUNT { get; set; }
        [XmlIgnore]
        public decimal INV_TAX_EXTENDED_AMOUNTField
        {
            get
            {
                if (decimal.TryParse(INV_TAX_EXTENDED_AMOUNT?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal d))
                {
                    return d;
                }
                else { return 0; }
            }
            set
            {
                INV_TAX_EXTENDED_AMOUNT = value.ToString();
            }
        }
        [XmlElement(ElementName = "INV_TAX_RATE")]
        public string INV_TAX_RATE { get; set; }
        [XmlIgnore]
        public decimal INV_TAX_RATEField
        {
            get
            {
                // Rate parsed as a decimal. "8,00" reads as 8.00, and unlike
                // TAX_LINE.TAX_RATEField a missing rate reads as 0, not null.
                if (decimal.TryParse(INV_TAX_RATE?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal d))
                {
                    return d;
                }
                else { return 0; }
            }
            set
            {
                INV_TAX_RATE = value.ToString();
            }
        }
        /// <summary>
        /// Kept as a string. No typed accessor interprets this flag.
        /// </summary>
        [XmlElement(ElementName = "INV_TAX_INCLUSIVE_FLAG")]
        public string INV_TAX_INCLUSIVE_FLAG { get; set; }
        [XmlElement(ElementName = "EURO_TAXABLE_AMOUNT")]
        public string EURO_TAXABLE_AMOUNT { get; set; }
        [XmlIgnore]
        public decimal EURO_TAXABLE_AMOUNTField
        {
            get
            {
                if (decimal.TryParse(EURO_TAXABLE_AMOUNT?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal d))
                {
                    return d;
                }
                else { return 0; }
            }
            set
            {
                EURO_TAXABLE_AMOUNT = value.ToString();
            }
        }
    }

    /// <summary>
    /// Holds a single TAX_RATE element.
    /// </summary>
    [XmlRoot(ElementName = "TAX_SUMMARY")]
    public class TAX_SUMMARY
    {
        [XmlElement(ElementName = "TAX_RATE")]
        public TAX_RATE TAX_RATE { get; set; }
    }

    /// <summary>
    /// Invoice header with number, type, dates, payment term, currency and totals, plus the nested
    /// ADDRESS, COMPANY and TAX_SUMMARY.
    /// </summary>
    [XmlRoot(ElementName = "HEADER")]
    public class HEADER
    {
        [XmlElement(ElementName = "TRX_NUMBER")]
        public string TRX_NUMBER { get; set; }
        [XmlElement(ElementName = "TYPE")]
        public string TYPE { get; set; }
        [XmlElement(ElementName = "CT_REFERENCE")]
        public string CT_REFERENCE { get; set; }
        [XmlElement(ElementName = "TERM_DUE_DATE")]
        public string TERM_DUE_DATE { get; set; }
        /// <summary>
        /// Optional due date, parsed under the current culture. Missing or unreadable text gives
        /// null.
        /// </summary>
        [XmlIgnore]
        public DateTime? TERM_DUE_DATEField
        {
            get
            {
                if (DateTime.TryParse(TERM_DUE_DATE, out DateTime d))
                {
                    return d;
                }
                else { return null; }
            }
            set
            {
                TERM_DUE_DATE = value.ToString();
            }
        }
        [XmlElement(ElementName = "TRX_DATE")]
        public string TRX_DATE { get; set; }
        /// <summary>
        /// Non-nullable, so a missing or unparsable transaction date throws an Exception whose
        /// message quotes the raw text. Any caller that reads this property for such an invoice
        /// stops there instead of receiving a default date.
        /// </summary>
        [XmlIgnore]
        public DateTime TRX_DATEField
        {
            get
            {
                if (DateTime.TryParse(TRX_DATE, out DateTime d))
                {
                    return d;
                }
                else { throw new Exception($"Nie można było odczytać daty \"{TRX_DATE}\""); }
            }
            // Writes the date with the current culture, the same culture the getter's TryParse
            // uses, so a value set here reads back on the same machine.
            set
            {
                TRX_DATE = value.ToString();
            }
        }
        [XmlElement(ElementName = "PAYMENT_TERM_DESC")]
        public string PAYMENT_TERM_DESC { get; set; }
        [XmlElement(ElementName = "RAYON")]
        public string RAYON { get; set; }
        [XmlElement(ElementName = "INVOICE_CURRENCY_CODE")]
        public string INVOICE_CURRENCY_CODE { get; set; }
        [XmlElement(ElementName = "TOTAL_ITEM_AMOUNT")]
        public string TOTAL_ITEM_AMOUNT { get; set; }
        /// <summary>
        /// Each of the three totals follows the line accessors' rules: "1234,56" reads as 1234.56,
        /// and a missing element reads as 0.
        /// </summary>
        [XmlIgnore]
        public decimal TOTAL_ITEM_AMOUNTField
        {
            get
            {
                if (decimal.TryParse(TOTAL_ITEM_AMOUNT?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal d))
                {
                    return d;
                }
                else { return 0; }
            }
            set
            {
                TOTAL_ITEM_AMOUNT = value.ToString();
            }
        }
        [XmlElement(ElementName = "TOTAL_TAX_AMOUNT")]
        public string TOTAL_TAX_AMOUNT { get; set; }
        [XmlIgnore]
        public decimal TOTAL_TAX_AMOUNTField
        {
            get
            {
                if (decimal.TryParse(TOTAL_TAX_AMOUNT?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal d))
                {
                    return d;
                }
                else { return 0; }
            }
            set
            {
                TOTAL_TAX_AMOUNT = value.ToString();
            }
        }
        [XmlElement(ElementName = "TOTAL_INVOICE_AMOUNT")]
        public string TOTAL_INVOICE_AMOUNT { get; set; }
        [XmlIgnore]
        public decimal TOTAL_INVOICE_AMOUNTField
        {
            get
            {
                if (decimal.TryParse(TOTAL_INVOICE_AMOUNT?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal d))
                {
                    return d;
                }
                else { return 0; }
            }
            set
            {
                TOTAL_INVOICE_AMOUNT = value.ToString();
            }
        }
        /// <summary>
        /// Nested party, company and tax summary elements. Each stays null when absent from the
        /// header.
        /// </summary>
        [XmlElement(ElementName = "ADDRESS")]
        public ADDRESS ADDRESS { get; set; }
        [XmlElement(ElementName = "COMPANY")]
        public COMPANY COMPANY { get; set; }
        [XmlElement(ElementName = "TAX_SUMMARY")]
        public TAX_SUMMARY TAX_SUMMARY { get; set; }
    }

    /// <summary>
    /// One invoice: its identifier, DETAILS with the lines, MEDIA output options and HEADER.
    /// </summary>
    [XmlRoot(ElementName = "INVOICE")]
    public class INVOICE
    {
        [XmlElement(ElementName = "CUSTOMER_TRX_ID")]
        public string CUSTOMER_TRX_ID { get; set; }
        [XmlElement(ElementName = "DETAILS")]
        public DETAILS DETAILS { get; set; }
        [XmlElement(ElementName = "MEDIA")]
        public MEDIA MEDIA { get; set; }
        [XmlElement(ElementName = "HEADER")]
        public HEADER HEADER { get; set; }
    }

    /// <summary>
    /// Batch totals kept only as raw strings. No typed accessor parses the amount or the count.
    /// </summary>
    [XmlRoot(ElementName = "BATCH_TOTALS")]
    public class BATCH_TOTALS
    {
        [XmlElement(ElementName = "TOTAL_INVOICE_AMOUNT")]
        public string TOTAL_INVOICE_AMOUNT { get; set; }
        [XmlElement(ElementName = "TOTAL_INVOICE_COUNT")]
        public string TOTAL_INVOICE_COUNT { get; set; }
    }
}
