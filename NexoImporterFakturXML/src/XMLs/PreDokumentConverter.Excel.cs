/*
 * Builds one ERP document from a spreadsheet that has already been loaded into a DataTable. Each
 * non-empty row adds one line item, and the header, party, shipping, VAT and KSeF columns on any
 * row are copied onto the single shared EDocument. Every column is optional and is read under its
 * own guard. A missing column or a blank cell leaves the field as earlier rows set it. When
 * several rows give a non-blank value, the last of them wins. After the loop, party records whose
 * IsEmpty reports true are replaced with null, and the wrapper holding the one document is
 * returned.
 */
using zenrilor.PreEncjeERP;
using erpLinker_EDI_XML;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;

namespace NexoImporterFakturXML.XMLs
{
    public static partial class PreDokumentConverter
    {
        /// <summary>
        /// Always returns a wrapper with exactly one document, whatever the row count; an empty
        /// table returns that document with no rows applied to it. A null dTable throws at the
        /// first Rows access, which sits outside every catch, so the caller sees it. Within the
        /// loop, only BladDanychPliku escapes; any other failure is absorbed either by a field's
        /// own catch or by the per-row catch.
        /// </summary>
        public static ErpLinkerDocuments ConvertExcel(DataTable dTable)
        {
            // The wrapper and its list are created before any row is read, so even a table whose
            // rows all fail still yields a well-formed result.
            var ret = new ErpLinkerDocuments();
            ret.Documents = new List<EDocument>();            

            // Only one document is ever added; rows are never split into separate documents, so
            // every row feeds the same header and the same item list.
            ret.Documents.Add(new EDocument());

            // doc is an alias for the list entry, so writes through it land in the returned
            // wrapper without copying back.
            var doc = ret.Documents[0];
            // The parties and shipping are created up front so the per-column assignments below
            // can write properties without null checks. The cleanup after the loop nulls the
            // parties that stayed empty.
            doc.Shipping = new Shipping();
            doc.Buyer = new AddressData();
            doc.DeliveryAddress = new AddressData();
            doc.Payer = new AddressData();
            doc.Recipient = new AddressData();
            doc.Seller = new AddressData();

            // Rows are visited in table order. Header fields are overwritten by every later row
            // with a non-blank cell, so the last such row decides the value. Item values come from
            // the current row only.
            for (int i = 0; i < dTable.Rows.Count; i++)
            {
                // Per-row guard: an exception from a step without its own try (address helpers,
                // quantity or price parsing, item type mapping) ends this row's processing at that
                // point. Fields already written by this row stay on doc; only BladDanychPliku is
                // rethrown.
                try
                {
                    // A row judged empty contributes neither an item nor any header value, so
                    // separator or trailing blank rows do not create empty items.
                    if (RowIsEmpy(dTable.Rows[i]))
                        continue;

                    // Recipient columns are read by the shared address helper, using the
                    // "Recipient_" prefix and the preallocated target, rather than field by field
                    // as Buyer and Seller are below. Because this call has no local catch, an
                    // exception from it skips the rest of the row, including its item.
                    WczytajAdresZKolumn(dTable, dTable.Rows[i], "Recipient_", doc.Recipient);
                    // The helper receives the whole document, not a single field, and runs before
                    // the type mapping below; it is also unguarded, so a failure here drops the
                    // rest of the row.
                    WczytajRodzajProceduryMarzy(dTable, dTable.Rows[i], doc);

                    #region Document row

                    // Each header field has its own try, so a failure while reading one column
                    // does not stop the columns after it.
                    try
                    {
                        // The IndexOf check keeps a missing column from reaching the row indexer,
                        // which throws for an unknown column name; the catch is a second line of
                        // defence.
                        if (dTable.Columns.IndexOf("DocumentType") >= 0)
                        {
                            // A DBNull cell converts to an empty string, so the whitespace test
                            // below treats empty cells the same as a missing column.
                            string typ = dTable.Rows[i]["DocumentType"]?.ToString();
                            if (!string.IsNullOrWhiteSpace(typ))
                            {
                                // Normalisation lowercases and removes spaces before matching. For
                                // example, "Sales Invoice" becomes "salesinvoice" and "FS" becomes
                                // "fs"; both select Invoice.
                                string znormalizowanyTyp = typ.ToLower().Replace(" ", "");

                                // The first matching branch wins. Each branch accepts an English
                                // name, a short code and a numeric code, for example "1", "fs" or
                                // "fakturasprzedazy" for Invoice. A value that matches no branch
                                // leaves doc.Type as it was, either the default or what an earlier
                                // row set.
                                if (znormalizowanyTyp == "salesinvoice" || znormalizowanyTyp == "invoice" || znormalizowanyTyp == "1" || znormalizowanyTyp == "fs" || znormalizowanyTyp == "fakturasprzedazy")
                                    doc.Type = EDocumentType.Invoice;
                                else if (znormalizowanyTyp == "salesinvoicesimple" || znormalizowanyTyp == "15" || znormalizowanyTyp == "fu" || znormalizowanyTyp == "fakturauproszczona")
                                    doc.Type = EDocumentType.SimplifiedInvoice;
                                else if (znormalizowanyTyp == "salesinvoicemargin" || znormalizowanyTyp == "16" || znormalizowanyTyp == "fm" || znormalizowanyTyp == "fakturavatmarza"
                                    || znormalizowanyTyp == "fakturavatmarża" || znormalizowanyTyp == "fakturamarza" || znormalizowanyTyp == "fakturamarża")
                                    doc.Type = EDocumentType.InvoiceMargin;
                                else if (znormalizowanyTyp == "purchaseinvoice" || znormalizowanyTyp == "purchase" || znormalizowanyTyp == "2" || znormalizowanyTyp == "fz" || znormalizowanyTyp == "fakturazakupu")
                                    doc.Type = EDocumentType.PurchaseInvoice;
                                else if (znormalizowanyTyp == "purchaseinvoicerr" || znormalizowanyTyp == "rr" || znormalizowanyTyp == "21" || znormalizowanyTyp == "fz rr" || znormalizowanyTyp == "fakturarr")
                                    doc.Type = EDocumentType.PurchaseInvoiceRR;
                                else if (znormalizowanyTyp == "receipt" || znormalizowanyTyp == "5" || znormalizowanyTyp == "pa" || znormalizowanyTyp == "paragon" || znormalizowanyTyp == "pai")
                                    doc.Type = EDocumentType.Receipt;
                                else if (znormalizowanyTyp == "order" || znormalizowanyTyp == "3" || znormalizowanyTyp == "zk" || znormalizowanyTyp == "zamowienie" || znormalizowanyTyp == "zam" || znormalizowanyTyp == "zamówienie")
                                    doc.Type = EDocumentType.Order;
                                else if (znormalizowanyTyp == "ordertosupplier" || znormalizowanyTyp == "4" || znormalizowanyTyp == "zd" || znormalizowanyTyp == "zamowieniedodostawcy")
                                    doc.Type = EDocumentType.OrderToSupplier;
                                else if (znormalizowanyTyp == "proforma" || znormalizowanyTyp == "pro forma" || znormalizowanyTyp == "8" || znormalizowanyTyp == "fp")
                                    doc.Type = EDocumentType.Proforma;
                                else if (znormalizowanyTyp == "grn" || znormalizowanyTyp == "goodsreceivednote" || znormalizowanyTyp == "7" || znormalizowanyTyp == "pz")
                                    doc.Type = EDocumentType.GRN;
                                else if (znormalizowanyTyp == "ci" || znormalizowanyTyp == "sci" || znormalizowanyTyp == "stockissueconfirm" || znormalizowanyTyp == "6" || znormalizowanyTyp == "wz")
                                    doc.Type = EDocumentType.CI;
                                else if (znormalizowanyTyp == "io" || znormalizowanyTyp == "internaloutbound" || znormalizowanyTyp == "rw" || znormalizowanyTyp == "11")
                                    doc.Type = EDocumentType.IO;
                                else if (znormalizowanyTyp == "ii" || znormalizowanyTyp == "internalinbound" || znormalizowanyTyp == "pw" || znormalizowanyTyp == "12")
                                    doc.Type = EDocumentType.II;
                            }
                        }
                    }
                    catch (Exception)
                    {
                        //Brak kolumny to brak informacji o typie dokumentu.
                    }

                    // Number is only updated when the cell parses as an int. For example, "12"
                    // stores 12, while "FV/12" fails TryParse and leaves the previous Number
                    // untouched, with no error.
                    try
                    {
                        if (dTable.Columns.IndexOf("Number") >= 0)
                        {
                            if (int.TryParse(dTable.Rows[i]["Number"]?.ToString(), out int numberVar))
                                doc.Number = numberVar;
                        }
                    }
                    catch (Exception)
                    {
                        //Brak kolumny to brak informacji o Number dokumentu.
                    }

                    try
                    {
                        // NumberFull is kept as text exactly as read, not trimmed or parsed, so it
                        // can carry the whole formatted number that Number cannot hold.
                        if (dTable.Columns.IndexOf("NumberFull") >= 0)
                        {
                            string numberVar = dTable.Rows[i]["NumberFull"]?.ToString();
                            if (!string.IsNullOrWhiteSpace(numberVar))
                                doc.NumberFull = numberVar;
                        }
                    }
                    catch (Exception)
                    {
                        //Brak kolumny to brak informacji o NumberFull dokumentu.
                    }

                    try
                    {
                        // The external number follows the same rule: a non-blank cell overwrites,
                        // and a blank cell keeps the earlier row's value.
                        if (dTable.Columns.IndexOf("NumberExternal") >= 0)
                        {
                            string numberVar = dTable.Rows[i]["NumberExternal"]?.ToString();
                            if (!string.IsNullOrWhiteSpace(numberVar))
                                doc.NumberExternal = numberVar;
                        }
                    }
                    catch (Exception)
                    {
                        //Brak kolumny to brak informacji o NumberExternal dokumentu.
                    }

                    try
                    {
                        // The VAT transaction type is converted from text by
                        // GetTransakcjaHandlowa. Whatever it returns replaces the earlier value
                        // whenever the cell is non-blank.
                        if (dTable.Columns.IndexOf("VatTransactionType") >= 0)
                        {
                            string typ = dTable.Rows[i]["VatTransactionType"]?.ToString();
                            if (!string.IsNullOrWhiteSpace(typ))
                            {
                                doc.VatTransactionType = GetTransakcjaHandlowa(typ);
                            }
                        }
                    }
                    catch (Exception)
                    {
                        //Brak kolumny to brak informacji o VatTransactionType dokumentu.
                    }

                    try
                    {
                        // This block runs after VatTransactionType, so within the same row a true
                        // VAT_OSS flag overrides whatever the VatTransactionType column selected.
                        if (dTable.Columns.IndexOf("VAT_OSS") >= 0)
                        {
                            string val = dTable.Rows[i]["VAT_OSS"]?.ToString();
                            if (!string.IsNullOrWhiteSpace(val))
                            {
                                // Unlike most fields, the flag is trimmed and lowercased before
                                // comparison. For example, " Tak " becomes "tak" and counts as
                                // true.
                                val = val.Trim().ToLower();

                                // Only the listed truthy spellings have an effect. "0", "false" or
                                // any other text leaves VatTransactionType unchanged rather than
                                // resetting it.
                                if (val == "1" || val == "true" || val == "tak" || val == "yes" || val == "y" || val == "t")
                                    doc.VatTransactionType = EDocumentVatTransactionType.ServicesAndSaleOfGoodsViaOSS;
                            }
                        }
                    }
                    catch (Exception)
                    {
                        //Brak kolumny to brak informacji o transakcji VAT_OSS.
                    }

                    try
                    {
                        // The OSS start country is copied as text without validation; a blank cell
                        // keeps the previous value.
                        if (dTable.Columns.IndexOf("VAT_OSS_ShippingStartCountry") >= 0)
                        {
                            string ossShipping = dTable.Rows[i]["VAT_OSS_ShippingStartCountry"]?.ToString();
                            if (!string.IsNullOrWhiteSpace(ossShipping))
                            {
                                doc.VAT_OSS_ShippingStartCountry = ossShipping;
                            }
                        }
                    }
                    catch (Exception)
                    {
                        //Brak kolumny to brak informacji o transakcji VAT_OSS_ShippingStartCountry.
                    }

                    try
                    {
                        // The OSS delivery country is read the same way as the start country,
                        // independently of the VAT_OSS flag.
                        if (dTable.Columns.IndexOf("VAT_OSS_ShippingDeliveryCountry") >= 0)
                        {
                            string ossShipping = dTable.Rows[i]["VAT_OSS_ShippingDeliveryCountry"]?.ToString();
                            if (!string.IsNullOrWhiteSpace(ossShipping))
                            {
                                doc.VAT_OSS_ShippingDeliveryCountry = ossShipping;
                            }
                        }
                    }
                    catch (Exception)
                    {
                        //Brak kolumny to brak informacji o transakcji VAT_OSS_ShippingDeliveryCountry.
                    }

                    try
                    {
                        // Free-text OSS information is stored only when non-blank. It is not tied
                        // to the flag, so it is kept even if VAT_OSS is absent.
                        if (dTable.Columns.IndexOf("VAT_OSS_AdditionalInformation") >= 0)
                        {
                            string ossShipping = dTable.Rows[i]["VAT_OSS_AdditionalInformation"]?.ToString();
                            if (!string.IsNullOrWhiteSpace(ossShipping))
                            {
                                doc.VAT_OSS_AdditionalInformation = ossShipping;
                            }
                        }
                    }
                    catch (Exception)
                    {
                        //Brak kolumny to brak informacji o transakcji VAT_OSS_AdditionalInformation.
                    }


                    try
                    {
                        // Subtitle, like the plain text header fields that follow, is copied
                        // verbatim when the cell has non-whitespace content.
                        if (dTable.Columns.IndexOf("Subtitle") >= 0)
                        {
                            string param = dTable.Rows[i]["Subtitle"]?.ToString();
                            if (!string.IsNullOrWhiteSpace(param))
                                doc.Subtitle = param;
                        }
                    }
                    catch (Exception)
                    {
                        //Brak kolumny to brak informacji o Subtitle dokumentu.
                    }

                    try
                    {
                        // Category is stored as the raw cell text; no lookup or mapping happens
                        // here.
                        if (dTable.Columns.IndexOf("Category") >= 0)
                        {
                            string param = dTable.Rows[i]["Category"]?.ToString();
                            if (!string.IsNullOrWhiteSpace(param))
                                doc.Category = param;
                        }
                    }
                    catch (Exception)
                    {
                        //Brak kolumny to brak informacji o Category dokumentu.
                    }

                    try
                    {
                        // The warehouse is passed through as text; a blank cell does not clear a
                        // value set by an earlier row.
                        if (dTable.Columns.IndexOf("Warehouse") >= 0)
                        {
                            string param = dTable.Rows[i]["Warehouse"]?.ToString();
                            if (!string.IsNullOrWhiteSpace(param))
                                doc.Warehouse = param;
                        }
                    }
                    catch (Exception)
                    {
                        //Brak kolumny to brak informacji o Warehouse dokumentu.
                    }

                    try
                    {
                        // CreationDate is stored as the cell's string form without date parsing,
                        // so its format is whatever the DataTable cell converts to.
                        if (dTable.Columns.IndexOf("CreationDate") >= 0)
                        {
                            string param = dTable.Rows[i]["CreationDate"]?.ToString();
                            if (!string.IsNullOrWhiteSpace(param))
                                doc.CreationDate = param;
                        }
                    }
                    catch (Exception)
                    {
                        //Brak kolumny to brak informacji o CreationDate dokumentu.
                    }

                    try
                    {
                        // DeliveryDate is also kept as a string, unlike ExpirationDate and
                        // KSeF_Date below, which are parsed into dates.
                        if (dTable.Columns.IndexOf("DeliveryDate") >= 0)
                        {
                            string param = dTable.Rows[i]["DeliveryDate"]?.ToString();
                            if (!string.IsNullOrWhiteSpace(param))
                                doc.DeliveryDate = param;
                        }
                    }
                    catch (Exception)
                    {
                        //Brak kolumny to brak informacji o DeliveryDate dokumentu.
                    }

                    try
                    {
                        // The currency is copied as text; no code validation is done here.
                        if (dTable.Columns.IndexOf("Currency") >= 0)
                        {
                            string param = dTable.Rows[i]["Currency"]?.ToString();
                            if (!string.IsNullOrWhiteSpace(param))
                                doc.Currency = param;
                        }
                    }
                    catch (Exception)
                    {
                        //Brak kolumny to brak informacji o Currency dokumentu.
                    }

                    try
                    {
                        // The column name CurrencyRate differs from the target property
                        // CurrencyExchangeRate. The nullable decimal helper performs the
                        // conversion, and any exception from it is swallowed by this block's
                        // catch.
                        if (dTable.Columns.IndexOf("CurrencyRate") >= 0)
                        {
                            string param = dTable.Rows[i]["CurrencyRate"]?.ToString();
                            if (!string.IsNullOrWhiteSpace(param))
                                doc.CurrencyExchangeRate = PobierzDecimalNullable(param);
                        }
                    }
                    catch (Exception)
                    {
                        //Brak kolumny to brak informacji o CurrencyRate dokumentu.
                    }

                    try
                    {
                        // The payment method is kept by name; mapping it to a payment type is not
                        // done here.
                        if (dTable.Columns.IndexOf("PaymentTypeName") >= 0)
                        {
                            string param = dTable.Rows[i]["PaymentTypeName"]?.ToString();
                            if (!string.IsNullOrWhiteSpace(param))
                                doc.PaymentTypeName = param;
                        }
                    }
                    catch (Exception)
                    {
                        //Brak kolumny to brak informacji o PaymentTypeName dokumentu.
                    }

                    try
                    {
                        // The payment due date stays a string, the same as the other header dates
                        // stored as text.
                        if (dTable.Columns.IndexOf("PaymentDueDate") >= 0)
                        {
                            string param = dTable.Rows[i]["PaymentDueDate"]?.ToString();
                            if (!string.IsNullOrWhiteSpace(param))
                                doc.PaymentDueDate = param;
                        }
                    }
                    catch (Exception)
                    {
                        //Brak kolumny to brak informacji o PaymentDueDate dokumentu.
                    }

                    try
                    {
                        // The document-level Description is read from the "Description" column.
                        // Item descriptions come from "ItemDescription" instead, so the two never
                        // mix.
                        if (dTable.Columns.IndexOf("Description") >= 0)
                        {
                            string param = dTable.Rows[i]["Description"]?.ToString();
                            if (!string.IsNullOrWhiteSpace(param))
                                doc.Description = param;
                        }
                    }
                    catch (Exception)
                    {
                        //Brak kolumny to brak informacji o Description dokumentu.
                    }

                    try
                    {
                        // Carrier writes into the Shipping object created before the loop, so
                        // there is no null check here.
                        if (dTable.Columns.IndexOf("Carrier") >= 0)
                        {
                            string val = dTable.Rows[i]["Carrier"]?.ToString();
                            if (!string.IsNullOrWhiteSpace(val))
                                doc.Shipping.Carrier = val;
                        }
                    }
                    catch (Exception)
                    {
                        //Brak kolumny to brak informacji o Carrier dokumentu.
                    }

                    try
                    {
                        // The tracking code column "CarrierTrackingCode" maps to
                        // Shipping.TrackingCode.
                        if (dTable.Columns.IndexOf("CarrierTrackingCode") >= 0)
                        {
                            string val = dTable.Rows[i]["CarrierTrackingCode"]?.ToString();
                            if (!string.IsNullOrWhiteSpace(val))
                                doc.Shipping.TrackingCode = val;
                        }
                    }
                    catch (Exception)
                    {
                        //Brak kolumny to brak informacji o CarrierTrackingCode dokumentu.
                    }

                    try
                    {
                        // This block writes into doc.Summary, which this method never creates, so
                        // it relies on the document already holding one. A parse failure in
                        // PobierzDecimal is caught here and leaves Subtotal as it was.
                        if (dTable.Columns.IndexOf("Summary_Subtotal") >= 0)
                        {
                            string val = dTable.Rows[i]["Summary_Subtotal"]?.ToString();
                            if (!string.IsNullOrWhiteSpace(val))
                                doc.Summary.Subtotal = PobierzDecimal(val, "Summary_Subtotal");
                        }
                    }
                    catch (Exception)
                    {
                        //Brak kolumny to brak informacji o Summary_Subtotal dokumentu.
                    }

                    try
                    {
                        // The gross total follows the same rule as Subtotal. It is taken as given
                        // and not compared with the item amounts.
                        if (dTable.Columns.IndexOf("Summary_TotalWithTax") >= 0)
                        {
                            string val = dTable.Rows[i]["Summary_TotalWithTax"]?.ToString();
                            if (!string.IsNullOrWhiteSpace(val))
                                doc.Summary.TotalWithTax = PobierzDecimal(val, "Summary_TotalWithTax");
                        }
                    }
                    catch (Exception)
                    {
                        //Brak kolumny to brak informacji o Summary_TotalWithTax dokumentu.
                    }
                    #endregion

                    #region Buyer
                    // Buyer fields are read column by column from "Buyer_" names, instead of
                    // through the prefix helper used for Recipient and Payer. Each non-blank cell
                    // overwrites one property of doc.Buyer.
                    try
                    {
                        if (dTable.Columns.IndexOf("Buyer_CompanyName") >= 0)
                        {
                            string val = dTable.Rows[i]["Buyer_CompanyName"]?.ToString();
                            if (!string.IsNullOrWhiteSpace(val))
                                doc.Buyer.CompanyName = val;
                        }
                    }
                    catch (Exception)
                    {
                        //Brak kolumny to brak informacji o Buyer_CompanyName dokumentu.
                    }

                    try
                    {
                        // The tax ID is stored as text, so leading zeros and separators are kept
                        // as typed.
                        if (dTable.Columns.IndexOf("Buyer_TaxID") >= 0)
                        {
                            string val = dTable.Rows[i]["Buyer_TaxID"]?.ToString();
                            if (!string.IsNullOrWhiteSpace(val))
                                doc.Buyer.TaxID = val;
                        }
                    }
                    catch (Exception)
                    {
                        //Brak kolumny to brak informacji o Buyer_TaxID dokumentu.
                    }

                    try
                    {
                        // PESEL is read separately from TaxID; both can be set on the same buyer.
                        if (dTable.Columns.IndexOf("Buyer_PESEL") >= 0)
                        {
                            string val = dTable.Rows[i]["Buyer_PESEL"]?.ToString();
                            if (!string.IsNullOrWhiteSpace(val))
                                doc.Buyer.PESEL = val;
                        }
                    }
                    catch (Exception)
                    {
                        //Brak kolumny to brak informacji o Buyer_PESEL dokumentu.
                    }

                    try
                    {
                        // The buyer reference is stored only when non-blank, like the other buyer
                        // fields.
                        if (dTable.Columns.IndexOf("Buyer_Reference") >= 0)
                        {
                            string val = dTable.Rows[i]["Buyer_Reference"]?.ToString();
                            if (!string.IsNullOrWhiteSpace(val))
                                doc.Buyer.Reference = val;
                        }
                    }
                    catch (Exception)
                    {
                        //Brak kolumny to brak informacji o Buyer_Reference dokumentu.
                    }

                    try
                    {
                        // Street and street number are separate columns and separate properties;
                        // neither is derived from the other.
                        if (dTable.Columns.IndexOf("Buyer_Street") >= 0)
                        {
                            string val = dTable.Rows[i]["Buyer_Street"]?.ToString();
                            if (!string.IsNullOrWhiteSpace(val))
                                doc.Buyer.Street = val;
                        }
                    }
                    catch (Exception)
                    {
                        //Brak kolumny to brak informacji o Buyer_Street dokumentu.
                    }

                    try
                    {
                        // The street number is kept as text, so values with letters or slashes
                        // pass through unchanged.
                        if (dTable.Columns.IndexOf("Buyer_StreetNumber") >= 0)
                        {
                            string val = dTable.Rows[i]["Buyer_StreetNumber"]?.ToString();
                            if (!string.IsNullOrWhiteSpace(val))
                                doc.Buyer.StreetNumber = val;
                        }
                    }
                    catch (Exception)
                    {
                        //Brak kolumny to brak informacji o Buyer_StreetNumber dokumentu.
                    }

                    try
                    {
                        // The city is copied verbatim.
                        if (dTable.Columns.IndexOf("Buyer_City") >= 0)
                        {
                            string val = dTable.Rows[i]["Buyer_City"]?.ToString();
                            if (!string.IsNullOrWhiteSpace(val))
                                doc.Buyer.City = val;
                        }
                    }
                    catch (Exception)
                    {
                        //Brak kolumny to brak informacji o Buyer_City dokumentu.
                    }

                    try
                    {
                        // The post code is kept as a string, so a leading zero survives.
                        if (dTable.Columns.IndexOf("Buyer_PostCode") >= 0)
                        {
                            string val = dTable.Rows[i]["Buyer_PostCode"]?.ToString();
                            if (!string.IsNullOrWhiteSpace(val))
                                doc.Buyer.PostCode = val;
                        }
                    }
                    catch (Exception)
                    {
                        //Brak kolumny to brak informacji o Buyer_PostCode dokumentu.
                    }

                    try
                    {
                        // The buyer country is text and is not checked against the OSS country
                        // columns.
                        if (dTable.Columns.IndexOf("Buyer_Country") >= 0)
                        {
                            string val = dTable.Rows[i]["Buyer_Country"]?.ToString();
                            if (!string.IsNullOrWhiteSpace(val))
                                doc.Buyer.Country = val;
                        }
                    }
                    catch (Exception)
                    {
                        //Brak kolumny to brak informacji o Buyer_Country dokumentu.
                    }

                    try
                    {
                        // The email is not validated here.
                        if (dTable.Columns.IndexOf("Buyer_Email") >= 0)
                        {
                            string val = dTable.Rows[i]["Buyer_Email"]?.ToString();
                            if (!string.IsNullOrWhiteSpace(val))
                                doc.Buyer.Email = val;
                        }
                    }
                    catch (Exception)
                    {
                        //Brak kolumny to brak informacji o Buyer_Email dokumentu.
                    }

                    try
                    {
                        // The phone number is copied as text. This is the last buyer column; the
                        // buyer later becomes null if IsEmpty reports true.
                        if (dTable.Columns.IndexOf("Buyer_Phone") >= 0)
                        {
                            string val = dTable.Rows[i]["Buyer_Phone"]?.ToString();
                            if (!string.IsNullOrWhiteSpace(val))
                                doc.Buyer.Phone = val;
                        }
                    }
                    catch (Exception)
                    {
                        //Brak kolumny to brak informacji o Buyer_Phone dokumentu.
                    }
                    #endregion

                    #region DeliveryAddress

                    // DeliveryAddress reads a smaller set of columns than Buyer and Seller, with
                    // no PESEL or Reference. Unlike the other parties, it is never nulled after
                    // the loop.
                    try
                    {
                        if (dTable.Columns.IndexOf("DeliveryAddress_CompanyName") >= 0)
                        {
                            string val = dTable.Rows[i]["DeliveryAddress_CompanyName"]?.ToString();
                            if (!string.IsNullOrWhiteSpace(val))
                                doc.DeliveryAddress.CompanyName = val;
                        }
                    }
                    catch (Exception)
                    {
                        //Brak kolumny to brak informacji o DeliveryAddress_CompanyName dokumentu.
                    }

                    try
                    {
                        // The delivery tax ID is stored only when the cell is non-blank.
                        if (dTable.Columns.IndexOf("DeliveryAddress_TaxID") >= 0)
                        {
                            string val = dTable.Rows[i]["DeliveryAddress_TaxID"]?.ToString();
                            if (!string.IsNullOrWhiteSpace(val))
                                doc.DeliveryAddress.TaxID = val;
                        }
                    }
                    catch (Exception)
                    {
                        //Brak kolumny to brak informacji o DeliveryAddress_TaxID dokumentu.
                    }

                    try
                    {
                        // The delivery street is copied verbatim.
                        if (dTable.Columns.IndexOf("DeliveryAddress_Street") >= 0)
                        {
                            string val = dTable.Rows[i]["DeliveryAddress_Street"]?.ToString();
                            if (!string.IsNullOrWhiteSpace(val))
                                doc.DeliveryAddress.Street = val;
                        }
                    }
                    catch (Exception)
                    {
                        //Brak kolumny to brak informacji o DeliveryAddress_Street dokumentu.
                    }

                    try
                    {
                        // The delivery street number is kept as text.
                        if (dTable.Columns.IndexOf("DeliveryAddress_StreetNumber") >= 0)
                        {
                            string val = dTable.Rows[i]["DeliveryAddress_StreetNumber"]?.ToString();
                            if (!string.IsNullOrWhiteSpace(val))
                                doc.DeliveryAddress.StreetNumber = val;
                        }
                    }
                    catch (Exception)
                    {
                        //Brak kolumny to brak informacji o DeliveryAddress_StreetNumber dokumentu.
                    }

                    try
                    {
                        // The delivery city is copied verbatim.
                        if (dTable.Columns.IndexOf("DeliveryAddress_City") >= 0)
                        {
                            string val = dTable.Rows[i]["DeliveryAddress_City"]?.ToString();
                            if (!string.IsNullOrWhiteSpace(val))
                                doc.DeliveryAddress.City = val;
                        }
                    }
                    catch (Exception)
                    {
                        //Brak kolumny to brak informacji o DeliveryAddress_City dokumentu.
                    }

                    try
                    {
                        // The delivery post code is kept as a string.
                        if (dTable.Columns.IndexOf("DeliveryAddress_PostCode") >= 0)
                        {
                            string val = dTable.Rows[i]["DeliveryAddress_PostCode"]?.ToString();
                            if (!string.IsNullOrWhiteSpace(val))
                                doc.DeliveryAddress.PostCode = val;
                        }
                    }
                    catch (Exception)
                    {
                        //Brak kolumny to brak informacji o DeliveryAddress_PostCode dokumentu.
                    }

                    try
                    {
                        // The delivery country is copied as text.
                        if (dTable.Columns.IndexOf("DeliveryAddress_Country") >= 0)
                        {
                            string val = dTable.Rows[i]["DeliveryAddress_Country"]?.ToString();
                            if (!string.IsNullOrWhiteSpace(val))
                                doc.DeliveryAddress.Country = val;
                        }
                    }
                    catch (Exception)
                    {
                        //Brak kolumny to brak informacji o DeliveryAddress_Country dokumentu.
                    }

                    try
                    {
                        // The delivery email is copied without checks.
                        if (dTable.Columns.IndexOf("DeliveryAddress_Email") >= 0)
                        {
                            string val = dTable.Rows[i]["DeliveryAddress_Email"]?.ToString();
                            if (!string.IsNullOrWhiteSpace(val))
                                doc.DeliveryAddress.Email = val;
                        }
                    }
                    catch (Exception)
                    {
                        //Brak kolumny to brak informacji o DeliveryAddress_Email dokumentu.
                    }

                    try
                    {
                        // The delivery phone is the last delivery column.
                        if (dTable.Columns.IndexOf("DeliveryAddress_Phone") >= 0)
                        {
                            string val = dTable.Rows[i]["DeliveryAddress_Phone"]?.ToString();
                            if (!string.IsNullOrWhiteSpace(val))
                                doc.DeliveryAddress.Phone = val;
                        }
                    }
                    catch (Exception)
                    {
                        //Brak kolumny to brak informacji o DeliveryAddress_Phone dokumentu.
                    }
                    #endregion

                    // Payer goes through the same prefix helper as Recipient. It sits between the
                    // delivery and seller blocks and has no local catch, so a failure here skips
                    // Seller, the item and KSeF for this row.
                    WczytajAdresZKolumn(dTable, dTable.Rows[i], "Payer_", doc.Payer);

                    #region Seller
                    // Seller columns mirror the Buyer set one for one, with a "Seller_" prefix,
                    // and write into doc.Seller.
                    try
                    {
                        if (dTable.Columns.IndexOf("Seller_CompanyName") >= 0)
                        {
                            string val = dTable.Rows[i]["Seller_CompanyName"]?.ToString();
                            if (!string.IsNullOrWhiteSpace(val))
                                doc.Seller.CompanyName = val;
                        }
                    }
                    catch (Exception)
                    {
                        //Brak kolumny to brak informacji o Seller_CompanyName dokumentu.
                    }

                    try
                    {
                        // The seller tax ID is stored as text.
                        if (dTable.Columns.IndexOf("Seller_TaxID") >= 0)
                        {
                            string val = dTable.Rows[i]["Seller_TaxID"]?.ToString();
                            if (!string.IsNullOrWhiteSpace(val))
                                doc.Seller.TaxID = val;
                        }
                    }
                    catch (Exception)
                    {
                        //Brak kolumny to brak informacji o Seller_TaxID dokumentu.
                    }

                    try
                    {
                        // The seller PESEL is read independently of the tax ID.
                        if (dTable.Columns.IndexOf("Seller_PESEL") >= 0)
                        {
                            string val = dTable.Rows[i]["Seller_PESEL"]?.ToString();
                            if (!string.IsNullOrWhiteSpace(val))
                                doc.Seller.PESEL = val;
                        }
                    }
                    catch (Exception)
                    {
                        //Brak kolumny to brak informacji o Seller_PESEL dokumentu.
                    }

                    try
                    {
                        // The seller reference is written only when non-blank.
                        if (dTable.Columns.IndexOf("Seller_Reference") >= 0)
                        {
                            string val = dTable.Rows[i]["Seller_Reference"]?.ToString();
                            if (!string.IsNullOrWhiteSpace(val))
                                doc.Seller.Reference = val;
                        }
                    }
                    catch (Exception)
                    {
                        //Brak kolumny to brak informacji o Seller_Reference dokumentu.
                    }

                    try
                    {
                        // The seller street is copied verbatim.
                        if (dTable.Columns.IndexOf("Seller_Street") >= 0)
                        {
                            string val = dTable.Rows[i]["Seller_Street"]?.ToString();
                            if (!string.IsNullOrWhiteSpace(val))
                                doc.Seller.Street = val;
                        }
                    }
                    catch (Exception)
                    {
                        //Brak kolumny to brak informacji o Seller_Street dokumentu.
                    }

                    try
                    {
                        // The seller street number is kept as text.
                        if (dTable.Columns.IndexOf("Seller_StreetNumber") >= 0)
                        {
                            string val = dTable.Rows[i]["Seller_StreetNumber"]?.ToString();
                            if (!string.IsNullOrWhiteSpace(val))
                                doc.Seller.StreetNumber = val;
                        }
                    }
                    catch (Exception)
                    {
                        //Brak kolumny to brak informacji o Seller_StreetNumber dokumentu.
                    }

                    try
                    {
                        // The seller city is copied verbatim.
                        if (dTable.Columns.IndexOf("Seller_City") >= 0)
                        {
                            string val = dTable.Rows[i]["Seller_City"]?.ToString();
                            if (!string.IsNullOrWhiteSpace(val))
                                doc.Seller.City = val;
                        }
                    }
                    catch (Exception)
                    {
                        //Brak kolumny to brak informacji o Seller_City dokumentu.
                    }

                    try
                    {
                        // The seller post code is kept as a string.
                        if (dTable.Columns.IndexOf("Seller_PostCode") >= 0)
                        {
                            string val = dTable.Rows[i]["Seller_PostCode"]?.ToString();
                            if (!string.IsNullOrWhiteSpace(val))
                                doc.Seller.PostCode = val;
                        }
                    }
                    catch (Exception)
                    {
                        //Brak kolumny to brak informacji o Seller_PostCode dokumentu.
                    }

                    try
                    {
                        // The seller country is copied as text.
                        if (dTable.Columns.IndexOf("Seller_Country") >= 0)
                        {
                            string val = dTable.Rows[i]["Seller_Country"]?.ToString();
                            if (!string.IsNullOrWhiteSpace(val))
                                doc.Seller.Country = val;
                        }
                    }
                    catch (Exception)
                    {
                        //Brak kolumny to brak informacji o Seller_Country dokumentu.
                    }

                    try
                    {
                        // The seller email is copied without checks.
                        if (dTable.Columns.IndexOf("Seller_Email") >= 0)
                        {
                            string val = dTable.Rows[i]["Seller_Email"]?.ToString();
                            if (!string.IsNullOrWhiteSpace(val))
                                doc.Seller.Email = val;
                        }
                    }
                    catch (Exception)
                    {
                        //Brak kolumny to brak informacji o Seller_Email dokumentu.
                    }

                    try
                    {
                        // The seller phone is the last seller column; the seller is nulled after
                        // the loop if it stays empty.
                        if (dTable.Columns.IndexOf("Seller_Phone") >= 0)
                        {
                            string val = dTable.Rows[i]["Seller_Phone"]?.ToString();
                            if (!string.IsNullOrWhiteSpace(val))
                                doc.Seller.Phone = val;
                        }
                    }
                    catch (Exception)
                    {
                        //Brak kolumny to brak informacji o Seller_Phone dokumentu.
                    }
                    #endregion

                    #region Pozycja dokumentu

                    // Item values are held in locals that are re-declared for every row, so unlike
                    // the header fields, nothing carries over from a previous row into this row's
                    // item.
                    string code = null;
                    string ean = null;
                    string name = null;
                    string unitOfMeasurement = null;
                    // Quantity defaults to "1", so a sheet without a Quantity column yields one
                    // unit per row. If the column exists, the cell text replaces the default even
                    // when it is empty.
                    string quantity = "1";
                    string unitPrice = null;
                    string unitPriceWithTax = null;
                    string taxRate = null;
                    string taxCode = null;
                    string amount = null;
                    string amountWithTax = null;
                    string type = null;
                    string description = null;
                    string codeCN = null;
                    string codeGTU = null;
                    string pkwiu = null;
                    string sn = null;
                    string snd = null;
                    DateTime? expDate = null;
                    bool? isOneTimeService = null;

                    #region Pozycja wiersza dokumentu

                    // Item columns are read raw, without the whitespace filter used for header
                    // fields, so an empty cell yields an empty string rather than null.
                    try
                    {
                        if (dTable.Columns.IndexOf("SKU") >= 0)
                        {
                            code = dTable.Rows[i]["SKU"]?.ToString();
                        }
                    }
                    catch (Exception)
                    {
                        //Brak kolumny to brak informacji o SKU.
                    }

                    try
                    {
                        // EAN is kept as text, so leading zeros are not lost.
                        if (dTable.Columns.IndexOf("EAN") >= 0)
                        {
                            ean = dTable.Rows[i]["EAN"]?.ToString();
                        }
                    }
                    catch (Exception)
                    {
                        //Brak kolumny to brak informacji o EAN.
                    }

                    try
                    {
                        // The CN code is passed through as text.
                        if (dTable.Columns.IndexOf("CodeCN") >= 0)
                        {
                            codeCN = dTable.Rows[i]["CodeCN"]?.ToString();
                        }
                    }
                    catch (Exception)
                    {
                        //Brak kolumny to brak informacji o CodeCN.
                    }

                    try
                    {
                        // The GTU code is passed through as text.
                        if (dTable.Columns.IndexOf("CodeGTU") >= 0)
                        {
                            codeGTU = dTable.Rows[i]["CodeGTU"]?.ToString();
                        }
                    }
                    catch (Exception)
                    {
                        //Brak kolumny to brak informacji o CodeGTU.
                    }

                    try
                    {
                        // PKWiU is passed through as text.
                        if (dTable.Columns.IndexOf("PKWiU") >= 0)
                        {
                            pkwiu = dTable.Rows[i]["PKWiU"]?.ToString();
                        }
                    }
                    catch (Exception)
                    {
                        //Brak kolumny to brak informacji o PKWiU.
                    }

                    try
                    {
                        // The item name comes from "Name". There is no separate header name
                        // column, so the two cannot collide.
                        if (dTable.Columns.IndexOf("Name") >= 0)
                        {
                            name = dTable.Rows[i]["Name"]?.ToString();
                        }
                    }
                    catch (Exception)
                    {
                        //Brak kolumny to brak informacji o Name.
                    }

                    try
                    {
                        // The unit of measure is copied as text.
                        if (dTable.Columns.IndexOf("UnitOfMeasure") >= 0)
                        {
                            unitOfMeasurement = dTable.Rows[i]["UnitOfMeasure"]?.ToString();
                        }
                    }
                    catch (Exception)
                    {
                        //Brak kolumny to brak informacji o UnitOfMeasure.
                    }

                    try
                    {
                        // The cell text replaces the "1" default. It is parsed later in the item
                        // initializer, outside any field-level catch.
                        if (dTable.Columns.IndexOf("Quantity") >= 0)
                        {
                            quantity = dTable.Rows[i]["Quantity"]?.ToString();
                        }
                    }
                    catch (Exception)
                    {
                        //Brak kolumny to brak informacji o Quantity.
                    }

                    try
                    {
                        if (dTable.Columns.IndexOf("UnitPrice") >= 0)
                        {
                            // The net unit price is kept as text here. It is parsed only after the
                            // item has been added, and only if non-blank.
                            unitPrice = dTable.Rows[i]["UnitPrice"]?.ToString();
                        }
                    }
                    catch (Exception)
                    {
                        //Brak kolumny to brak informacji o UnitPrice.
                    }

                    try
                    {
                        if (dTable.Columns.IndexOf("UnitPriceWithTax") >= 0)
                        {
                            // The gross unit price is held the same way as the net price.
                            unitPriceWithTax = dTable.Rows[i]["UnitPriceWithTax"]?.ToString();
                        }
                    }
                    catch (Exception)
                    {
                        //Brak kolumny to brak informacji o UnitPriceWithTax.
                    }

                    try
                    {
                        if (dTable.Columns.IndexOf("TaxRate") >= 0)
                        {
                            // TaxRate feeds the item's TaxCode property in the initializer; it is
                            // not stored in a separate rate field.
                            taxRate = dTable.Rows[i]["TaxRate"]?.ToString();
                        }
                    }
                    catch (Exception)
                    {
                        //Brak kolumny to brak informacji o TaxRate.
                    }

                    try
                    {
                        if (dTable.Columns.IndexOf("TaxCode") >= 0)
                        {
                            // TaxCode is read separately so that it can override the TaxRate value
                            // after the item is created.
                            taxCode = dTable.Rows[i]["TaxCode"]?.ToString();
                        }
                    }
                    catch (Exception)
                    {
                        //Brak kolumny to brak informacji o TaxCode.
                    }

                    try
                    {
                        if (dTable.Columns.IndexOf("Amount") >= 0)
                        {
                            // The net line amount is kept as text until after the item has been
                            // added.
                            amount = dTable.Rows[i]["Amount"]?.ToString();
                        }
                    }
                    catch (Exception)
                    {
                        //Brak kolumny to brak informacji o Amount.
                    }

                    try
                    {
                        if (dTable.Columns.IndexOf("AmountWithTax") >= 0)
                        {
                            // The gross line amount is kept as text until after the item has been
                            // added.
                            amountWithTax = dTable.Rows[i]["AmountWithTax"]?.ToString();
                        }
                    }
                    catch (Exception)
                    {
                        //Brak kolumny to brak informacji o AmountWithTax.
                    }

                    try
                    {
                        if (dTable.Columns.IndexOf("ItemType") >= 0)
                        {
                            // The item type text is mapped to an enum only after the item has been
                            // added.
                            type = dTable.Rows[i]["ItemType"]?.ToString();
                        }
                    }
                    catch (Exception)
                    {
                        //Brak kolumny to brak informacji o ItemType.
                    }

                    try
                    {
                        if (dTable.Columns.IndexOf("ItemDescription") >= 0)
                        {
                            // The item description comes from "ItemDescription", distinct from the
                            // document's "Description".
                            description = dTable.Rows[i]["ItemDescription"]?.ToString();
                        }
                    }
                    catch (Exception)
                    {
                        //Brak kolumny to brak informacji o ItemDescription.
                    }

                    try
                    {
                        if (dTable.Columns.IndexOf("SerialNumber") >= 0)
                        {
                            // The serial number is stored as text on the item.
                            sn = dTable.Rows[i]["SerialNumber"]?.ToString();
                        }
                    }
                    catch (Exception)
                    {
                        //Brak kolumny to brak informacji o SerialNumber.
                    }

                    try
                    {
                        if (dTable.Columns.IndexOf("SeriesDescription") >= 0)
                        {
                            // The series description is stored alongside the serial number.
                            snd = dTable.Rows[i]["SeriesDescription"]?.ToString();
                        }
                    }
                    catch (Exception)
                    {
                        //Brak kolumny to brak informacji o SeriesDescription.
                    }

                    try
                    {
                        if (dTable.Columns.IndexOf("ExpirationDate") >= 0)
                        {
                            // IsNullOrEmpty, not IsNullOrWhiteSpace, is used here, so a cell of
                            // spaces still reaches PobierzDate. Any failure is caught here and
                            // leaves expDate null.
                            string val = dTable.Rows[i]["ExpirationDate"]?.ToString();
                            if (!string.IsNullOrEmpty(val))
                                expDate = Funkcje.PobierzDate(val);
                        }
                    }
                    catch (Exception)
                    {
                        //Brak kolumny to brak informacji o ExpirationDate.
                    }

                    try
                    {
                        if (dTable.Columns.IndexOf("IsOneTimeService") >= 0)
                        {
                            // The cell text goes to PobierzBool, and its nullable result is kept.
                            // A missing column leaves the value null, which later becomes false.
                            isOneTimeService = PobierzBool(dTable.Rows[i]["IsOneTimeService"]?.ToString());
                        }
                    }
                    catch (Exception)
                    {
                        //Brak kolumny to brak informacji o IsOneTimeService.
                    }

                    // Quantity is parsed inside this initializer, before the item is added. If
                    // PobierzDecimal throws, the row ends at the outer catch with no item added.
                    // TaxCode is seeded from TaxRate, and GetValueOrDefault turns an unknown
                    // one-time-service flag into false.
                    var dItem = new DocumentItem()
                    {
                        SKU = code,
                        EAN = ean,
                        Name = name,
                        UnitOfMeasure = unitOfMeasurement,
                        Quantity = PobierzDecimal(quantity, "Quantity"),                        
                        TaxCode = taxRate,
                        Description = description,
                        CodeCN = codeCN,
                        CodeGTU = codeGTU,
                        PKWiU = pkwiu,
                        SerialNumber = sn,
                        SeriesDescription = snd,
                        ExpirationDate = expDate,
                        IsOneTimeService = isOneTimeService.GetValueOrDefault(),
                    };
                    // The item is appended before the price fields are parsed. A later parse
                    // failure therefore leaves it in the list with only the values set so far.
                    doc.Items.Add(dItem);

                    // A non-blank TaxCode replaces the value taken from TaxRate. For example,
                    // TaxRate "23" with TaxCode "zw" leaves the item with "zw", while a blank
                    // TaxCode keeps "23".
                    if (!string.IsNullOrWhiteSpace(taxCode))
                        doc.Items.Last().TaxCode = taxCode;
                    // Each price or amount is set only when its cell is non-blank, so missing
                    // values keep DocumentItem's defaults instead of being parsed from empty text.
                    if (!string.IsNullOrWhiteSpace(unitPrice))
                        doc.Items.Last().UnitPrice = PobierzDecimal(unitPrice, "UnitPrice");
                    if (!string.IsNullOrWhiteSpace(unitPriceWithTax))
                        doc.Items.Last().UnitPriceWithTax = PobierzDecimal(unitPriceWithTax, "UnitPriceWithTax");
                    if (!string.IsNullOrWhiteSpace(amount))
                        doc.Items.Last().Amount = PobierzDecimal(amount, "Amount");
                    if (!string.IsNullOrWhiteSpace(amountWithTax))
                        doc.Items.Last().AmountWithTax = PobierzDecimal(amountWithTax, "AmountWithTax");

                    // This column is fetched through WartoscKolumny, not the inline IndexOf
                    // pattern, and the result is checked for whitespace before parsing.
                    string unitPurchaseCost = WartoscKolumny(dTable, dTable.Rows[i], "UnitPurchaseCost");
                    if (!string.IsNullOrWhiteSpace(unitPurchaseCost))
                    {
                        // Unlike every other parse in this method, a failure here is turned into a
                        // file-data error.
                        try
                        {
                            doc.Items.Last().UnitPurchaseCost = PobierzDecimal(unitPurchaseCost, "UnitPurchaseCost");
                        }
                        catch (Exception e)
                        {
                            // Wrapping the error in BladDanychPliku with the same message means
                            // the per-row catch rethrows it. A bad purchase cost therefore stops
                            // the whole conversion instead of silently dropping the rest of the
                            // row.
                            throw new BladDanychPliku(e.Message);
                        }
                    }

                    // A blank type leaves the item's default Type. Any other text is normalised
                    // like the document type, by lowercasing and removing spaces.
                    if (!string.IsNullOrWhiteSpace(type))
                    {
                        // For example, "Usługa" becomes "usługa" and selects Services, and
                        // "Shipping Costs" becomes "shippingcosts" and selects ShippingCosts.
                        string znormalizowanyTyp = type.ToLower().Replace(" ", "");

                        // The first matching branch wins. Each branch accepts English and local
                        // names plus a numeric code from "1" to "4". Unrecognised text leaves the
                        // item's Type unchanged and raises no error.
                        if (znormalizowanyTyp == "goods" || znormalizowanyTyp == "good" || znormalizowanyTyp == "1" || znormalizowanyTyp == "g" || znormalizowanyTyp == "towar" || znormalizowanyTyp == "tw")
                            doc.Items.Last().Type = EDocumentItemType.Goods;
                        else if (znormalizowanyTyp == "services" || znormalizowanyTyp == "service" || znormalizowanyTyp == "2" || znormalizowanyTyp == "s" || znormalizowanyTyp == "us" || znormalizowanyTyp == "usl" || znormalizowanyTyp == "usluga" || znormalizowanyTyp == "usługa")
                            doc.Items.Last().Type = EDocumentItemType.Services;
                        else if (znormalizowanyTyp == "shippingcosts" || znormalizowanyTyp == "shipping" || znormalizowanyTyp == "3" || znormalizowanyTyp == "shipp" || znormalizowanyTyp == "delivery" || znormalizowanyTyp == "wysylka" || znormalizowanyTyp == "wysyłka" || znormalizowanyTyp == "dostawa")
                            doc.Items.Last().Type = EDocumentItemType.ShippingCosts;
                        else if (znormalizowanyTyp == "set" || znormalizowanyTyp == "package" || znormalizowanyTyp == "4" || znormalizowanyTyp == "komplet" || znormalizowanyTyp == "kpl" || znormalizowanyTyp == "zestaw")
                            doc.Items.Last().Type = EDocumentItemType.Set;
                    }

                    #endregion

                    // The KSeF identifier is a header field read per row, so the last non-blank
                    // cell among the rows is the one kept.
                    try
                    {
                        if (dTable.Columns.IndexOf("KSeF_ID") >= 0)
                        {
                            string val = dTable.Rows[i]["KSeF_ID"]?.ToString();
                            if (!string.IsNullOrWhiteSpace(val))
                                doc.KSeF_ID = val;
                        }
                    }
                    catch (Exception)
                    {
                        //Brak kolumny
                    }

                    try
                    {
                        // The KSeF date is parsed with Funkcje.PobierzDate. A failure is caught
                        // here, leaving the previously stored date in place.
                        if (dTable.Columns.IndexOf("KSeF_Date") >= 0)
                        {
                            string dateKSeF = dTable.Rows[i]["KSeF_Date"]?.ToString();
                            if (!string.IsNullOrWhiteSpace(dateKSeF))
                            {
                                doc.KSeF_DateTitem = Funkcje.PobierzDate(dateKSeF);
                            }
                        }
                    }
                    catch (Exception)
                    {
                        //Brak kolumny to brak informacji o KSeF_Date dokumentu.
                    }

                    #endregion
                }
                catch (Exception e)
                {
                    // Only BladDanychPliku leaves the loop; throw; rethrows it with its stack
                    // intact. Any other exception abandons just the rest of this row, and the loop
                    // goes on with the next row.
                    if (e is BladDanychPliku)
                        throw;
                }
            }

            #region Historic czyszczenie
            // Each party that IsEmpty reports as empty is replaced with null; a party that is
            // already null stays null because of the ?. and ?? false. Shipping and DeliveryAddress
            // are not checked, so they remain as objects even when no column filled them.
            if (doc.Buyer?.IsEmpty() ?? false)
                doc.Buyer = null;

            if (doc.Payer?.IsEmpty() ?? false)
                doc.Payer = null;

            if (doc.Recipient?.IsEmpty() ?? false)
                doc.Recipient = null;

            if (doc.Seller?.IsEmpty() ?? false)
                doc.Seller = null;
            #endregion

            // The wrapper returned is the one built at the start, and its single document has been
            // updated in place by every row.
            return ret;
        }

    }
}
