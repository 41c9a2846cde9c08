/*
 * Converts parsed XML models of several supplier and marketplace formats into the importer's
 * document objects, with one Convert overload per format. One overload fills an
 * erpLinker_EDI_XML.ErpLinkerDocuments container. One returns a list of PreDokument objects, one
 * per invoice, and the rest return a single PreDokument. Each overload throws a plain Exception
 * with the same message when its root is null, then maps the header data: number, dates, payment
 * type, currency and party. It then walks the lines, building a PreTowar product that gets a price
 * via DodajCeneTowaru with a price kind, and wraps it in a PrePozycja holding VAT, prices and
 * quantity. Text is turned into numbers and dates by the class's PobierzDecimal and
 * PobierzDateStamp helpers and by Funkcje.PobierzDate. Overloads share no state, but the Delha
 * overload writes a rescaled discount back into its input.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace NexoImporterFakturXML.XMLs
{
    public static partial class PreDokumentConverter
    {
        /// <summary>
        /// Konwertuje plik xml Evmelin do obiektów EDocument
        /// </summary>
        public static erpLinker_EDI_XML.ErpLinkerDocuments Convert(Evmelin.Invoices xml)
        {
            // Only a null root or a null invoice list is rejected here. An empty list yields a
            // container with no documents. Nested parts such as Paymentto or Positions are read
            // below without null checks, so if they are absent a NullReferenceException is thrown
            // instead of this message.
            if(xml == null || xml?.Invoice == null)
            {
                throw new Exception("Błędny plik XML");
            }

            erpLinker_EDI_XML.ErpLinkerDocuments x = new erpLinker_EDI_XML.ErpLinkerDocuments();
            x.Documents = new List<erpLinker_EDI_XML.EDocument>();

            // Invoices are converted in file order, one EDocument each, so each output index
            // matches the input index.
            for(int i = 0; i < xml.Invoice.Count; ++i)
            {
                var r = xml.Invoice[i];

                // Dates are handed over as text. Only the delivery date is read through ?., so a
                // missing delivery element leaves it null.
                var doc = new erpLinker_EDI_XML.EDocument
                {
                    NumberExternal = r.Number,
                    CreationDate = r.Selldate,
                    DeliveryDate = r.Deliverydate?.Text,
                    PaymentDueDate = r.Paymentto.Text,
                };

                // A blank currency leaves the EDocument's currency as it was constructed.
                if(!string.IsNullOrWhiteSpace(r.Currency))
                {
                    doc.Currency = r.Currency;
                }

                // Works on the EDocument's own ...Field date values. For example, delivery on day
                // 1 and payment due on day 15 sets the trade-credit payment name. Equal dates or a
                // missing value leave the payment type unset.
                if(doc.DeliveryDateField.HasValue && doc.PaymentDueDateField.HasValue && doc.DeliveryDateField < doc.PaymentDueDateField)
                {
                    doc.PaymentTypeName = "Kredyt kupiecki";
                }

                // Tax numbers lose every hyphen and space, so "123-456 78 90" becomes
                // "1234567890". The ?. chain keeps a missing number null instead of throwing.
                doc.Seller = new erpLinker_EDI_XML.AddressData { City = r.Sellercity, CompanyName = r.Sellername, Country = r.Sellercountry, Email = r.Selleremail, Phone = r.Sellerphone, PostCode = r.Sellerpostcode, Street = r.Sellerstreet, TaxID = r.Sellertaxno?.Replace("-", "")?.Replace(" ", "") };
                doc.Buyer = new erpLinker_EDI_XML.AddressData { City = r.Buyercity, CompanyName = r.Buyername, Country = r.Buyercountry, Email = r.Buyeremail, Phone = r.Buyerphone, PostCode = r.Buyerpostcode, Street = r.Buyerstreet, TaxID = r.Buyertaxno?.Replace("-", "")?.Replace(" ", "") };

                doc.Items = new List<erpLinker_EDI_XML.DocumentItem>();
                // Each position becomes one item. Amount and AmountWithTax are the discounted net
                // and gross line totals, while UnitPrice and UnitPriceAfterDiscount hold the net
                // unit price before and after discount. All numeric text goes through
                // PobierzDecimal.
                foreach(var a in r.Positions.Position)
                {
                    erpLinker_EDI_XML.DocumentItem poz = new erpLinker_EDI_XML.DocumentItem
                    {
                        Amount = PobierzDecimal(a.Totalpricenetwithdiscount.Text),
                        AmountWithTax = PobierzDecimal(a.Totalpricegrosswithdiscount.Text),
                        Description = a.Description,
                        Name = a.Name,
                        Quantity = PobierzDecimal(a.Quantity.Text),
                        SKU = a.Productid.Text,
                        TaxCode = a.Tax,
                        UnitOfMeasure = a.Quantityunit,
                        UnitPrice = PobierzDecimal(a.Pricenet.Text),
                        UnitPriceAfterDiscount = PobierzDecimal(a.Pricenetwithdiscount.Text),
                    };
                    doc.Items.Add(poz);
                }

                x.Documents.Add(doc);
            }

            return x;
        }

        public static zenrilor.PreEncjeERP.PreDokument Convert(Liber.Import xml)
        {
            if (xml == null || xml?.Dokument == null)
            {
                throw new Exception("Błędny plik XML");
            }

            // The document date is parsed by Funkcje.PobierzDate and unwrapped with .Value, so a
            // missing or unreadable date throws. The delivery date then simply copies the creation
            // date.
            var doc = new zenrilor.PreEncjeERP.PreDokument { NumerZewnetrzny = xml.Dokument.NrDok, DataUtworzenia = zenrilor.PreEncjeERP.Funkcje.PobierzDate(xml.Dokument.DataDok).Value };
            doc.DataDostawy = doc.DataUtworzenia;
            // Platnosc is read without a null check. The term is a day count added to the creation
            // date: a term of 14 puts the due date 14 days later and selects trade credit, while a
            // term of 0 gives the same day and leaves the payment type unset.
            if (xml.Dokument.Platnosc.TerminField.HasValue)
            {
                doc.TerminPlatnosci = doc.DataUtworzenia.AddDays(xml.Dokument.Platnosc.TerminField.Value);
                if (doc.DataUtworzenia < doc.TerminPlatnosci)
                {
                    doc.RodzajPlatnosci = "Kredyt kupiecki";
                }
            }
            // The payment amount, when present, becomes the document's gross value after
            // discounts.
            if (xml.Dokument.Platnosc.KwotaField.HasValue)
            {
                doc.WartoscPoRabacieBrutto = xml.Dokument.Platnosc.KwotaField.Value;
            }

            // NIP and Symbol both take the contractor's tax number with hyphens and spaces
            // removed, so the client is identified by that number. A missing contractor leaves the
            // name, NIP and symbol null.
            doc.Klient = new zenrilor.PreEncjeERP.PreKlient { Nazwa = xml.Dokument.Kontrahent?.Nazwa, NIP = xml.Dokument.Kontrahent?.Nip?.Replace("-", "")?.Replace(" ", ""), Symbol = xml.Dokument.Kontrahent?.Nip?.Replace("-", "")?.Replace(" ", "") };


            // Each item gets a fresh product: the EAN serves as both symbol and barcode, the name
            // is repeated as the description, and the selling net price text is registered with
            // price kind Podawana.
            foreach (var pozycja in xml.Dokument.Pozycja)
            {
                var towar = new zenrilor.PreEncjeERP.PreTowar();

                towar.Symbol = pozycja.Towar.Ean;
                towar.KodKreskowy = pozycja.Towar.Ean;
                towar.Nazwa = pozycja.Towar.Nazwa;
                towar.Opis = pozycja.Towar.Nazwa;
                towar.JM = pozycja.Towar.Jm;
                towar.PKWiU = pozycja.Towar.Pkwiu;
                towar.DodajCeneTowaru(pozycja.Towar.CenaSpNetto, zenrilor.PreEncjeERP.ERodzajCenyTowaru.Podawana);
                var poz = new zenrilor.PreEncjeERP.PrePozycja();
                // The VAT text on the product and the parsed VatField on the line are set
                // together, and only when the VAT text is non-blank.
                if (!string.IsNullOrWhiteSpace(pozycja.Vat))
                {
                    towar.Vat = pozycja.Vat;
                    poz.Vat = pozycja.VatField;
                }
                poz.Towar = towar;
                // Both net prices and the quantity are unwrapped with .Value, so an item lacking
                // any of them throws and aborts the whole document.
                poz.CenaNettoPrzedRabatem = pozycja.Towar.CenaSpNettoField.Value;
                poz.CenaNettoPoRabacie = pozycja.CenaNettoField.Value;

                poz.Ilosc = pozycja.IloscField.Value;
                doc.Produkty.Add(poz);
            }

            return doc;
        }
        public static zenrilor.PreEncjeERP.PreDokument Convert(Delha.DOKUMENT xml)
        {
            // This format needs both a header and a line list. It sets the trade-credit payment
            // name unconditionally and uses the supplier's tax number, unchanged, as the client's
            // only field.
            if (xml == null || xml?.NAGLOWEK == null || xml?.POZYCJE == null)
            {
                throw new Exception("Błędny plik XML");
            }

            // The document date must be present or .Value throws. No due date or delivery date is
            // taken from this format.
            var doc = new zenrilor.PreEncjeERP.PreDokument { NumerZewnetrzny = xml.NAGLOWEK.NR_DOKUMENTU, DataUtworzenia = xml.NAGLOWEK.DATA_DOKUMENTUField.Value };

            if (xml.NAGLOWEK.WART_NETField.HasValue)
            {
                doc.WartoscPoRabacieNetto = xml.NAGLOWEK.WART_NETField.Value;
            }

            doc.RodzajPlatnosci = "Kredyt kupiecki";

            doc.Klient = new zenrilor.PreEncjeERP.PreKlient { NIP = xml.NAGLOWEK.NIP_DOSTAWCY };

            foreach (var pozycja in xml.POZYCJE.POZYCJA)
            {
                var towar = new zenrilor.PreEncjeERP.PreTowar();

                towar.Symbol = pozycja.KOD_KRESKOWY;
                towar.Nazwa = pozycja.NAZWA;
                // CENA_NET is turned into text with ToString before being registered as a Netto
                // price.
                towar.DodajCeneTowaru(pozycja.CENA_NET.ToString(), zenrilor.PreEncjeERP.ERodzajCenyTowaru.Netto);
                towar.Vat = pozycja.PROC_VAT;
                towar.KodKreskowy = pozycja.KOD_KRESKOWY;

                var poz = new zenrilor.PreEncjeERP.PrePozycja();
                poz.Towar = towar;
                // The discounted net unit price is optional. When it is absent, CenaNettoPoRabacie
                // keeps its default and the discount reconstruction below is skipped as well.
                if (pozycja.CENA_NETTField.HasValue)
                {
                    poz.CenaNettoPoRabacie = pozycja.CENA_NETTField.Value;
                }
                poz.Vat = pozycja.PROC_VATField;

                // Rebuilds the pre-discount price from the discounted one. A rate above 1 is read
                // as a percentage: 20 becomes 0.2, then 80 / (1 - 0.2) = 100. A rate already below
                // 1, such as 0.25, is used directly: 75 / 0.75 = 100. A result of exactly 1 or
                // more, for example from 100 or 150, skips the division, so it never divides by
                // zero or a negative number.
                if (pozycja.PROC_RABATField.HasValue && pozycja.PROC_RABATField > 0 && pozycja.CENA_NETTField.HasValue)
                {
                    if(pozycja.PROC_RABATField.Value > 1)
                    {
                        // The scaled rate is written back into the input position, so the source
                        // object changes. For rates up to 100, a second conversion leaves it as
                        // is, because the stored value is no longer above 1.
                        pozycja.PROC_RABATField = pozycja.PROC_RABATField.Value / 100;
                    }
                    if (pozycja.PROC_RABATField.Value < 1)
                        poz.CenaNettoPrzedRabatem = pozycja.CENA_NETTField.Value / (1 - pozycja.PROC_RABATField.Value);
                }
                // A quantity parse failure is rethrown with a prefix naming the quantity. The
                // inner message text is kept, but the original exception object is not passed on.
                try
                {
                    poz.Ilosc = PobierzDecimal(pozycja.ILOSC);
                }
                catch (Exception ex)
                {
                    throw new Exception("Błąd podczas pobierania ilości: " + ex.Message);
                }
                doc.Produkty.Add(poz);
            }

            return doc;
        }

        public static zenrilor.PreEncjeERP.PreDokument Convert(Ceneo.List xml)
        {
            // Only a null root is rejected. The result carries no header data, only one line per
            // product, so it acts as a product list with stock counts.
            if (xml == null)
            {
                throw new Exception("Błędny plik XML");
            }

            var doc = new zenrilor.PreEncjeERP.PreDokument { };

            foreach (var product in xml.Product)
            {
                var towar = new zenrilor.PreEncjeERP.PreTowar();

                towar.Symbol = product.IndexCatalogue;
                towar.Nazwa = product.Name;
                towar.Opis = product.Description;
                // Only the first unit is used. "sztuka" in any letter case is shortened to "szt.",
                // other names pass through unchanged, and no units leaves JM null.
                string jm = product.Units.Unit.FirstOrDefault()?.Text;
                if (jm?.ToLower() == "sztuka")
                {
                    jm = "szt.";
                }
                towar.JM = jm;
                // A null base price skips registration; otherwise the text is registered as a
                // Netto price.
                if (product.BasePriceNet != null)
                {
                    towar.DodajCeneTowaru(product.BasePriceNet, zenrilor.PreEncjeERP.ERodzajCenyTowaru.Netto);
                }
                var poz = new zenrilor.PreEncjeERP.PrePozycja();
                // The VAT code takes priority over the rate for the product's VAT text. In both
                // branches, though, the line's numeric VAT comes from VatRateField.
                if (!string.IsNullOrWhiteSpace(product.VatCode))
                {
                    towar.Vat = product.VatCode;
                    poz.Vat = product.VatRateField;
                }
                else if (!string.IsNullOrWhiteSpace(product.VatRate))
                {
                    towar.Vat = product.VatRate;
                    poz.Vat = product.VatRateField;
                }

                // The barcode comes from the first attribute named exactly "Kod EAN", with case
                // counted, and only when its value is non-blank.
                var attr = product.Attributes.Attribute.FirstOrDefault(x => x.Name == "Kod EAN");
                if (attr != null && !string.IsNullOrWhiteSpace(attr.Value))
                {
                    towar.KodKreskowy = attr.Value;
                }

                poz.Towar = towar;
                // The available count becomes the quantity and must be present, or .Value throws.
                poz.Ilosc = product.AvailabilityCountField.Value;

                doc.Produkty.Add(poz);
            }

            return doc;
        }


        public static zenrilor.PreEncjeERP.PreDokument Convert(CeneoOffers.Offers xml)
        {
            if (xml == null)
            {
                throw new Exception("Błędny plik XML");
            }

            var doc = new zenrilor.PreEncjeERP.PreDokument { };

            // The symbol is the first attribute whose lower-cased name is "kod", so "KOD" or "Kod"
            // also match. The barcode lookup, by contrast, compares the name "EAN" exactly.
            foreach (var product in xml.O)
            {
                var towar = new zenrilor.PreEncjeERP.PreTowar();

                towar.Symbol = product.Attrs.A.Where(x => x.Name.ToLower() == "kod")?.FirstOrDefault()?.Text;
                towar.Nazwa = product.Name;
                towar.Opis = product.Desc;

                // The raw Price text is registered as a Brutto price, but only when PriceField
                // holds a parsed value.
                if (product.PriceField.HasValue)
                {
                    towar.DodajCeneTowaru(product.Price, zenrilor.PreEncjeERP.ERodzajCenyTowaru.Brutto);
                }
                var poz = new zenrilor.PreEncjeERP.PrePozycja();

                var attrEAN = product.Attrs.A.FirstOrDefault(x => x.Name == "EAN")?.Text;
                if (!string.IsNullOrWhiteSpace(attrEAN))
                {
                    towar.KodKreskowy = attrEAN;
                }
                
                poz.Towar = towar;
                // Stock must be present, otherwise .Value throws.
                poz.Ilosc = product.StockField.Value;

                doc.Produkty.Add(poz);
            }

            return doc;
        }

        public static zenrilor.PreEncjeERP.PreDokument Convert(MarkoBabyProducts.PRODUCTS xml)
        {
            if (xml == null)
            {
                throw new Exception("Błędny plik XML");
            }

            var doc = new zenrilor.PreEncjeERP.PreDokument { };

            // Product records map directly: the ID becomes the symbol, and the price is registered
            // as Netto when non-null. The EAN is assigned even when blank, while PKWiU is set only
            // when non-blank.
            foreach (var product in xml.PRODUCT)
            {
                var towar = new zenrilor.PreEncjeERP.PreTowar();

                towar.Symbol = product.ID;
                towar.Nazwa = product.NAME;
                towar.Opis = product.DESCRIPTION;

                if (product.PRICE != null)
                {
                    towar.DodajCeneTowaru(product.PRICE, zenrilor.PreEncjeERP.ERodzajCenyTowaru.Netto);
                }
                var poz = new zenrilor.PreEncjeERP.PrePozycja();
                // The VAT text and the parsed VATField are set together, and only for a non-blank
                // VAT.
                if (!string.IsNullOrWhiteSpace(product.VAT))
                {
                    towar.Vat = product.VAT;
                    poz.Vat = product.VATField;
                }

                towar.KodKreskowy = product.EAN;

                if (!string.IsNullOrWhiteSpace(product.PKWIU))
                {
                    towar.PKWiU = product.PKWIU;
                }

                poz.Towar = towar;
                // STOCKField is assigned as it is, without unwrapping.
                poz.Ilosc = product.STOCKField;

                doc.Produkty.Add(poz);
            }

            return doc;
        }

        public static zenrilor.PreEncjeERP.PreDokument Convert(OasisInvoice.OasisInvoice xml)
        {
            if (xml == null || xml?.Header == null)
            {
                throw new Exception("Błędny plik XML");
            }

            var doc = new zenrilor.PreEncjeERP.PreDokument();
            doc.NumerZewnetrzny = xml.Header.InvoiceNumber;
            // Dates come from PobierzDateStamp. Only the issue date is required through .Value;
            // the due and despatch dates may stay null.
            doc.TerminPlatnosci = PobierzDateStamp(xml.Header.PaymentDueDate);
            doc.DataUtworzenia = PobierzDateStamp(xml.Header.DateOfIssue).Value;
            doc.DataDostawy = PobierzDateStamp(xml.Header.DateOfDespatch);
            if (xml.Header.InvoiceGrossAmountField != null)
            {
                doc.WartoscPoRabacieBrutto = xml.Header.InvoiceGrossAmountField.Value;
            }
            // A comparison with a null due date yields false for nullable operands, so a missing
            // due date leaves the payment type unset. A due date later than the issue date selects
            // trade credit.
            if (doc.DataUtworzenia < doc.TerminPlatnosci)
            {
                doc.RodzajPlatnosci = "Kredyt kupiecki";
            }

            // A currency is recorded only when it is non-blank and not PLN in any letter case. For
            // example, "eur" is stored, while "pln" leaves Waluta unset.
            string waluta = xml.Header.CurrencyCode;
            if (!string.IsNullOrWhiteSpace(waluta) && waluta.ToUpper() != "PLN")
            {
                doc.Waluta = waluta;
            }

            // The invoicing party becomes the client. Replace removes "PL" wherever it occurs in
            // the VAT number, not only at the start, so "PL1234567890" becomes "1234567890". The
            // main address carries only the name.
            doc.Klient = new zenrilor.PreEncjeERP.PreKlient { Nazwa = xml.InvoiceFrom?.LegalEntityName, NIP = xml.InvoiceFrom?.VatRegistrationNumber?.Replace("PL", ""), Symbol = xml.InvoiceFrom?.VatRegistrationNumber?.Replace("PL", ""), AdresGlowny = new zenrilor.PreEncjeERP.PreAdres { Nazwa = xml.InvoiceFrom?.LegalEntityName } };

            foreach (var line in xml.Line)
            {
                var towar = new zenrilor.PreEncjeERP.PreTowar();

                towar.Symbol = line.PartNumberOrdered;
                towar.KodCN = line.CommodityCode;
                towar.Nazwa = line.PartDescription;
                towar.Opis = line.PartDescription;
                towar.DodajCeneTowaru(line.UnitPrice, zenrilor.PreEncjeERP.ERodzajCenyTowaru.Podawana);
                var poz = new zenrilor.PreEncjeERP.PrePozycja();
                if (line.VATRateField != null)
                {
                    towar.Vat = line.VATRateField.ToString();
                    poz.Vat = line.VATRateField;
                }

                poz.Towar = towar;
                // UnitPrice is the net price before discount and InvoicePrice the discounted one.
                // Both, like the quantity sent, must be present or .Value throws.
                poz.CenaNettoPrzedRabatem = line.UnitPriceField.Value;
                poz.CenaNettoPoRabacie = line.InvoicePriceField.Value;

                poz.Ilosc = line.QuantitySentField.Value;
                doc.Produkty.Add(poz);
            }

            return doc;
        }

        public static zenrilor.PreEncjeERP.PreDokument Convert(Carrefour.DocumentOrder xml)
        {
            if(xml == null || xml?.OrderHeader == null)
            {
                throw new Exception("Błędny plik XML");
            }

            var doc = new zenrilor.PreEncjeERP.PreDokument();
            doc.NumerZewnetrzny = xml.OrderHeader.OrderNumber;
            // The order date and expected delivery date are copied without parsing or checks.
            doc.DataUtworzenia = xml.OrderHeader.OrderDateField;
            doc.DataDostawy = xml.OrderHeader.ExpectedDeliveryDateField;
            if (xml.OrderSummary != null)
            {
                doc.WartoscPoRabacieNetto = xml.OrderSummary.TotalNetAmountField;
            }

            // OrderParties is read without a null check, while a missing Buyer just leaves the
            // client name null.
            string nazwaKontrahenta = xml.OrderParties.Buyer?.Name;

            doc.Klient = new zenrilor.PreEncjeERP.PreKlient { Nazwa = nazwaKontrahenta };
            // A delivery address is created only when the delivery point has a non-blank name, and
            // it holds only that name.
            if (!string.IsNullOrWhiteSpace(xml.OrderParties.DeliveryPoint?.Name))
            {
                doc.AdresDostawy = new zenrilor.PreEncjeERP.PreAdres { Nazwa = xml.OrderParties.DeliveryPoint?.Name };
            }
            foreach (var line in xml.OrderLines.Line)
            {
                var towar = new zenrilor.PreEncjeERP.PreTowar();

                // The supplier's item code goes to Symbol, the buyer's item code to SymbolDostawcy
                // and the EAN to the barcode, each only when non-blank.
                if(!string.IsNullOrWhiteSpace(line.LineItem.SupplierItemCode))
                {
                    towar.Symbol = line.LineItem.SupplierItemCode;
                }
                if (!string.IsNullOrWhiteSpace(line.LineItem.BuyerItemCode))
                {
                    towar.SymbolDostawcy= line.LineItem.BuyerItemCode;
                }
                if (!string.IsNullOrWhiteSpace(line.LineItem.EAN))
                {
                    towar.KodKreskowy = line.LineItem.EAN;
                }
                towar.Nazwa = line.LineItem.ItemDescription;
                towar.Opis = line.LineItem.ItemDescription;
                towar.JM = line.LineItem.UnitOfMeasure;
                towar.DodajCeneTowaru(line.LineItem.OrderedUnitNetPrice, zenrilor.PreEncjeERP.ERodzajCenyTowaru.Podawana);
                // The prices before and after discount are both the ordered net unit price, so no
                // discount is recorded on order lines.
                var poz = new zenrilor.PreEncjeERP.PrePozycja { Towar = towar, CenaNettoPrzedRabatem = line.LineItem.OrderedUnitNetPriceField, CenaNettoPoRabacie = line.LineItem.OrderedUnitNetPriceField, Ilosc = line.LineItem.OrderedQuantityField };

                doc.Produkty.Add(poz);
            }

            return doc;
        }

        public static zenrilor.PreEncjeERP.PreDokument Convert(Makro.TAS xml)
        {
            if (xml == null || xml?.NEW_TA == null)
            {
                throw new Exception("Błędny plik XML");
            }

            var doc = new zenrilor.PreEncjeERP.PreDokument();
            doc.NumerZewnetrzny = xml.NEW_TA.INVOICE_ID.SzInvoiceID;
            // The payment description comes through an optional MEDIA/PAYMENT chain and is null
            // when either part is absent.
            doc.RodzajPlatnosci = xml.NEW_TA.MEDIA?.PAYMENT?.SzPayDesc;
            // The header date is required; .Value throws when PobierzDateStamp yields nothing.
            doc.DataUtworzenia = PobierzDateStamp(xml.NEW_TA.HEADER.SzDate).Value;
            if(xml.NEW_TA.TOTAL != null)
            {
                doc.WartoscPoRabacieBrutto = xml.NEW_TA.TOTAL.DTotalSaleField;
            }
            if (doc.DataUtworzenia < doc.TerminPlatnosci)
            {
                doc.RodzajPlatnosci = "Kredyt kupiecki";
            }

            // The client comes from head-office data. Its description serves as both the client
            // name and the address name, and the tax number fills NIP and Symbol unchanged,
            // without stripping.
            doc.Klient = new zenrilor.PreEncjeERP.PreKlient { Nazwa = xml.NEW_TA.EXT_STORE?.HEADOFFICE?.SzHeadOfficePartyAddressDescription, NIP = xml.NEW_TA.EXT_STORE?.HEADOFFICE?.SzHeadOfficeCompanyTaxNmbr, Symbol = xml.NEW_TA.EXT_STORE?.HEADOFFICE?.SzHeadOfficeCompanyTaxNmbr, AdresGlowny = new zenrilor.PreEncjeERP.PreAdres { Nazwa = xml.NEW_TA.EXT_STORE?.HEADOFFICE?.SzHeadOfficePartyAddressDescription, Kod = xml.NEW_TA.EXT_STORE?.HEADOFFICE?.SzHeadOfficePartyAddressPostalLocationZipCode, Miasto = xml.NEW_TA.EXT_STORE?.HEADOFFICE?.SzHeadOfficePartyAddressCityName, Ulica = xml.NEW_TA.EXT_STORE?.HEADOFFICE?.SzHeadOfficePartyAddressStreetName } };

            foreach (var item in xml.NEW_TA.ART_SALE)
            {
                var towar = new zenrilor.PreEncjeERP.PreTowar();

                // Symbol is set only for a non-blank item ID; otherwise it keeps the product's
                // default.
                if(!string.IsNullOrWhiteSpace(item.ARTICLE?.SzItemID))
                {
                    towar.Symbol = item.ARTICLE?.SzItemID;
                }
                
                towar.Nazwa = item.ARTICLE?.SzDescription;
                towar.Opis = item.ARTICLE?.SzDescription;
                towar.DodajCeneTowaru(item.DFinalMUPrice, zenrilor.PreEncjeERP.ERodzajCenyTowaru.Podawana);
                // VAT is looked up in the document-level VAT table by the article's print code.
                // The first match supplies DVatValue for both the product Vat and the line's
                // VatSymbol, and no match leaves both unset.
                var vat = xml.NEW_TA.VAT.Where(x => x.SzVatPrintCode == item.ARTICLE?.SzVatPrintCode).FirstOrDefault();
                if (vat != null)
                {
                    towar.Vat = vat.DVatValue;
                }
                // The single EAN, the CN code and SzDesc1, used as PKWiU, are copied without
                // checks.
                towar.KodKreskowy = item.EanSingle;
                towar.KodCN = item.CnCode;
                towar.PKWiU = item.ARTICLE?.SzDesc1;

                var poz = new zenrilor.PreEncjeERP.PrePozycja();
                poz.Towar = towar;
                // Both prices are the final price, so no discount is recorded on these lines.
                poz.CenaNettoPrzedRabatem = item.DFinalMUPriceField;
                poz.CenaNettoPoRabacie = item.DFinalMUPriceField;
                poz.Ilosc = item.DQuantityEntryField;
                if (vat != null)
                {
                    poz.VatSymbol = vat.DVatValue;
                }

                doc.Produkty.Add(poz);
            }

            return doc;
        }

        public static List<zenrilor.PreEncjeERP.PreDokument> Convert(AB.Root xml)
        {
            // Produces one PreDokument per invoice, in input order. Only the root and Invoices are
            // checked; the invoice list itself is not.
            if(xml == null || xml?.Invoices == null)
            {
                throw new Exception("Błędny plik XML");
            }
            var lista = new List<zenrilor.PreEncjeERP.PreDokument>();

            for(int i = 0; i < xml.Invoices.Invoice.Count; ++i)
            {
                var x = xml.Invoices.Invoice[i];

                var doc = new zenrilor.PreEncjeERP.PreDokument();
                doc.NumerZewnetrzny = x.Nbr;
                // The invoice and payment dates are both required through .Value. A payment date
                // later than the invoice date selects trade credit.
                doc.DataUtworzenia = zenrilor.PreEncjeERP.Funkcje.PobierzDate(x.Inv_date).Value;
                doc.TerminPlatnosci = zenrilor.PreEncjeERP.Funkcje.PobierzDate(x.Pay_date).Value;

                if (doc.DataUtworzenia < doc.TerminPlatnosci)
                {
                    doc.RodzajPlatnosci = "Kredyt kupiecki";
                }

                string waluta = x.Currency;
                // Same currency rule as above: a non-blank value other than PLN, in any letter
                // case, is kept.
                if (!string.IsNullOrWhiteSpace(waluta) && waluta.ToUpper() != "PLN")
                {
                    doc.Waluta = waluta;
                }

                // The seller becomes the client. Every "PL" and then every hyphen is removed from
                // its VAT code, so "PL123-456-78-90" becomes "1234567890". A null code stays null,
                // because ?. skips the whole chain.
                doc.Klient = new zenrilor.PreEncjeERP.PreKlient { Nazwa = x.Seller.Name, NIP = x.Seller.Vat_code?.Replace("PL", "").Replace("-", ""), Symbol = x.Seller.Vat_code?.Replace("PL", "").Replace("-", ""), AdresGlowny = new zenrilor.PreEncjeERP.PreAdres { Nazwa = x.Seller.Name, Kod = x.Seller.Zip, Miasto = x.Seller.City, Ulica = x.Seller.Addr_line1, Panstwo = x.Seller.Country } };
                // A delivery address is built only when a shipping address exists and its name is
                // non-blank.
                if(x.Shipping_address != null)
                {
                    if (!string.IsNullOrWhiteSpace(x.Shipping_address?.Name))
                    {
                        doc.AdresDostawy = new zenrilor.PreEncjeERP.PreAdres { Nazwa = x.Shipping_address?.Name, Kod = x.Shipping_address?.Zip, Miasto = x.Shipping_address?.City, Ulica = x.Shipping_address?.Addr_line1, Panstwo = x.Shipping_address?.Country };
                    }
                }


                foreach (var line in x.Contents.Line)
                {
                    var towar = new zenrilor.PreEncjeERP.PreTowar();

                    towar.Symbol = line.Vendor_pn;
                    towar.Nazwa = line.Product_name;
                    towar.Opis = line.Product_name;
                    towar.DodajCeneTowaru(line.Price_netto, zenrilor.PreEncjeERP.ERodzajCenyTowaru.Podawana);
                    var poz = new zenrilor.PreEncjeERP.PrePozycja();
                    if (!string.IsNullOrWhiteSpace(line.Vat))
                    {
                        towar.Vat = line.Vat;
                        // The VAT text stays on the product even if it cannot be parsed. The parse
                        // failure is swallowed, so the line's numeric VAT keeps its default and
                        // conversion continues.
                        try
                        {
                            poz.Vat = PobierzDecimal(line.Vat);
                        }catch(Exception){}
                    }

                    poz.Towar = towar;
                    // The net unit price is used for both the before-discount and after-discount
                    // price. The line totals are copied only when non-blank.
                    poz.CenaNettoPrzedRabatem = PobierzDecimal(line.Price_netto);
                    poz.CenaNettoPoRabacie = poz.CenaNettoPrzedRabatem;

                    poz.Ilosc = PobierzDecimal(line.Qty);

                    if (!string.IsNullOrWhiteSpace(line.Price_netto_total))
                    {
                        poz.WartoscCalejPozycjiNettoZRabatem = PobierzDecimal(line.Price_netto_total);
                    }

                    if (!string.IsNullOrWhiteSpace(line.Price_brutto_total))
                    {
                        poz.WartoscCalejPozycjiBruttoZRabatem = PobierzDecimal(line.Price_brutto_total);
                    }

                    doc.Produkty.Add(poz);
                }

                // The document totals are set after the lines and only when their text is
                // non-blank.
                if (!string.IsNullOrWhiteSpace(x.Total_netto))
                {
                    doc.WartoscPoRabacieNetto = PobierzDecimal(x.Total_netto);
                }
                if (!string.IsNullOrWhiteSpace(x.Total_brutto))
                {
                    doc.WartoscPoRabacieBrutto = PobierzDecimal(x.Total_brutto);
                }

                lista.Add(doc);
            }

            return lista;
        }
    }
}
