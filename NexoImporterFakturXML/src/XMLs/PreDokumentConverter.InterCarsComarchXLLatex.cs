/*
 * Converts a further set of deserialized invoice models into the importer's document types. Most
 * overloads return one PreDokument, one returns a list with a PreDokument per invoice, and one
 * returns ErpLinkerDocuments with a single EDocument. Each rejects a null root or missing key
 * element with "Błędny plik XML", copies header values, and then turns each XML line into a
 * PreTowar/PrePozycja pair or a DocumentItem. Several overloads fill Klient from the seller's (or
 * the recipient's) name, NIP and address. The same overloads mark deferred payment as "Kredyt
 * kupiecki" when the creation date precedes the due date. The last overload rebuilds a PreDokument
 * from a string-only mirror, parsing each value and enum field.
 */
using zenrilor.PreEncjeERP;
using PreEncjeERP = zenrilor.PreEncjeERP;
using erpLinker_EDI_XML;
using NexoImporterFakturXML.XMLs.Latex;
using NexoImporterFakturXML.XMLs.Proman;
using System;
using System.Collections.Generic;

namespace NexoImporterFakturXML.XMLs
{
    public static partial class PreDokumentConverter
    {
        #region "PreDokument"

        /// <summary>
        /// Produces one PreDokument per Invoice element, in document order. Values arrive typed, so
        /// they are copied directly apart from casts and ToString calls.
        /// </summary>
        public static List<PreDokument> Convert(XmlOne xml)
        {
            if (xml == null || xml?.Invoice == null)
            {
                throw new Exception("Błędny plik XML");
            }

            var wynik = new List<PreDokument>();
            foreach (var invoice in xml.Invoice)
            {
                PreDokument preDokument = new PreDokument();

                preDokument.NumerZewnetrzny = invoice.InvoiceNumber;
                preDokument.RodzajPlatnosci = invoice.PaymentType;
                preDokument.TerminPlatnosci = invoice.DueDate;
                preDokument.DataUtworzenia = invoice.CreatedDate;
                preDokument.DataDostawy = invoice.CreatedDate;
                preDokument.WartoscPoRabacieBrutto = invoice.Total;
                // Currency is trimmed. PaymentType is copied first and then replaced by "Kredyt
                // kupiecki" when the due date is later than the creation date.
                preDokument.Waluta = invoice.Currency?.Trim();

                if (preDokument.DataUtworzenia < preDokument.TerminPlatnosci)
                {
                    preDokument.RodzajPlatnosci = "Kredyt kupiecki";
                }

                foreach (var item in invoice.Items)
                {
                    PreTowar preTowar = new PreTowar();

                    preTowar.Symbol = item.Code;
                    preTowar.Nazwa = item.Name;
                    preTowar.JM = item.QuantityUnit;
                    preTowar.DodajCeneTowaru(item.PriceAfterDiscount.ToString(), ERodzajCenyTowaru.DetalicznaBrutto);
                    preTowar.Vat = item.Vat.ToString();

                    // A name containing "transportu" in any casing, such as "Koszt Transportu",
                    // marks the goods item as a transport service. Other items keep the PreTowar
                    // default kind.
                    if (preTowar.Nazwa.ToLower().Contains("transportu"))
                    {
                        preTowar.Rodzaj = ERodzajTowaru.UslugaTransportu;
                    }

                    PrePozycja prePozycja = new PrePozycja();

                    prePozycja.Towar = preTowar;
                    // Both net prices come from PriceAfterDiscount, so the position shows no
                    // discount. The price list entry added above gets the same value as
                    // DetalicznaBrutto.
                    prePozycja.CenaNettoPrzedRabatem = item.PriceAfterDiscount;
                    prePozycja.CenaNettoPoRabacie = item.PriceAfterDiscount;
                    prePozycja.Vat = item.Vat;
                    prePozycja.Ilosc = (decimal)item.Amount;
                    prePozycja.JM = item.QuantityUnit;

                    preDokument.Produkty.Add(prePozycja);
                }
                wynik.Add(preDokument);
            }

            return wynik;
        }

        /// <summary>
        /// Maps header Nag and lines Poz into one PreDokument. Klient is taken from the seller
        /// fields, with Sprzedawca_nip used as both NIP and Symbol.
        /// </summary>
        public static PreDokument Convert(InterCars xml)
        {
            if (xml == null || xml?.Nag == null)
            {
                throw new Exception("Błędny plik XML");
            }

            PreDokument preDokument = new PreDokument();

            preDokument.NumerZewnetrzny = xml.Nag.Numer;
            // Only the issue date and the gross total are cast to non-nullable types, so they must
            // parse to a value. The due and delivery dates may stay null, and a null due date
            // makes the comparison below false, so no payment type is set.
            preDokument.TerminPlatnosci = PreEncjeERP.Funkcje.PobierzDate(xml.Nag.Dat_pl);
            preDokument.DataUtworzenia = (DateTime)PreEncjeERP.Funkcje.PobierzDate(xml.Nag.Dat_w);
            preDokument.DataDostawy = PreEncjeERP.Funkcje.PobierzDate(xml.Nag.Dat_w);
            preDokument.WartoscPoRabacieBrutto = (decimal)PreEncjeERP.Funkcje.PobierzDecimal(xml.Nag.War_b);
            preDokument.Waluta = xml.Nag.Wal_kod;

            if (preDokument.DataUtworzenia < preDokument.TerminPlatnosci)
            {
                preDokument.RodzajPlatnosci = "Kredyt kupiecki";
            }

            preDokument.Klient = new PreKlient()
            {
                Nazwa = xml.Nag.Sprzedawca_naz,
                NIP = xml.Nag.Sprzedawca_nip,
                Symbol = xml.Nag.Sprzedawca_nip,
            };

            foreach (Poz poz in xml.Poz)
            {
                PreTowar preTowar = new PreTowar();

                preTowar.Symbol = poz.Indeks;
                preTowar.SymbolDostawcy = poz.Tow_kod;
                preTowar.Nazwa = poz.Nazwa;
                preTowar.Opis = poz.Opis;
                // Every goods item gets the fixed unit "szt.", whatever the XML holds.
                preTowar.JM = "szt.";

                // Cendet and Cenadet are both optional and handled in that order. Each non-blank
                // one is passed to DodajCeneTowaru. For CenaNettoPrzedRabatem below, Cenadet
                // overwrites Cendet when both are present.
                if (!string.IsNullOrWhiteSpace(poz.Cendet))
                {
                    preTowar.DodajCeneTowaru(poz.Cendet, ERodzajCenyTowaru.DetalicznaBrutto);
                }

                if (!string.IsNullOrWhiteSpace(poz.Cenadet))
                {
                    preTowar.DodajCeneTowaru(poz.Cenadet, ERodzajCenyTowaru.DetalicznaBrutto);
                }

                preTowar.Vat = poz.Vat.ToString();

                if (preTowar.Nazwa.ToLower().Contains("transportu"))
                {
                    preTowar.Rodzaj = ERodzajTowaru.UslugaTransportu;
                }

                preTowar.KodCN = poz.Cn;
                preTowar.KodGTU = poz.Gtu;

                try
                {
                    // Kod_kre may hold several comma-separated barcodes, and only the first
                    // non-blank one, trimmed, is kept: " , 111 ,222" gives "111". Any exception is
                    // swallowed and leaves KodKreskowy unset.
                    if (!string.IsNullOrWhiteSpace(poz.Kod_kre))
                    {
                        foreach (var item in poz.Kod_kre.Split(','))
                        {
                            if (!string.IsNullOrWhiteSpace(item))
                            {
                                preTowar.KodKreskowy = item.Trim();

                                break;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {

                }

                PrePozycja prePozycja = new PrePozycja();
                prePozycja.Towar = preTowar;

                if (!string.IsNullOrWhiteSpace(poz.Cendet))
                {
                    prePozycja.CenaNettoPrzedRabatem = (decimal)PreEncjeERP.Funkcje.PobierzDecimal(poz.Cendet);
                }

                if (!string.IsNullOrWhiteSpace(poz.Cenadet))
                {
                    prePozycja.CenaNettoPrzedRabatem = (decimal)PreEncjeERP.Funkcje.PobierzDecimal(poz.Cenadet);
                }

                // Cena, Vat and Ilosc are cast from nullable decimals, so each must yield a value
                // or the cast throws InvalidOperationException.
                prePozycja.CenaNettoPoRabacie = (decimal)PreEncjeERP.Funkcje.PobierzDecimal(poz.Cena);
                prePozycja.Vat = (decimal)PreEncjeERP.Funkcje.PobierzDecimal(poz.Vat);
                prePozycja.Ilosc = (decimal)PreEncjeERP.Funkcje.PobierzDecimal(poz.Ilosc);

                preDokument.Produkty.Add(prePozycja);
            }

            return preDokument;
        }

        /// <summary>
        /// The guard requires Id to be present. The model already carries typed dates and amounts,
        /// which are assigned without parsing.
        /// </summary>
        public static PreDokument Convert(GreenMail24 xml)
        {
            if (xml == null || xml?.Id == null)
            {
                throw new Exception("Błędny plik XML");
            }

            PreDokument preDokument = new PreDokument();

            preDokument.NumerZewnetrzny = xml.NumerDokumentu;
            preDokument.TerminPlatnosci = xml.DataPłatności;
            preDokument.DataUtworzenia = xml.DataWystawienia;
            preDokument.DataDostawy = xml.DataSprzedaży;
            preDokument.WartoscPoRabacieBrutto = xml.KwotaRazem.Brutto;

            if (preDokument.DataUtworzenia < preDokument.TerminPlatnosci)
            {
                preDokument.RodzajPlatnosci = "Kredyt kupiecki";
            }

            // The seller becomes Klient, with its NIP reused as Symbol and a main address built
            // from postal code, town and street.
            preDokument.Klient = new PreKlient()
            {
                Nazwa = xml.Sprzedawca.Nazwa,
                NIP = xml.Sprzedawca.Nip,
                Symbol = xml.Sprzedawca.Nip,

                AdresGlowny = new PreAdres()
                {
                    Nazwa = xml.Sprzedawca.Nazwa,
                    Kod = xml.Sprzedawca.KodPocztowy,
                    Miasto = xml.Sprzedawca.Miejscowość,
                    Ulica = xml.Sprzedawca.Adres
                },
            };

            foreach (var item in xml.Pozycje.PozycjeDokumentu)
            {
                PreTowar preTowar = new PreTowar();

                preTowar.Symbol = item.Materiał;
                preTowar.Nazwa = item.NazwaMateriału;
                preTowar.Opis = item.NazwaMateriału;
                preTowar.JM = item.JednostkaSprzedaży.Trim();
                preTowar.DodajCeneTowaru(item.CenaNetto.ToString(), ERodzajCenyTowaru.DetalicznaBrutto);

                // The VAT rate is derived by WyliczStawkeVat from the line's net and gross values
                // rather than read. The same result feeds the goods item's Vat text and the
                // position's Vat.
                decimal vat = WyliczStawkeVat(item.WartośćNetto.ToString(), item.WartośćBrutto);

                preTowar.Vat = vat.ToString();
                preTowar.KodKreskowy = item.EAN;

                PrePozycja prePozycja = new PrePozycja();

                prePozycja.Towar = preTowar;
                prePozycja.CenaNettoPrzedRabatem = item.CenaNetto;
                prePozycja.CenaNettoPoRabacie = item.CenaNetto;
                prePozycja.Ilosc = (decimal)item.Ilość;
                prePozycja.Vat = vat;

                preDokument.Produkty.Add(prePozycja);
            }

            return preDokument;
        }

        /// <summary>
        /// Creation and delivery dates are cast and must parse to a value. The due date may be
        /// null, which makes the credit check below false.
        /// </summary>
        public static PreDokument Convert(ComarchXL xml)
        {
            if (xml == null || xml?.InvoiceHeader == null)
            {
                throw new Exception("Błędny plik XML");
            }

            PreDokument preDokument = new PreDokument();

            preDokument.NumerZewnetrzny = xml.InvoiceHeader.InvoiceNumber;
            preDokument.TerminPlatnosci = PreEncjeERP.Funkcje.PobierzDate(xml.InvoiceHeader.InvoicePaymentDueDate);
            preDokument.DataUtworzenia = (DateTime)PreEncjeERP.Funkcje.PobierzDate(xml.InvoiceHeader.InvoiceDate);
            preDokument.DataDostawy = (DateTime)PreEncjeERP.Funkcje.PobierzDate(xml.InvoiceHeader.SalesDate);

            // The gross total is parsed only when InvoiceSummary exists and TotalGrossAmount is
            // non-blank.
            if (!string.IsNullOrWhiteSpace(xml.InvoiceSummary?.TotalGrossAmount))
            {
                preDokument.WartoscPoRabacieBrutto = PobierzDecimal(xml.InvoiceSummary.TotalGrossAmount);
            }

            if (preDokument.DataUtworzenia < preDokument.TerminPlatnosci)
            {
                preDokument.RodzajPlatnosci = "Kredyt kupiecki";
            }


            preDokument.Klient = new PreKlient()
            {
                Nazwa = xml.InvoiceParties.Seller?.Name,
                NIP = xml.InvoiceParties.Seller?.TaxID,
                Symbol = xml.InvoiceParties.Seller?.TaxID,

                AdresGlowny = new PreAdres()
                {
                    Nazwa = xml.InvoiceParties.Seller?.Name,
                    Kod = xml.InvoiceParties.Seller?.PostalCode,
                    Miasto = xml.InvoiceParties.Seller?.CityName,
                    Ulica = xml.InvoiceParties.Seller?.StreetAndNumber,
                    Panstwo = xml.InvoiceParties.Seller?.Country,
                },
            };

            foreach (var item in xml.InvoiceLines.Line)
            {
                PreTowar preTowar = new PreTowar();

                // Symbol prefers SupplierItemCode over Index: Index "X1" with SupplierItemCode
                // "S9" gives "S9", and Index alone gives "X1". With neither, Symbol stays unset.
                // SymbolDostawcy receives the supplier code even when it is null.
                if (!string.IsNullOrWhiteSpace(item.LineItem?.Index))
                {
                    preTowar.Symbol = item.LineItem.Index;
                }

                //Przeciążenie jakby ktoś wolał po kodzie dostawcy
                if (!string.IsNullOrWhiteSpace(item.LineItem?.SupplierItemCode))
                {
                    preTowar.Symbol = item.LineItem?.SupplierItemCode;
                }

                preTowar.SymbolDostawcy = item.LineItem?.SupplierItemCode;

                preTowar.Nazwa = item.LineItem.ItemDescription;
                preTowar.Opis = item.LineItem.ItemDescription;
                preTowar.JM = item.LineItem?.UnitOfMeasure?.Trim();
                preTowar.DodajCeneTowaru(item.LineItem.InvoiceUnitNetPrice.ToString(), ERodzajCenyTowaru.DetalicznaBrutto);
                preTowar.Vat = item.LineItem?.TaxRate.ToString();
                preTowar.KodKreskowy = item.LineItem?.EAN;

                PrePozycja prePozycja = new PrePozycja();

                prePozycja.Towar = preTowar;

                // Price, quantity and tax rate are each parsed only when non-blank, so a missing
                // value keeps PrePozycja's default. The same unit net price fills both
                // before-discount and after-discount prices.
                if (!string.IsNullOrWhiteSpace(item.LineItem.InvoiceUnitNetPrice))
                {
                    prePozycja.CenaNettoPrzedRabatem = PobierzDecimal(item.LineItem.InvoiceUnitNetPrice);
                }

                if (!string.IsNullOrWhiteSpace(item.LineItem.InvoiceUnitNetPrice))
                {
                    prePozycja.CenaNettoPoRabacie = PobierzDecimal(item.LineItem.InvoiceUnitNetPrice);
                }

                if (!string.IsNullOrWhiteSpace(item.LineItem.InvoiceQuantity))
                {
                    prePozycja.Ilosc = PobierzDecimal(item.LineItem.InvoiceQuantity);
                }

                if (!string.IsNullOrWhiteSpace(item.LineItem.TaxRate))
                {
                    prePozycja.Vat = PobierzDecimal(item.LineItem.TaxRate);
                }

                preDokument.Produkty.Add(prePozycja);
            }

            return preDokument;
        }

        /// <summary>
        /// Reads identification, payment details, recipient and items into one PreDokument, with
        /// the delivery date equal to the creation date. Klient gets only the recipient's name and
        /// address, with no NIP.
        /// </summary>
        public static PreDokument Convert(Latex.Invoice xml)
        {
            if (xml == null || xml == null || xml.EntityIdentification?.InvoiceIdentifier == null)
            {
                throw new Exception("Błędny plik XML");
            }

            PreDokument preDokument = new PreDokument();

            preDokument.NumerZewnetrzny = xml.EntityIdentification?.InvoiceIdentifier;
            // The due date is recovered from the payment method text, which is lowercased before
            // "przelew" and every space are removed. A value such as "Przelew <date>" therefore
            // leaves only the date text for PobierzDate. A null result makes the credit check
            // below false.
            preDokument.TerminPlatnosci = PreEncjeERP.Funkcje.PobierzDate(xml.PaytmentDetails.PaymentMethod?.ToLower()?.Replace("przelew", "")?.Replace(" ", ""));
            preDokument.DataUtworzenia = (DateTime)PreEncjeERP.Funkcje.PobierzDate(xml.EntityIdentification.Dates.CreateDate);
            preDokument.DataDostawy = preDokument.DataUtworzenia;
            if (!string.IsNullOrWhiteSpace(xml.InvoiceSummary?.TotalPrice))
            {
                preDokument.WartoscPoRabacieBrutto = PobierzDecimal(xml.InvoiceSummary.TotalPrice);
            }

            if (preDokument.DataUtworzenia < preDokument.TerminPlatnosci)
            {
                preDokument.RodzajPlatnosci = "Kredyt kupiecki";
            }

            //no nie da sa wyciagnac NIP z lateks bez recipienta....
            preDokument.Klient = new PreKlient()
            {
                Nazwa = xml.Recipient.RecipientAddress.Name,
                AdresGlowny = new PreAdres()
                {
                    Nazwa = xml.Recipient.RecipientAddress.Name,
                    Kod = xml.Recipient.RecipientAddress.ZipCode,
                    Miasto = xml.Recipient.RecipientAddress.City,
                    Ulica = xml.Recipient.RecipientAddress.Address,
                },
            };

            foreach (var item in xml.InvoiceItems.InvoiceItem)
            {
                PreTowar preTowar = new PreTowar();

                // Symbol is set only for a non-blank ItemIdentifier. ItemTax is used as the goods
                // item's Vat text and, parsed, as the position's Vat.
                if (!string.IsNullOrWhiteSpace(item.InvoicePosition.ItemIdentifier))
                {
                    preTowar.Symbol = item.InvoicePosition.ItemIdentifier;
                }
                preTowar.Nazwa = item.InvoicePosition.ItemName;

                preTowar.Nazwa = item.InvoicePosition.ItemName;
                preTowar.JM = item.InvoicePosition.ItemMeasure?.Trim();
                preTowar.DodajCeneTowaru(item.InvoicePosition.ItemPriceExTax.ToString(), ERodzajCenyTowaru.DetalicznaBrutto);
                preTowar.Vat = item.InvoicePosition.ItemTax;

                PrePozycja prePozycja = new PrePozycja();

                prePozycja.Towar = preTowar;
                prePozycja.CenaNettoPrzedRabatem = PobierzDecimal(item.InvoicePosition.ItemPriceExTax);
                prePozycja.CenaNettoPoRabacie = PobierzDecimal(item.InvoicePosition.ItemPriceExTax);
                prePozycja.Ilosc = PobierzDecimal(item.InvoicePosition.ItemQuantity);
                prePozycja.Vat = PobierzDecimal(item.InvoicePosition.ItemTax);

                preDokument.Produkty.Add(prePozycja);
            }

            // Net and gross totals are assigned after the lines without any guard. The gross value
            // replaces the one set conditionally above.
            preDokument.WartoscPoRabacieNetto = PobierzDecimal(xml.InvoiceSummary.TotalPriceExTax);
            preDokument.WartoscPoRabacieBrutto = PobierzDecimal(xml.InvoiceSummary.TotalPrice);
            return preDokument;
        }

        /// <summary>
        /// Builds a single-EDocument ErpLinkerDocuments from header, parties, summary and lines.
        /// The header totals are parsed only when present.
        /// </summary>
        public static ErpLinkerDocuments Convert(DocumentInvoice xml)
        {
            if (xml == null || xml?.InvoiceHeader == null)
            {
                throw new Exception("Błędny plik XML");
            }

            ErpLinkerDocuments erpLinkerDocument = new ErpLinkerDocuments();

            erpLinkerDocument.Documents = new List<EDocument>();

            EDocument eDocument = new EDocument();

            eDocument.NumberExternal = xml.InvoiceHeader.InvoiceNumber;
            eDocument.CreationDate = xml.InvoiceHeader.InvoiceDate;
            eDocument.DeliveryDate = xml.InvoiceHeader.SalesDate;
            eDocument.PaymentDueDate = xml.InvoiceHeader.InvoicePaymentDueDate;

            if (!string.IsNullOrWhiteSpace(xml.InvoiceSummary?.TotalGrossAmount))
            {
                eDocument.Summary.TotalWithTax = PobierzDecimal(xml.InvoiceSummary.TotalGrossAmount);
            }
            if (!string.IsNullOrWhiteSpace(xml.InvoiceSummary?.TotalNetAmount))
            {
                eDocument.Summary.Subtotal = PobierzDecimal(xml.InvoiceSummary.TotalNetAmount);
            }

            // When the due date falls after the sales date the document is marked "Kredyt
            // kupiecki"; otherwise PaymentTypeName is not set.
            if (eDocument.DeliveryDateField < eDocument.PaymentDueDateField)
            {
                eDocument.PaymentTypeName = "Kredyt kupiecki";
            }

            // Tax IDs lose hyphens and spaces. A missing Seller or Buyer gives an AddressData
            // whose fields are null.
            eDocument.Seller = new AddressData()
            {
                CompanyName = xml.InvoiceParties.Seller?.Name,
                TaxID = xml.InvoiceParties.Seller?.TaxID?.Replace("-", "")?.Replace(" ", ""),
            };
            eDocument.Buyer = new AddressData()
            {
                CompanyName = xml.InvoiceParties.Buyer?.Name,
                TaxID = xml.InvoiceParties.Buyer?.TaxID?.Replace("-", "")?.Replace(" ", ""),
            };

            eDocument.Items = new List<DocumentItem>();

            foreach (var item in xml.InvoiceLines.Line)
            {
                DocumentItem eTowar = new DocumentItem();

                // SKU is the supplier's item code. UnitPrice and UnitPriceAfterDiscount share
                // InvoiceUnitNetPrice, and PKWiU comes from TaxReference.ReferenceNumber.
                eTowar.SKU = item.LineItem?.SupplierItemCode;
                eTowar.Name = item.LineItem.ItemDescription;
                eTowar.Quantity = PobierzDecimal(item.LineItem.InvoiceQuantity);
                eTowar.Amount = PobierzDecimal(item.LineItem.NetAmount);
                eTowar.TaxCode = item.LineItem?.TaxRate;
                // The unit is trimmed before "PCE" is replaced with "szt", so " PCE " gives "szt".
                eTowar.UnitOfMeasure = item.LineItem?.UnitOfMeasure?.Trim()?.Replace("PCE", "szt");
                eTowar.UnitPrice = PobierzDecimal(item.LineItem.InvoiceUnitNetPrice);
                eTowar.UnitPriceAfterDiscount = PobierzDecimal(item.LineItem.InvoiceUnitNetPrice);
                eTowar.PKWiU = item.LineItem?.TaxReference?.ReferenceNumber;

                eDocument.Items.Add(eTowar);
            }

            erpLinkerDocument.Documents.Add(eDocument);

            return erpLinkerDocument;
        }

        /// <summary>
        /// Rebuilds a PreDokument from a string-only mirror of the same structure. Dates go through
        /// PobierzDate, Numer through PobierzInt, header totals and goods measures through
        /// PobierzDecimal_NotNull, and enum fields through Enum.TryParse. A null LiczonyOdNetto
        /// becomes true.
        /// </summary>
        public static PreDokument Convert(PreDokumentStr.PreDokument xml)
        {
            if (xml == null || xml?.Produkty == null)
            {
                throw new Exception("Błędny plik XML");
            }

            PreDokument preDokument = new PreDokument()
            {
                DataDostawy = PreEncjeERP.Funkcje.PobierzDate(xml.DataDostawy),
                DataOtrzymania = PreEncjeERP.Funkcje.PobierzDate(xml.DataOtrzymania),
                DataUtworzenia = (DateTime)PreEncjeERP.Funkcje.PobierzDate(xml.DataUtworzenia),
                InformacjeDodatkowe = xml.InformacjeDodatkowe,
                Kategoria = xml.Kategoria,
                KSeF_ID = xml.KSeF_ID,
                KSeF_Data = PreEncjeERP.Funkcje.PobierzDate(xml.KSeF_Data),
                LiczonyOdNetto = xml.LiczonyOdNetto == null ? true : xml.LiczonyOdNetto,
                Magazyn = xml.Magazyn,
                MagazynDo = xml.MagazynDo,
                MetodaKasowa = xml.MetodaKasowa,
                Numer = PreEncjeERP.Funkcje.PobierzInt(xml.Numer),
                NumerPelny = xml.NumerPelny,
                NumerZewnetrzny = xml.NumerZewnetrzny,
                NumerZewnetrzny2 = xml.NumerZewnetrzny2,
                PanstwoKonsumenta = xml.PanstwoKonsumenta,
                PanstwoRozpoczeciaWysylki = xml.PanstwoRozpoczeciaWysylki,
                Podtytul = xml.Podtytul,
                PodzielonaPlatnosc = xml.PodzielonaPlatnosc,
                RodzajPlatnosci = xml.RodzajPlatnosci,
                StatusDokumentuWERP = xml.StatusDokumentuWERP,
                TerminPlatnosci = PreEncjeERP.Funkcje.PobierzDate(xml.TerminPlatnosci),
                TerminRealizacji = PreEncjeERP.Funkcje.PobierzDate(xml.TerminRealizacji),
                UslugaTransportu = xml.UslugaTransportu,
                UslugaTransportuStawkaVat = xml.UslugaTransportuStawkaVat,
                UslugaTransportuUwagi = xml.UslugaTransportuUwagi,
                UslugaTransportuCenaNetto = PreEncjeERP.Funkcje.PobierzDecimal(xml.UslugaTransportuCenaNetto),
                UslugaTransportuCenaBrutto = PreEncjeERP.Funkcje.PobierzDecimal(xml.UslugaTransportuCenaBrutto),
                Uwagi = xml.Uwagi,
                Waluta = xml.Waluta,
                WartoscBrutto = PreEncjeERP.Funkcje.PobierzDecimal_NotNull(xml.WartoscBrutto),
                WartoscNetto = PreEncjeERP.Funkcje.PobierzDecimal_NotNull(xml.WartoscNetto),
                WartoscPoRabacieBrutto = PreEncjeERP.Funkcje.PobierzDecimal_NotNull(xml.WartoscPoRabacieBrutto),
                WartoscPoRabacieNetto = PreEncjeERP.Funkcje.PobierzDecimal_NotNull(xml.WartoscPoRabacieNetto),
                WartoscWplacona = PreEncjeERP.Funkcje.PobierzDecimal_NotNull(xml.WartoscWplacona),
            };

            // This TryParse is case-sensitive and also accepts numeric text. The ZD initial value
            // is overwritten by the out argument either way. TypDokumentu is assigned only on
            // success and otherwise keeps whatever PreDokument sets.
            ETypDokumentu_HandloMag parsedDocumentType = ETypDokumentu_HandloMag.ZD;

            // spróbuj sparsować, wyrzuc wartość domyślną jeśli nie ma
            if (Enum.TryParse(xml.TypDokumentu, out parsedDocumentType))
            {
                preDokument.TypDokumentu = parsedDocumentType;
            }
            
            // sprawdzenie czy procedura marży otrzymana w tagu xml to prawdziwy ERodzajProceduryMarzy
            ERodzajProceduryMarzy rodzajProceduryMarzy;
            // Parsing ignores case and also requires Enum.IsDefined, because TryParse accepts
            // numeric text such as "99" that names no member. Blank or null text leaves
            // RodzajProceduryMarzy unset. Any other unrecognised text throws BladDanychPliku
            // listing the allowed names.
            if (Enum.TryParse(xml.RodzajProceduryMarzy, true, out rodzajProceduryMarzy) && Enum.IsDefined(typeof(ERodzajProceduryMarzy), rodzajProceduryMarzy))
            {
                preDokument.RodzajProceduryMarzy = rodzajProceduryMarzy;
            }
            else if (!string.IsNullOrWhiteSpace(xml.RodzajProceduryMarzy))
            {
                throw new BladDanychPliku($"Nierozpoznany rodzaj procedury marży \"{xml.RodzajProceduryMarzy}\" (dozwolone: {string.Join(", ", Enum.GetNames(typeof(ERodzajProceduryMarzy)))})");
            }

            // RodzajTransakcjiVAT is assigned only after a successful case-sensitive parse;
            // otherwise PreDokument keeps its own value.
            ERodzajTransakcjiVAT rodzajTransakcjiVAT = ERodzajTransakcjiVAT.KrajowaStandardowa;
            if (Enum.TryParse(xml.RodzajTransakcjiVAT, out rodzajTransakcjiVAT))
            {
                preDokument.RodzajTransakcjiVAT = rodzajTransakcjiVAT;
            }

            // Klient, Odbiorca and the payer each go through KonwertujKlienta, and the delivery
            // address goes through KonwertujAdres.
            preDokument.Klient = KonwertujKlienta(xml.Klient);
            preDokument.Odbiorca = KonwertujKlienta(xml.Odbiorca);
            preDokument.PlatnikDane = KonwertujKlienta(xml.Platnik);
            preDokument.AdresDostawy = KonwertujAdres(xml.AdresDostawy);

            // Each PrePozycja element becomes a PreTowar copied field by field from p.Towar, which
            // every position needs.
            foreach (var p in xml.Produkty.PrePozycja)
            {
                PreTowar t = new PreTowar()
                {
                    AdresWWW = p.Towar.AdresWWW,
                    CenaBrutto = PreEncjeERP.Funkcje.PobierzDecimal_NotNull(p.Towar.CenaBrutto),
                    CenaNetto = PreEncjeERP.Funkcje.PobierzDecimal_NotNull(p.Towar.CenaNetto),
                    CenaKartotekowaNetto = PreEncjeERP.Funkcje.PobierzDecimal_NotNull(p.Towar.CenaKartotekowaNetto),
                    Dlugosc = PreEncjeERP.Funkcje.PobierzDecimal_NotNull(p.Towar.Dlugosc),
                    JM = p.Towar.JM,
                    KodCN = p.Towar.KodCN,
                    KodGTU = p.Towar.KodGTU,
                    KodKreskowy = p.Towar.KodKreskowy,
                    Nazwa = p.Towar.Nazwa,
                    NazwaDostawcy = p.Towar.NazwaDostawcy,
                    NazwaProducenta = p.Towar.NazwaProducenta,
                    Opis = p.Towar.Opis,
                    OpisPelny = p.Towar.OpisPelny,
                    PKWiU = p.Towar.PKWiU,
                    PoleIdentyfikacyjne = p.Towar.PoleIdentyfikacyjne,
                    PoleWlasne = p.Towar.PoleWlasne,
                    Symbol = p.Towar.Symbol,
                    SymbolDostawcy = p.Towar.SymbolDostawcy,
                    Uwagi = p.Towar.Uwagi,
                    SymbolProducenta = p.Towar.SymbolProducenta,
                    Vat = p.Towar.Vat,
                    Szerokosc = PreEncjeERP.Funkcje.PobierzDecimal_NotNull(p.Towar.Szerokosc),
                    Waga = PreEncjeERP.Funkcje.PobierzDecimal_NotNull(p.Towar.Waga),
                    Wysokosc = PreEncjeERP.Funkcje.PobierzDecimal_NotNull(p.Towar.Wysokosc),
                    SymboleSkladnikow = p.Towar.SymboleSkladnikow
                };

                // The goods kind is set only when Rodzaj parses case-sensitively; otherwise the
                // new PreTowar keeps its default.
                ERodzajTowaru e = ERodzajTowaru.Normalny;
                if (Enum.TryParse(p.Towar.Rodzaj, out e))
                {
                    t.Rodzaj = e;
                }

                // Quantity uses PobierzDecimal_NotNull, while prices, VAT, margin cost and line
                // totals store PobierzDecimal results directly.
                PrePozycja pre = new PrePozycja()
                {
                    CenaBruttoPoRabacie = PreEncjeERP.Funkcje.PobierzDecimal(p.CenaBruttoPoRabacie),
                    CenaBruttoPrzedRabatem = PreEncjeERP.Funkcje.PobierzDecimal(p.CenaBruttoPrzedRabatem),
                    CenaNettoPoRabacie = PreEncjeERP.Funkcje.PobierzDecimal(p.CenaNettoPoRabacie),
                    CenaNettoPrzedRabatem = PreEncjeERP.Funkcje.PobierzDecimal(p.CenaNettoPrzedRabatem),
                    Ilosc = PreEncjeERP.Funkcje.PobierzDecimal_NotNull(p.Ilosc),
                    JM = p.JM,
                    KodDostawy = p.KodDostawy,
                    OpisPozycji = p.OpisPozycji,
                    Vat = PreEncjeERP.Funkcje.PobierzDecimal(p.Vat),
                    VatSymbol = p.VatSymbol,
                    WartoscCalejPozycjiBrutto = PreEncjeERP.Funkcje.PobierzDecimal(p.WartoscCalejPozycjiBrutto),
                    WartoscCalejPozycjiBruttoZRabatem = PreEncjeERP.Funkcje.PobierzDecimal(p.WartoscCalejPozycjiBruttoZRabatem),
                    WartoscCalejPozycjiNetto = PreEncjeERP.Funkcje.PobierzDecimal(p.WartoscCalejPozycjiNetto),
                    WartoscCalejPozycjiNettoZRabatem = PreEncjeERP.Funkcje.PobierzDecimal(p.WartoscCalejPozycjiNettoZRabatem),
                    KosztDlaMarzyJednostkowy = PreEncjeERP.Funkcje.PobierzDecimal(p.KosztDlaMarzyJednostkowy),
                    Towar = t,
                };

                preDokument.Produkty.Add(pre);
            }

            return preDokument;
        }
        #endregion
    }
}
