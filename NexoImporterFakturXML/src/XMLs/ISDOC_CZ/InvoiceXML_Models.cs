using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Globalization;
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.ISDOC_CZ
{
    /// <summary>
    /// Holds three identifiers for a party. All are kept as strings, so leading zeros and letters
    /// come through a read unchanged.
    /// </summary>
    [XmlRoot(ElementName = "PartyIdentification", Namespace = "http://isdoc.cz/namespace/invoice")]
    public class PartyIdentification
    {
        [XmlElement(ElementName = "UserID", Namespace = "http://isdoc.cz/namespace/invoice")]
        public string UserID { get; set; }
        [XmlElement(ElementName = "CatalogFirmIdentification", Namespace = "http://isdoc.cz/namespace/invoice")]
        public string CatalogFirmIdentification { get; set; }
        [XmlElement(ElementName = "ID", Namespace = "http://isdoc.cz/namespace/invoice")]
        public string ID { get; set; }
    }

    /// <summary>
    /// Wraps the party name in its own element. Party.PartyName is null when the element is absent,
    /// so reading Name needs a null check first.
    /// </summary>
    [XmlRoot(ElementName = "PartyName", Namespace = "http://isdoc.cz/namespace/invoice")]
    public class PartyName
    {
        [XmlElement(ElementName = "Name", Namespace = "http://isdoc.cz/namespace/invoice")]
        public string Name { get; set; }
    }

    /// <summary>
    /// The code and the name are separate elements. Neither is checked here against the other or
    /// against any code list.
    /// </summary>
    [XmlRoot(ElementName = "Country", Namespace = "http://isdoc.cz/namespace/invoice")]
    public class Country
    {
        [XmlElement(ElementName = "IdentificationCode", Namespace = "http://isdoc.cz/namespace/invoice")]
        public string IdentificationCode { get; set; }
        [XmlElement(ElementName = "Name", Namespace = "http://isdoc.cz/namespace/invoice")]
        public string Name { get; set; }
    }

    /// <summary>
    /// Street, building number, city and postal zone are all text. A building number such as 12a or
    /// a postal zone with a space reads as written.
    /// </summary>
    [XmlRoot(ElementName = "PostalAddress", Namespace = "http://isdoc.cz/namespace/invoice")]
    public class PostalAddress
    {
        [XmlElement(ElementName = "StreetName", Namespace = "http://isdoc.cz/namespace/invoice")]
        public string StreetName { get; set; }
        [XmlElement(ElementName = "BuildingNumber", Namespace = "http://isdoc.cz/namespace/invoice")]
        public string BuildingNumber { get; set; }
        [XmlElement(ElementName = "CityName", Namespace = "http://isdoc.cz/namespace/invoice")]
        public string CityName { get; set; }
        [XmlElement(ElementName = "PostalZone", Namespace = "http://isdoc.cz/namespace/invoice")]
        public string PostalZone { get; set; }
        /// <summary>
        /// This is null when the address has no Country element, so any lookup of the country code
        /// has to test it first.
        /// </summary>
        [XmlElement(ElementName = "Country", Namespace = "http://isdoc.cz/namespace/invoice")]
        public Country Country { get; set; }
    }

    /// <summary>
    /// The tax number and the scheme are taken as the text of their elements, with no format check
    /// on either.
    /// </summary>
    [XmlRoot(ElementName = "PartyTaxScheme", Namespace = "http://isdoc.cz/namespace/invoice")]
    public class PartyTaxScheme
    {
        [XmlElement(ElementName = "CompanyID", Namespace = "http://isdoc.cz/namespace/invoice")]
        public string CompanyID { get; set; }
        [XmlElement(ElementName = "TaxScheme", Namespace = "http://isdoc.cz/namespace/invoice")]
        public string TaxScheme { get; set; }
    }

    [XmlRoot(ElementName = "RegisterIdentification", Namespace = "http://isdoc.cz/namespace/invoice")]
    public class RegisterIdentification
    {
        /// <summary>
        /// All three values, the register date included, stay as text, and no date parsing happens
        /// here.
        /// </summary>
        [XmlElement(ElementName = "RegisterKeptAt", Namespace = "http://isdoc.cz/namespace/invoice")]
        public string RegisterKeptAt { get; set; }
        [XmlElement(ElementName = "RegisterFileRef", Namespace = "http://isdoc.cz/namespace/invoice")]
        public string RegisterFileRef { get; set; }
        [XmlElement(ElementName = "RegisterDate", Namespace = "http://isdoc.cz/namespace/invoice")]
        public string RegisterDate { get; set; }
    }

    /// <summary>
    /// Contact details are taken as free text. Phone and e-mail formats are not checked.
    /// </summary>
    [XmlRoot(ElementName = "Contact", Namespace = "http://isdoc.cz/namespace/invoice")]
    public class Contact
    {
        [XmlElement(ElementName = "Telephone", Namespace = "http://isdoc.cz/namespace/invoice")]
        public string Telephone { get; set; }
        [XmlElement(ElementName = "ElectronicMail", Namespace = "http://isdoc.cz/namespace/invoice")]
        public string ElectronicMail { get; set; }
        [XmlElement(ElementName = "Name", Namespace = "http://isdoc.cz/namespace/invoice")]
        public string Name { get; set; }
    }

    /// <summary>
    /// Used by both the supplier wrapper and the customer wrapper, so any change to this shape
    /// changes both sides. Each child object stays null when its element is missing, so reading
    /// something like Contact.Telephone means checking Contact for null first.
    /// </summary>
    [XmlRoot(ElementName = "Party", Namespace = "http://isdoc.cz/namespace/invoice")]
    public class Party
    {
        [XmlElement(ElementName = "PartyIdentification", Namespace = "http://isdoc.cz/namespace/invoice")]
        public PartyIdentification PartyIdentification { get; set; }
        [XmlElement(ElementName = "PartyName", Namespace = "http://isdoc.cz/namespace/invoice")]
        public PartyName PartyName { get; set; }
        [XmlElement(ElementName = "PostalAddress", Namespace = "http://isdoc.cz/namespace/invoice")]
        public PostalAddress PostalAddress { get; set; }
        [XmlElement(ElementName = "PartyTaxScheme", Namespace = "http://isdoc.cz/namespace/invoice")]
        public PartyTaxScheme PartyTaxScheme { get; set; }
        [XmlElement(ElementName = "RegisterIdentification", Namespace = "http://isdoc.cz/namespace/invoice")]
        public RegisterIdentification RegisterIdentification { get; set; }
        [XmlElement(ElementName = "Contact", Namespace = "http://isdoc.cz/namespace/invoice")]
        public Contact Contact { get; set; }
    }

    /// <summary>
    /// Adds one level, AccountingSupplierParty/Party, around the shared Party shape, so the
    /// supplier's name is reached through Invoice.AccountingSupplierParty.Party.PartyName.Name.
    /// </summary>
    [XmlRoot(ElementName = "AccountingSupplierParty", Namespace = "http://isdoc.cz/namespace/invoice")]
    public class AccountingSupplierParty
    {
        [XmlElement(ElementName = "Party", Namespace = "http://isdoc.cz/namespace/invoice")]
        public Party Party { get; set; }
    }

    /// <summary>
    /// Mirrors the supplier wrapper for the customer, reusing the same Party type with the same
    /// null rules for each part.
    /// </summary>
    [XmlRoot(ElementName = "AccountingCustomerParty", Namespace = "http://isdoc.cz/namespace/invoice")]
    public class AccountingCustomerParty
    {
        [XmlElement(ElementName = "Party", Namespace = "http://isdoc.cz/namespace/invoice")]
        public Party Party { get; set; }
    }

    /// <summary>
    /// Has a mixed shape: the unit is an attribute on the element and the quantity is the element's
    /// own text content.
    /// </summary>
    [XmlRoot(ElementName = "InvoicedQuantity", Namespace = "http://isdoc.cz/namespace/invoice")]
    public class InvoicedQuantity
    {
        /// <summary>
        /// No Namespace is given, so this is matched as an unqualified unitCode attribute on
        /// InvoicedQuantity. It may be null when the attribute is missing.
        /// </summary>
        [XmlAttribute(AttributeName = "unitCode")]
        public string UnitCode { get; set; }
        /// <summary>
        /// Receives the element's text exactly as written, with any comma or dot left as is.
        /// TextField reads from this string.
        /// </summary>
        [XmlText]
        public string Text { get; set; }
        /// <summary>
        /// Decimal view of the quantity. The serializer ignores it, so it is never written as its
        /// own element, and each get parses Text again.
        /// </summary>
        [XmlIgnore]
        public decimal TextField
        {
            get
            {
                decimal liczba;
                // A comma becomes a dot before the parse with the invariant culture, so "2,5" and
                // "2.5" both give 2.5. A missing Text makes the Replace call yield null, and
                // TryParse then fails. NumberStyles.Number allows a sign and surrounding spaces,
                // so " -3.0 " gives -3.0.
                if (decimal.TryParse(Text?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out liczba))
                {
                    return liczba;
                }
                else { return decimal.Zero; }
            }
            set
            {
                // Formats with the current culture, so the stored text may hold a comma as the
                // decimal mark. The getter still reads it back, because it turns that comma into a
                // dot.
                Text = value.ToString();
            }
        }
    }

    [XmlRoot(ElementName = "ClassifiedTaxCategory", Namespace = "http://isdoc.cz/namespace/invoice")]
    public class ClassifiedTaxCategory
    {
        /// <summary>
        /// The rate stays text with no decimal helper, so code that needs a number must parse "21"
        /// or "21.0" itself.
        /// </summary>
        [XmlElement(ElementName = "Percent", Namespace = "http://isdoc.cz/namespace/invoice")]
        public string Percent { get; set; }
        [XmlElement(ElementName = "VATCalculationMethod", Namespace = "http://isdoc.cz/namespace/invoice")]
        public string VATCalculationMethod { get; set; }
        [XmlElement(ElementName = "VATApplicable", Namespace = "http://isdoc.cz/namespace/invoice")]
        public string VATApplicable { get; set; }
    }

    /// <summary>
    /// Holds a single ID. The item identifier wrappers that follow have the same one-field shape,
    /// each bound to a different element name.
    /// </summary>
    [XmlRoot(ElementName = "CatalogueItemIdentification", Namespace = "http://isdoc.cz/namespace/invoice")]
    public class CatalogueItemIdentification
    {
        [XmlElement(ElementName = "ID", Namespace = "http://isdoc.cz/namespace/invoice")]
        public string ID { get; set; }
    }

    [XmlRoot(ElementName = "SellersItemIdentification", Namespace = "http://isdoc.cz/namespace/invoice")]
    public class SellersItemIdentification
    {
        [XmlElement(ElementName = "ID", Namespace = "http://isdoc.cz/namespace/invoice")]
        public string ID { get; set; }
    }

    [XmlRoot(ElementName = "SecondarySellersItemIdentification", Namespace = "http://isdoc.cz/namespace/invoice")]
    public class SecondarySellersItemIdentification
    {
        [XmlElement(ElementName = "ID", Namespace = "http://isdoc.cz/namespace/invoice")]
        public string ID { get; set; }
    }

    [XmlRoot(ElementName = "TertiarySellersItemIdentification", Namespace = "http://isdoc.cz/namespace/invoice")]
    public class TertiarySellersItemIdentification
    {
        [XmlElement(ElementName = "ID", Namespace = "http://isdoc.cz/namespace/invoice")]
        public string ID { get; set; }
    }

    [XmlRoot(ElementName = "BuyersItemIdentification", Namespace = "http://isdoc.cz/namespace/invoice")]
    public class BuyersItemIdentification
    {
        [XmlElement(ElementName = "ID", Namespace = "http://isdoc.cz/namespace/invoice")]
        public string ID { get; set; }
    }

    /// <summary>
    /// Each identifier wrapper stays null when the document leaves it out, so code that picks an
    /// item code has to test each level, for example Item.SellersItemIdentification before its ID.
    /// </summary>
    [XmlRoot(ElementName = "Item", Namespace = "http://isdoc.cz/namespace/invoice")]
    public class Item
    {
        [XmlElement(ElementName = "Description", Namespace = "http://isdoc.cz/namespace/invoice")]
        public string Description { get; set; }
        [XmlElement(ElementName = "CatalogueItemIdentification", Namespace = "http://isdoc.cz/namespace/invoice")]
        public CatalogueItemIdentification CatalogueItemIdentification { get; set; }
        [XmlElement(ElementName = "SellersItemIdentification", Namespace = "http://isdoc.cz/namespace/invoice")]
        public SellersItemIdentification SellersItemIdentification { get; set; }
        [XmlElement(ElementName = "SecondarySellersItemIdentification", Namespace = "http://isdoc.cz/namespace/invoice")]
        public SecondarySellersItemIdentification SecondarySellersItemIdentification { get; set; }
        [XmlElement(ElementName = "TertiarySellersItemIdentification", Namespace = "http://isdoc.cz/namespace/invoice")]
        public TertiarySellersItemIdentification TertiarySellersItemIdentification { get; set; }
        [XmlElement(ElementName = "BuyersItemIdentification", Namespace = "http://isdoc.cz/namespace/invoice")]
        public BuyersItemIdentification BuyersItemIdentification { get; set; }
    }

    /// <summary>
    /// Holds one invoice line. Each amount is stored as the raw text the serializer reads and
    /// writes, and each has a decimal companion with the same parsing rules as the quantity.
    /// </summary>
    [XmlRoot(ElementName = "InvoiceLine", Namespace = "http://isdoc.cz/namespace/invoice")]
    public class InvoiceLine
    {
        [XmlElement(ElementName = "ID", Namespace = "http://isdoc.cz/namespace/invoice")]
        public string ID { get; set; }
        /// <summary>
        /// This is null when the line has no InvoicedQuantity element, and then TextField cannot be
        /// reached.
        /// </summary>
        [XmlElement(ElementName = "InvoicedQuantity", Namespace = "http://isdoc.cz/namespace/invoice")]
        public InvoicedQuantity InvoicedQuantity { get; set; }
        [XmlElement(ElementName = "LineExtensionAmount", Namespace = "http://isdoc.cz/namespace/invoice")]
        public string LineExtensionAmount { get; set; }
        /// <summary>
        /// Returns the net line amount as a decimal. "1500,00" becomes "1500.00" and parses to
        /// 1500.00, while an empty or missing value gives zero.
        /// </summary>
        [XmlIgnore]
        public decimal LineExtensionAmountField
        {
            get
            {
                decimal liczba;
                // The parse runs again on every access and nothing is cached, so a new string
                // assigned to LineExtensionAmount shows up here at once.
                if (decimal.TryParse(LineExtensionAmount?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out liczba))
                {
                    return liczba;
                }
                else { return decimal.Zero; }
            }
            set
            {
                LineExtensionAmount = value.ToString();
            }
        }

        [XmlElement(ElementName = "LineExtensionAmountTaxInclusive", Namespace = "http://isdoc.cz/namespace/invoice")]
        public string LineExtensionAmountTaxInclusive { get; set; }
        /// <summary>
        /// Decimal view of the gross line amount, parsed from the text the same way. For "1815,00"
        /// it returns 1815.00, and nothing in this class checks it against the net amount plus tax.
        /// </summary>
        [XmlIgnore]
        public decimal LineExtensionAmountTaxInclusiveField
        {
            get
            {
                decimal liczba;
                if (decimal.TryParse(LineExtensionAmountTaxInclusive?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out liczba))
                {
                    return liczba;
                }
                else { return decimal.Zero; }
            }
            set
            {
                LineExtensionAmountTaxInclusive = value.ToString();
            }
        }

        /// <summary>
        /// The tax portion of the line, as text. The neighbouring LineExtensionTaxAmountField
        /// parses it with the same comma to dot step.
        /// </summary>
        [XmlElement(ElementName = "LineExtensionTaxAmount", Namespace = "http://isdoc.cz/namespace/invoice")]
        public string LineExtensionTaxAmount { get; set; }
        [XmlIgnore]
        public decimal LineExtensionTaxAmountField
        {
            get
            {
                decimal liczba;
                // A value such as "315" with no decimal mark parses to 315. A value written with
                // both a comma and a dot, as in "1,315.00", becomes "1.315.00" after the Replace,
                // fails to parse and gives zero.
                if (decimal.TryParse(LineExtensionTaxAmount?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out liczba))
                {
                    return liczba;
                }
                else { return decimal.Zero; }
            }
            set
            {
                LineExtensionTaxAmount = value.ToString();
            }
        }

        [XmlElement(ElementName = "UnitPrice", Namespace = "http://isdoc.cz/namespace/invoice")]
        public string UnitPrice { get; set; }
        /// <summary>
        /// Net price per unit. With UnitPrice "750,5" the getter returns 750.5. The quantity is
        /// neither multiplied in nor checked against the line total.
        /// </summary>
        [XmlIgnore]
        public decimal UnitPriceField
        {
            get
            {
                decimal liczba;
                if (decimal.TryParse(UnitPrice?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out liczba))
                {
                    return liczba;
                }
                else { return decimal.Zero; }
            }
            set
            {
                UnitPrice = value.ToString();
            }
        }

        [XmlElement(ElementName = "UnitPriceTaxInclusive", Namespace = "http://isdoc.cz/namespace/invoice")]
        public string UnitPriceTaxInclusive { get; set; }
        /// <summary>
        /// Gross price per unit, read the same way. Zero here can mean missing, unreadable or a
        /// real zero price.
        /// </summary>
        [XmlIgnore]
        public decimal UnitPriceTaxInclusiveField
        {
            get
            {
                decimal liczba;
                if (decimal.TryParse(UnitPriceTaxInclusive?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out liczba))
                {
                    return liczba;
                }
                else { return decimal.Zero; }
            }
            set
            {
                // The stored text after a set follows current-culture formatting, so 12.5m may be
                // saved as "12,5". Both forms read back as 12.5.
                UnitPriceTaxInclusive = value.ToString();
            }
        }
        /// <summary>
        /// Holds the VAT rate and method for the line. It is null when the element is absent.
        /// </summary>
        [XmlElement(ElementName = "ClassifiedTaxCategory", Namespace = "http://isdoc.cz/namespace/invoice")]
        public ClassifiedTaxCategory ClassifiedTaxCategory { get; set; }
        [XmlElement(ElementName = "Note", Namespace = "http://isdoc.cz/namespace/invoice")]
        public string Note { get; set; }
        [XmlElement(ElementName = "VATNote", Namespace = "http://isdoc.cz/namespace/invoice")]
        public string VATNote { get; set; }
        [XmlElement(ElementName = "Item", Namespace = "http://isdoc.cz/namespace/invoice")]
        public Item Item { get; set; }
    }

    /// <summary>
    /// XmlElement on the list reads the InvoiceLine elements that sit directly inside InvoiceLines,
    /// with no further wrapper, and keeps them in document order.
    /// </summary>
    [XmlRoot(ElementName = "InvoiceLines", Namespace = "http://isdoc.cz/namespace/invoice")]
    public class InvoiceLines
    {
        [XmlElement(ElementName = "InvoiceLine", Namespace = "http://isdoc.cz/namespace/invoice")]
        public List<InvoiceLine> InvoiceLine { get; set; }
    }

    /// <summary>
    /// Rate, VAT flag and reverse charge flag are all kept as text. Flag values such as "true" or
    /// "false" are not converted to bool here.
    /// </summary>
    [XmlRoot(ElementName = "TaxCategory", Namespace = "http://isdoc.cz/namespace/invoice")]
    public class TaxCategory
    {
        [XmlElement(ElementName = "Percent", Namespace = "http://isdoc.cz/namespace/invoice")]
        public string Percent { get; set; }
        [XmlElement(ElementName = "VATApplicable", Namespace = "http://isdoc.cz/namespace/invoice")]
        public string VATApplicable { get; set; }
        [XmlElement(ElementName = "LocalReverseChargeFlag", Namespace = "http://isdoc.cz/namespace/invoice")]
        public string LocalReverseChargeFlag { get; set; }
    }

    /// <summary>
    /// Holds one VAT rate group. Every amount here, including the already claimed and difference
    /// values, stays text with no decimal helper, so callers must parse them.
    /// </summary>
    [XmlRoot(ElementName = "TaxSubTotal", Namespace = "http://isdoc.cz/namespace/invoice")]
    public class TaxSubTotal
    {
        [XmlElement(ElementName = "TaxableAmount", Namespace = "http://isdoc.cz/namespace/invoice")]
        public string TaxableAmount { get; set; }
        [XmlElement(ElementName = "TaxInclusiveAmount", Namespace = "http://isdoc.cz/namespace/invoice")]
        public string TaxInclusiveAmount { get; set; }
        [XmlElement(ElementName = "TaxAmount", Namespace = "http://isdoc.cz/namespace/invoice")]
        public string TaxAmount { get; set; }
        [XmlElement(ElementName = "AlreadyClaimedTaxableAmount", Namespace = "http://isdoc.cz/namespace/invoice")]
        public string AlreadyClaimedTaxableAmount { get; set; }
        [XmlElement(ElementName = "AlreadyClaimedTaxAmount", Namespace = "http://isdoc.cz/namespace/invoice")]
        public string AlreadyClaimedTaxAmount { get; set; }
        [XmlElement(ElementName = "AlreadyClaimedTaxInclusiveAmount", Namespace = "http://isdoc.cz/namespace/invoice")]
        public string AlreadyClaimedTaxInclusiveAmount { get; set; }
        [XmlElement(ElementName = "DifferenceTaxableAmount", Namespace = "http://isdoc.cz/namespace/invoice")]
        public string DifferenceTaxableAmount { get; set; }
        [XmlElement(ElementName = "DifferenceTaxAmount", Namespace = "http://isdoc.cz/namespace/invoice")]
        public string DifferenceTaxAmount { get; set; }
        [XmlElement(ElementName = "DifferenceTaxInclusiveAmount", Namespace = "http://isdoc.cz/namespace/invoice")]
        public string DifferenceTaxInclusiveAmount { get; set; }
        /// <summary>
        /// This is null when the subtotal has no TaxCategory element, and then the rate for the
        /// group is unknown.
        /// </summary>
        [XmlElement(ElementName = "TaxCategory", Namespace = "http://isdoc.cz/namespace/invoice")]
        public TaxCategory TaxCategory { get; set; }
    }

    /// <summary>
    /// Holds the tax subtotals as repeated TaxSubTotal elements, one per rate, next to the overall
    /// TaxAmount text. Nothing here checks that the subtotals add up to it.
    /// </summary>
    [XmlRoot(ElementName = "TaxTotal", Namespace = "http://isdoc.cz/namespace/invoice")]
    public class TaxTotal
    {
        [XmlElement(ElementName = "TaxSubTotal", Namespace = "http://isdoc.cz/namespace/invoice")]
        public List<TaxSubTotal> TaxSubTotal { get; set; }
        [XmlElement(ElementName = "TaxAmount", Namespace = "http://isdoc.cz/namespace/invoice")]
        public string TaxAmount { get; set; }
    }

    [XmlRoot(ElementName = "LegalMonetaryTotal", Namespace = "http://isdoc.cz/namespace/invoice")]
    public class LegalMonetaryTotal
    {
        [XmlElement(ElementName = "TaxExclusiveAmount", Namespace = "http://isdoc.cz/namespace/invoice")]
        public string TaxExclusiveAmount { get; set; }
        /// <summary>
        /// Decimal view of the invoice total before tax. "10000,00" gives 10000.00, and a missing
        /// element gives zero.
        /// </summary>
        [XmlIgnore]
        public decimal TaxExclusiveAmountField
        {
            get
            {
                decimal liczba;
                // Replace runs before TryParse because the invariant culture only accepts a dot as
                // the decimal mark. Without it, "10000,00" would fail to parse and the getter
                // would return zero.
                if (decimal.TryParse(TaxExclusiveAmount?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out liczba))
                {
                    return liczba;
                }
                else { return decimal.Zero; }
            }
            set
            {
                TaxExclusiveAmount = value.ToString();
            }
        }
        [XmlElement(ElementName = "TaxInclusiveAmount", Namespace = "http://isdoc.cz/namespace/invoice")]
        public string TaxInclusiveAmount { get; set; }
        /// <summary>
        /// Decimal view of the invoice total including tax, using the same parse. With
        /// TaxInclusiveAmount "12100,00" it returns 12100.00.
        /// </summary>
        [XmlIgnore]
        public decimal TaxInclusiveAmountField
        {
            get
            {
                decimal liczba;
                if (decimal.TryParse(TaxInclusiveAmount?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out liczba))
                {
                    return liczba;
                }
                else { return decimal.Zero; }
            }
            set
            {
                // Writes with the current culture's formatting, so the text can differ from what
                // was read even when the number is the same, for example "12100.00" coming back as
                // "12100,00".
                TaxInclusiveAmount = value.ToString();
            }
        }
        /// <summary>
        /// The remaining totals, from the already claimed amounts through to PayableAmount, stay
        /// plain text with no decimal companions.
        /// </summary>
        [XmlElement(ElementName = "AlreadyClaimedTaxExclusiveAmount", Namespace = "http://isdoc.cz/namespace/invoice")]
        public string AlreadyClaimedTaxExclusiveAmount { get; set; }
        [XmlElement(ElementName = "AlreadyClaimedTaxInclusiveAmount", Namespace = "http://isdoc.cz/namespace/invoice")]
        public string AlreadyClaimedTaxInclusiveAmount { get; set; }
        [XmlElement(ElementName = "DifferenceTaxExclusiveAmount", Namespace = "http://isdoc.cz/namespace/invoice")]
        public string DifferenceTaxExclusiveAmount { get; set; }
        [XmlElement(ElementName = "DifferenceTaxInclusiveAmount", Namespace = "http://isdoc.cz/namespace/invoice")]
        public string DifferenceTaxInclusiveAmount { get; set; }
        [XmlElement(ElementName = "PayableRoundingAmount", Namespace = "http://isdoc.cz/namespace/invoice")]
        public string PayableRoundingAmount { get; set; }
        [XmlElement(ElementName = "PaidDepositsAmount", Namespace = "http://isdoc.cz/namespace/invoice")]
        public string PaidDepositsAmount { get; set; }
        [XmlElement(ElementName = "PayableAmount", Namespace = "http://isdoc.cz/namespace/invoice")]
        public string PayableAmount { get; set; }
    }

    /// <summary>
    /// Holds bank and payment reference details. Account, bank code, IBAN, BIC and the three
    /// symbols are all text, so leading zeros in symbols survive.
    /// </summary>
    [XmlRoot(ElementName = "Details", Namespace = "http://isdoc.cz/namespace/invoice")]
    public class Details
    {
        [XmlElement(ElementName = "PaymentDueDate", Namespace = "http://isdoc.cz/namespace/invoice")]
        public string PaymentDueDate { get; set; }
        [XmlElement(ElementName = "ID", Namespace = "http://isdoc.cz/namespace/invoice")]
        public string ID { get; set; }
        [XmlElement(ElementName = "BankCode", Namespace = "http://isdoc.cz/namespace/invoice")]
        public string BankCode { get; set; }
        [XmlElement(ElementName = "Name", Namespace = "http://isdoc.cz/namespace/invoice")]
        public string Name { get; set; }
        [XmlElement(ElementName = "IBAN", Namespace = "http://isdoc.cz/namespace/invoice")]
        public string IBAN { get; set; }
        [XmlElement(ElementName = "BIC", Namespace = "http://isdoc.cz/namespace/invoice")]
        public string BIC { get; set; }
        [XmlElement(ElementName = "VariableSymbol", Namespace = "http://isdoc.cz/namespace/invoice")]
        public string VariableSymbol { get; set; }
        [XmlElement(ElementName = "ConstantSymbol", Namespace = "http://isdoc.cz/namespace/invoice")]
        public string ConstantSymbol { get; set; }
        [XmlElement(ElementName = "SpecificSymbol", Namespace = "http://isdoc.cz/namespace/invoice")]
        public string SpecificSymbol { get; set; }
    }

    /// <summary>
    /// Holds a single payment entry. PaidAmount and the payment means code stay text, and Details
    /// is null when the element is missing.
    /// </summary>
    [XmlRoot(ElementName = "Payment", Namespace = "http://isdoc.cz/namespace/invoice")]
    public class Payment
    {
        [XmlElement(ElementName = "PaidAmount", Namespace = "http://isdoc.cz/namespace/invoice")]
        public string PaidAmount { get; set; }
        [XmlElement(ElementName = "PaymentMeansCode", Namespace = "http://isdoc.cz/namespace/invoice")]
        public string PaymentMeansCode { get; set; }
        [XmlElement(ElementName = "Details", Namespace = "http://isdoc.cz/namespace/invoice")]
        public Details Details { get; set; }
    }

    /// <summary>
    /// Collects the repeated Payment elements inside PaymentMeans, in document order.
    /// </summary>
    [XmlRoot(ElementName = "PaymentMeans", Namespace = "http://isdoc.cz/namespace/invoice")]
    public class PaymentMeans
    {
        [XmlElement(ElementName = "Payment", Namespace = "http://isdoc.cz/namespace/invoice")]
        public List<Payment> Payment { get; set; }
    }

    /// <summary>
    /// Root type passed to XmlSerializer. Its XmlRoot name and namespace must match the document's
    /// root element, or deserialization fails.
    /// </summary>
    [XmlRoot(ElementName = "Invoice", Namespace = "http://isdoc.cz/namespace/invoice")]
    public class Invoice
    {
        [XmlElement(ElementName = "DocumentType", Namespace = "http://isdoc.cz/namespace/invoice")]
        public string DocumentType { get; set; }
        [XmlElement(ElementName = "TargetConsolidator", Namespace = "http://isdoc.cz/namespace/invoice")]
        public string TargetConsolidator { get; set; }
        [XmlElement(ElementName = "ClientOnTargetConsolidator", Namespace = "http://isdoc.cz/namespace/invoice")]
        public string ClientOnTargetConsolidator { get; set; }
        [XmlElement(ElementName = "ID", Namespace = "http://isdoc.cz/namespace/invoice")]
        public string ID { get; set; }
        [XmlElement(ElementName = "UUID", Namespace = "http://isdoc.cz/namespace/invoice")]
        public string UUID { get; set; }
        [XmlElement(ElementName = "IssuingSystem", Namespace = "http://isdoc.cz/namespace/invoice")]
        public string IssuingSystem { get; set; }
        /// <summary>
        /// The issue and tax point dates are kept as strings, so no date format is required here
        /// and none is checked.
        /// </summary>
        [XmlElement(ElementName = "IssueDate", Namespace = "http://isdoc.cz/namespace/invoice")]
        public string IssueDate { get; set; }
        [XmlElement(ElementName = "TaxPointDate", Namespace = "http://isdoc.cz/namespace/invoice")]
        public string TaxPointDate { get; set; }
        [XmlElement(ElementName = "VATApplicable", Namespace = "http://isdoc.cz/namespace/invoice")]
        public string VATApplicable { get; set; }
        [XmlElement(ElementName = "ElectronicPossibilityAgreementReference", Namespace = "http://isdoc.cz/namespace/invoice")]
        public string ElectronicPossibilityAgreementReference { get; set; }
        [XmlElement(ElementName = "Note", Namespace = "http://isdoc.cz/namespace/invoice")]
        public string Note { get; set; }
        [XmlElement(ElementName = "LocalCurrencyCode", Namespace = "http://isdoc.cz/namespace/invoice")]
        public string LocalCurrencyCode { get; set; }
        /// <summary>
        /// The exchange rate and the reference rate stay text with no parse helper, unlike the
        /// totals.
        /// </summary>
        [XmlElement(ElementName = "CurrRate", Namespace = "http://isdoc.cz/namespace/invoice")]
        public string CurrRate { get; set; }
        [XmlElement(ElementName = "RefCurrRate", Namespace = "http://isdoc.cz/namespace/invoice")]
        public string RefCurrRate { get; set; }
        [XmlElement(ElementName = "AccountingSupplierParty", Namespace = "http://isdoc.cz/namespace/invoice")]
        public AccountingSupplierParty AccountingSupplierParty { get; set; }
        [XmlElement(ElementName = "AccountingCustomerParty", Namespace = "http://isdoc.cz/namespace/invoice")]
        public AccountingCustomerParty AccountingCustomerParty { get; set; }
        /// <summary>
        /// This is null when the document has no InvoiceLines element, so code that walks the lines
        /// must check it before reaching InvoiceLine.
        /// </summary>
        [XmlElement(ElementName = "InvoiceLines", Namespace = "http://isdoc.cz/namespace/invoice")]
        public InvoiceLines InvoiceLines { get; set; }
        [XmlElement(ElementName = "TaxTotal", Namespace = "http://isdoc.cz/namespace/invoice")]
        public TaxTotal TaxTotal { get; set; }
        [XmlElement(ElementName = "LegalMonetaryTotal", Namespace = "http://isdoc.cz/namespace/invoice")]
        public LegalMonetaryTotal LegalMonetaryTotal { get; set; }
        [XmlElement(ElementName = "PaymentMeans", Namespace = "http://isdoc.cz/namespace/invoice")]
        public PaymentMeans PaymentMeans { get; set; }
        [XmlAttribute(AttributeName = "xmlns")]
        public string Xmlns { get; set; }
        /// <summary>
        /// The version attribute is read as an unqualified attribute on the root and kept as text.
        /// </summary>
        [XmlAttribute(AttributeName = "version")]
        public string Version { get; set; }
    }
}
