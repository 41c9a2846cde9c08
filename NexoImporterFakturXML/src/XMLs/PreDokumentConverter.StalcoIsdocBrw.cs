/*
 * Converts four supplier invoice inputs into the importer's document models. A DOKUMENT_WZ becomes
 * an ErpLinkerDocuments wrapper holding one EDocument. An ISDOC invoice, an INVOICES message and a
 * DataTable each become a PreDokument. Each overload first reads the header (number, dates,
 * parties, totals), then walks the lines, building an item or a product-plus-position per line.
 * Required numbers and dates are read with .Value or ParseExact, so a missing or malformed value
 * raises an exception instead of being skipped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using zenrilor.PreEncjeERP;
using erpLinker_EDI_XML;
using NexoImporterFakturXML.XMLs.ISDOC_CZ;
using NexoImporterFakturXML.XMLs.Stalco;
using NexoImporterFakturXML.XMLs.WortmannInvoice;

namespace NexoImporterFakturXML.XMLs {
    public static partial class PreDokumentConverter {
        /// <summary>
        /// Dates here are fixed eight-digit yyyyMMdd strings parsed with the invariant culture, so
        /// any other shape throws FormatException.
        /// </summary>
        public static ErpLinkerDocuments Convert(DOKUMENT_WZ xml) {
            var dataFormat = "yyyyMMdd";
            // Only xml and NAGLOWEK are checked; a missing DOKUMENT, KONTRAHENT, USER or TRESC
            // fails later with NullReferenceException.
            if (xml == null || xml?.NAGLOWEK == null)
                throw new System.Exception("Błędny plik XML");

            var edis = new ErpLinkerDocuments();
            edis.Documents = new List<EDocument>();

            EDocument doc = new EDocument();
            doc.NumberExternal = xml.NAGLOWEK.DOKUMENT.NR_FAKT;
            // The invoice date fills both the creation date and the delivery date.
            doc.CreationDateField = DateTime.ParseExact(xml.NAGLOWEK.DOKUMENT.DATA_FAKT, dataFormat, System.Globalization.CultureInfo.InvariantCulture);
            doc.DeliveryDateField = DateTime.ParseExact(xml.NAGLOWEK.DOKUMENT.DATA_FAKT, dataFormat, System.Globalization.CultureInfo.InvariantCulture);
            // Tax IDs drop hyphens and spaces, e.g. "123-456 78 90" becomes "1234567890"; a null
            // NIP stays null.
            doc.Buyer = new AddressData() {
                CompanyName = xml.KONTRAHENT.ELEMENT_WYLICZENIOWY3.Nazwa,
                TaxID = xml.KONTRAHENT.ELEMENT_WYLICZENIOWY3.Nip?.Replace("-", "")?.Replace(" ", "")
            };
            doc.Seller = new AddressData() {
                CompanyName = xml.USER.NAZWA,
                TaxID = xml.USER.NIP?.Replace("-", "")?.Replace(" ", "")
            };
            doc.Items = new List<DocumentItem>();


            foreach (var item in xml.TRESC.ELEMENT_WYLICZENIOWY4) {

                // Quantity and both prices use .Value, so a line whose number the helper cannot
                // read throws InvalidOperationException. Only the exact spellings "PCE" and "pce"
                // map to "szt."; other casings pass through.
                DocumentItem di = new DocumentItem() {
                    Name = item.NAZWA,
                    Quantity = Funkcje.PobierzDecimal(item.ILOSC).Value,
                    SKU = item.SYMBOL,
                    EAN = item.KRESKI,
                    TaxCode = item.ST_VAT,
                    PKWiU = item.PKWIU,
                    UnitOfMeasure = item.JM?.Replace("PCE", "szt.")?.Replace("pce", "szt."),
                    UnitPriceAfterDiscount = Funkcje.PobierzDecimal(item.CENA_NET).Value,
                    UnitPriceWithTaxAfterDiscount = Funkcje.PobierzDecimal(item.CENA_BRU).Value
                };
                doc.Items.Add(di);
            }
            doc.PaymentTypeName = xml.NAGLOWEK.PLATNOSC.ELEMENT_WYLICZENIOWY2.FORMA;
            // The due date uses the same yyyyMMdd format as the invoice date.
            doc.PaymentDueDateField = DateTime.ParseExact(xml.NAGLOWEK.PLATNOSC.ELEMENT_WYLICZENIOWY2.TERMIN, dataFormat, System.Globalization.CultureInfo.InvariantCulture);
            edis.Documents.Add(doc);
            return edis;
        }
        /// <summary>
        /// Only InvoiceLines is guarded. The supplier party fills Klient, and its CompanyID serves
        /// as both NIP and Symbol.
        /// </summary>
        public static PreDokument Convert(ISDOC_CZ.Invoice xml) {
            if (xml == null || xml?.InvoiceLines == null)
                throw new System.Exception("Błędny plik XML");

            PreDokument doc = new PreDokument();
            doc.NumerZewnetrzny = xml.ID;
            // The due date comes from the first payment entry. A null anywhere in the chain passes
            // null to the date helper.
            doc.TerminPlatnosci = Funkcje.PobierzDate(xml?.PaymentMeans?.Payment?.FirstOrDefault()?.Details?.PaymentDueDate);

            // IssueDate is required; TaxPointDate is optional and falls back to the creation date.
            doc.DataUtworzenia = Funkcje.PobierzDate(xml.IssueDate).Value;
            doc.DataDostawy = Funkcje.PobierzDate(xml.TaxPointDate) ?? doc.DataUtworzenia;
            if (xml.LegalMonetaryTotal != null) {
                doc.WartoscPoRabacieBrutto = xml.LegalMonetaryTotal.TaxInclusiveAmountField;
            }
            // With a null due date the lifted comparison is false, so no payment type is set.
            if (doc.DataUtworzenia < doc.TerminPlatnosci)
                doc.RodzajPlatnosci = ("Kredyt kupiecki");


            // Ulica joins street and building number with a space; when both are null the result
            // is a single space.
            doc.Klient = new PreKlient() {
                Nazwa = xml.AccountingSupplierParty.Party?.PartyName?.Name,
                NIP = xml.AccountingSupplierParty.Party?.PartyTaxScheme?.CompanyID,
                Symbol = xml.AccountingSupplierParty.Party?.PartyTaxScheme?.CompanyID,
                AdresGlowny = new PreAdres() {
                    Nazwa = xml.AccountingSupplierParty.Party?.PartyName?.Name,
                    Kod = xml.AccountingSupplierParty.Party?.PostalAddress?.PostalZone,
                    Miasto = xml.AccountingSupplierParty.Party?.PostalAddress?.CityName,
                    Ulica = xml.AccountingSupplierParty.Party?.PostalAddress?.StreetName + " " + xml.AccountingSupplierParty.Party?.PostalAddress?.BuildingNumber,
                    Panstwo = xml.AccountingSupplierParty.Party?.PostalAddress?.Country?.IdentificationCode,
                }
            };
            foreach (var item in xml.InvoiceLines.InvoiceLine) {
                PreTowar towar = new PreTowar();

                // A catalogue ID, when present, overrides the line ID as the symbol because it is
                // assigned later. With neither present, Symbol keeps its default.
                if (!string.IsNullOrWhiteSpace(item.ID))
                    towar.Symbol = item.ID;

                if (!string.IsNullOrWhiteSpace(item.Item?.CatalogueItemIdentification?.ID))
                    towar.Symbol = item.Item?.CatalogueItemIdentification?.ID;

                towar.Nazwa = item.Item?.Description;
                towar.Opis = item.Item?.Description;
                towar.DodajCeneTowaru(item.UnitPrice, ERodzajCenyTowaru.DomyslnaSprzedaz);
                towar.Vat = item.ClassifiedTaxCategory?.Percent;


                // The same unit price fills both the before-discount and after-discount prices, so
                // lines carry no discount.
                PrePozycja poz = new PrePozycja();
                poz.Towar = towar;
                poz.CenaNettoPrzedRabatem = item.UnitPriceField;
                poz.CenaNettoPoRabacie = item.UnitPriceField;
                poz.Ilosc = item.InvoicedQuantity.TextField;
                // ClassifiedTaxCategory is dereferenced directly here, so every line must carry
                // it.
                poz.Vat = PobierzDecimalNullable(item.ClassifiedTaxCategory.Percent);
                doc.Produkty.Add(poz);
            }

            return doc;
        }
        public static PreDokument Convert(INVOICES xml) {
            if (xml == null || xml?.INVOICE == null || xml?.INVOICE?.HEADER == null)
                throw new System.Exception("Błędny plik XML");

            PreDokument doc = new PreDokument();
            doc.NumerZewnetrzny = xml.INVOICE.HEADER.DOCUMENT_ID;

            // DOCUMENT_DATE is sliced as yyyyMMdd and rebuilt as "yyyy-MM-dd" for the helper. A
            // value shorter than eight characters throws ArgumentOutOfRangeException.
            var rok = xml.INVOICE.HEADER.DOCUMENT_DATE.Substring(0, 4);
            var miesiac = xml.INVOICE.HEADER.DOCUMENT_DATE.Substring(4, 2);
            var dzien = xml.INVOICE.HEADER.DOCUMENT_DATE.Substring(6, 2);

            doc.DataUtworzenia = Funkcje.PobierzDate(rok + "-" + miesiac + "-" + dzien).Value;
            doc.DataDostawy = doc.DataUtworzenia;

            // Totals are copied only when strictly positive. Zero, negative or unreadable amounts
            // leave the document's defaults.
            if (xml.INVOICE.LINES.SUMMARY != null) {
                var wartoscNettoFaktury = Funkcje.PobierzDecimal(xml.INVOICE.LINES.SUMMARY.INVOICE_AMOUNT);
                if (wartoscNettoFaktury > 0)
                    doc.WartoscPoRabacieNetto = wartoscNettoFaktury.Value;

                var wartoscBruttoFaktury = Funkcje.PobierzDecimal(xml.INVOICE.LINES.SUMMARY.INVOICE_AMOUNT_INCL_VAT);
                if (wartoscBruttoFaktury > 0)
                    doc.WartoscPoRabacieBrutto = wartoscBruttoFaktury.Value;
            }

            if (doc.DataUtworzenia < doc.TerminPlatnosci)
                doc.RodzajPlatnosci = ("Kredyt kupiecki");


            var waluta = xml.INVOICE.HEADER.BUY.CURRENCY;
            // The currency is stored only when it is not PLN (compared case-insensitively); blank
            // or PLN leaves Waluta at its default.
            if (!string.IsNullOrWhiteSpace(waluta) && waluta.ToUpper() != "PLN")
                doc.Waluta = waluta;

            // The counterparty is identified only by the envelope's sender ID.
            doc.Klient = new PreKlient() {
                Symbol = xml.INVOICE.ENVELOPE.SENDER_ID
            };

            // Every shipment field is read null-conditionally, so a missing SHIPMENT still yields
            // an address with empty fields. The contact person goes into Telefon.
            doc.AdresDostawy = new PreAdres() {
                Nazwa = xml.INVOICE.HEADER?.SHIPMENT?.ADDRESS?.NAME1,
                Ulica = xml.INVOICE.HEADER?.SHIPMENT?.ADDRESS?.ADDRESS1,
                Telefon = xml.INVOICE.HEADER?.SHIPMENT?.ADDRESS?.CONTACT_PERSON,
                Kod = xml.INVOICE.HEADER?.SHIPMENT?.ADDRESS?.POSTCODE,
                Miasto = xml.INVOICE.HEADER?.SHIPMENT?.ADDRESS?.CITY,
            };

            // The item number serves as both symbol and name.
            foreach (var item in xml.INVOICE.LINES.LINE) {
                PreTowar towar = new PreTowar();

                towar.Symbol = item.ITEM_NO;
                towar.Nazwa = item.ITEM_NO;

                // Any casing of "STÜCK" becomes "szt."; a null UNIT throws.
                if (item.UNIT.ToUpper() == "STÜCK") {
                    towar.JM = "szt.";
                } else
                    towar.JM = item.UNIT;

                towar.DodajCeneTowaru(item.ITEM_PRICE, ERodzajCenyTowaru.DomyslnaSprzedaz);

                PrePozycja poz = new PrePozycja();
                // VAT is set only when non-blank; otherwise the position's Vat keeps its default.
                if (!string.IsNullOrWhiteSpace(item.VAT_PERCENT)) {
                    towar.Vat = item.VAT_PERCENT;
                    poz.Vat = Funkcje.PobierzDecimal(item.VAT_PERCENT);
                }

                poz.Towar = towar;
                // A price the helper cannot read stops the import with an explicit exception,
                // while quantity relies on .Value.
                var cena = Funkcje.PobierzDecimal(item.ITEM_PRICE);
                if (cena == null)
                    throw new Exception("Błąd odczytu ceny");
                poz.CenaNettoPrzedRabatem = cena.Value;
                poz.CenaNettoPoRabacie = cena.Value;
                poz.Ilosc = Funkcje.PobierzDecimal(item.QUANTITY).Value;

                doc.Produkty.Add(poz);
            }
            return doc;
        }
        /// <summary>
        /// Reads a sheet with a fixed layout. The number is in row 0 column 2, the dates in row 1
        /// columns 0 and 2, the NIP in row 3 column 3, and items start at row 7. Wrong positions
        /// throw IndexOutOfRangeException.
        /// </summary>
        public static PreDokument ConvertBrw(System.Data.DataTable dTable) {
            PreDokument doc = new PreDokument();
            doc.NumerZewnetrzny = dTable.Rows[0][2].ToString();

            var dataDokumentu = dTable.Rows[1][0].ToString();
            doc.DataUtworzenia = Funkcje.PobierzDate(dataDokumentu).Value;

            var terminPlatnosci = dTable.Rows[1][2].ToString();
            doc.TerminPlatnosci = Funkcje.PobierzDate(terminPlatnosci);

            if (doc.DataUtworzenia < doc.TerminPlatnosci)
                doc.RodzajPlatnosci = ("Kredyt kupiecki");

            doc.Klient = new PreKlient() {
                NIP = dTable.Rows[3][3].ToString()
            };

            // If header row 6 has "indeks marketingowy" in column 1, every item column shifts
            // right by one. Relative to col, the columns are: name +1, unit +4, quantity +5, net
            // price +8, VAT +10, barcode +13.
            var currentRow = 7;
            var col0 = dTable.Rows[currentRow][0].ToString();
            var col = 1;
            if (dTable.Rows[currentRow - 1][col].ToString().ToLower() == "indeks marketingowy")
                col++;
            // Items continue until column 0 is blank.
            while (!string.IsNullOrWhiteSpace(col0)) {

                var symbol = dTable.Rows[currentRow][col].ToString();
                var name = dTable.Rows[currentRow][col + 1].ToString();
                try {
                    // Strips a set suffix. For "ABC-KPL02", index is 3, so the symbol becomes
                    // "ABC", and "-KPL02" and "KPL02" are removed from the name in their original,
                    // upper and lower forms. The suffix is kept when it starts at position 0 or 1.
                    var index = symbol.ToUpper().IndexOf("-KPL");
                    if (index > 1) {
                        var oznaczenieKompletu = symbol.Substring(index + 1);
                        var oznaczenieKompletuZMyslnikiem = symbol.Substring(index);
                        symbol = symbol.Substring(0, index);
                        name = name.Replace(oznaczenieKompletuZMyslnikiem, "").Replace(oznaczenieKompletuZMyslnikiem.ToUpper(), "").Replace(oznaczenieKompletuZMyslnikiem.ToLower(), "");
                        name = name.Replace(oznaczenieKompletu, "").Replace(oznaczenieKompletu.ToUpper(), "").Replace(oznaczenieKompletu.ToLower(), "");
                        name = name.Replace("KPL01", "").Replace("KPL02", "").Replace("KPL03", "").Replace("KPL04", "").Replace("KPL05", "");
                        // This is a single pass, so a run of three spaces becomes two, not one.
                        name = name.Replace("  ", " ");
                    }
                } catch (Exception) {
                }

                PreTowar towar = new PreTowar();
                towar.Symbol = symbol;
                towar.SymbolDostawcy = symbol;
                towar.Nazwa = name;
                towar.Opis = name;
                towar.JM = dTable.Rows[currentRow][col + 4].ToString();
                // The raw price text goes to the product, while the same cell is parsed separately
                // for both position prices.
                towar.DodajCeneTowaru(dTable.Rows[currentRow][col + 8].ToString(), ERodzajCenyTowaru.DomyslnaSprzedaz);
                towar.Vat = dTable.Rows[currentRow][col + 10].ToString();
                towar.KodKreskowy = dTable.Rows[currentRow][col + 13].ToString();

                doc.Produkty.Add(new PrePozycja() {
                    Towar = towar,
                    CenaNettoPrzedRabatem = PobierzDecimal(dTable.Rows[currentRow][col + 8].ToString(), null),
                    CenaNettoPoRabacie = PobierzDecimal(dTable.Rows[currentRow][col + 8].ToString(), null),
                    Ilosc = PobierzDecimal(dTable.Rows[currentRow][col + 5].ToString(), null),
                    Vat = PobierzDecimal(dTable.Rows[currentRow][col + 10].ToString(), null),
                });

                try {
                    // Spaces are removed first, so a row of only spaces ends the loop. Reading
                    // past the last row throws, and the catch ends the loop.
                    col0 = dTable.Rows[++currentRow][0]?.ToString()?.Replace(" ", "");
                } catch {
                    break;
                }
            }
            return doc;
        }
    }
}
