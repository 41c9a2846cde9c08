/*
 * Turns parsed invoice XML objects from five supplier formats (Platon, PromonotesCrm, Kamsoft,
 * Softwork, ComarchOptima) into PreDokument objects ready for import. Each Convert overload first
 * checks the root and header, then fills the document number, dates and totals, and builds a
 * PreKlient with a PreAdres. It then walks the invoice lines, creating one PrePozycja per line
 * that wraps a new PreTowar. The payment kind "Kredyt kupiecki" is set whenever the due date falls
 * after the issue date. Kamsoft files can hold several invoices, so that overload returns a list,
 * while the others return one document; malformed input raises a plain Exception with a Polish
 * message.
 */
using System;
using System.Linq;
using zenrilor.PreEncjeERP;
using PreDokument = zenrilor.PreEncjeERP.PreDokument;
using NexoImporterFakturXML.XMLs.Kamsoft;
using NexoImporterFakturXML.XMLs.Platon;
using NexoImporterFakturXML.XMLs.PreDokumentStr;
using NexoImporterFakturXML.XMLs.PromonotesCrm;
using NexoImporterFakturXML.XMLs.Softwork;

namespace NexoImporterFakturXML.XMLs
{
    public static partial class PreDokumentConverter
    {
        /// <summary>
        /// Returns null for a null input; otherwise copies the contact and identity fields one to
        /// one and converts the main address only when one is present.
        /// </summary>
        private static PreKlient KonwertujKlienta(Klient klient)
        {
            if (klient == null)
                return null;
            var result = new PreKlient
            {
                Nazwa = klient.Nazwa,
                NIP = klient.NIP,
                Symbol = klient.Symbol,
                Email = klient.Email,
                NazwaPelna = klient.NazwaPelna,
                NIPUE = klient.NIPUE,
                NrRachunku = klient.NrRachunku,
                OsobaImie = klient.OsobaImie,
                OsobaNazwisko = klient.OsobaNazwisko,
                OsobaPESEL = klient.OsobaPESEL,
                Telefon = klient.Telefon,
                REGON = klient.REGON,
                IdentyfikatorWewnetrzny = klient.IdentyfikatorWewnetrzny
            };
            // Enum.TryParse also accepts numeric text such as "7", which can yield a value with no
            // named member, so IsDefined rejects it; when either check fails, Typ keeps the
            // default that PreKlient gives it.
            if (Enum.TryParse<EPreKlientTyp>(klient.Typ, true, out var typ) && Enum.IsDefined(typeof(EPreKlientTyp), typ))
            {
                result.Typ = typ;
            }
            if (klient.AdresGlowny != null)
            {
                result.AdresGlowny = KonwertujAdres(klient.AdresGlowny);
            }
            return result;
        }

        /// <summary>
        /// Returns null for a null address, otherwise a PreAdres with the same eight fields copied
        /// over.
        /// </summary>
        private static PreAdres KonwertujAdres(AdresGlowny adres)
        {
            if (adres == null)
                return null;
            return new PreAdres
            {
                Kod = adres.Kod,
                Miasto = adres.Miasto,
                Nazwa = adres.Nazwa,
                Panstwo = adres.Panstwo,
                Ulica = adres.Ulica,
                Powiat = adres.Powiat,
                Telefon = adres.Telefon,
                Wojewodztwo = adres.Wojewodztwo
            };
        }
        
        /// <summary>
        /// Platon invoice: the Seller becomes the document's Klient, and its TaxID is used as both
        /// NIP and Symbol.
        /// </summary>
        public static PreDokument Convert(Platon.DocumentInvoice xml)
        {
            if (xml == null || xml?.InvoiceHeader == null)
                throw new Exception("Błędny plik XML");

            PreDokument preDokument = new PreDokument();

            preDokument.NumerZewnetrzny = xml.InvoiceHeader.InvoiceNumber;

            // The due date may stay empty, but the issue and sales dates are read through .Value,
            // so both must parse or the conversion fails.
            preDokument.TerminPlatnosci = xml.InvoiceHeader.InvoicePaymentDueDate.PobierzDate();
            preDokument.DataUtworzenia = xml.InvoiceHeader.InvoiceDate.PobierzDate().Value;
            preDokument.DataDostawy = xml.InvoiceHeader.SalesDate.PobierzDate().Value;
            if (xml.InvoiceSummary != null)
            {
                preDokument.WartoscPoRabacieBrutto = xml.InvoiceSummary.TotalGrossAmountField.Value;
            }

            // A comparison with an empty due date is false, so the payment kind stays unset; e.g.
            // issued 1 March and due 15 March gives "Kredyt kupiecki", while a same-day due date
            // does not.
            if( preDokument.DataUtworzenia < preDokument.TerminPlatnosci)
            {
                preDokument.RodzajPlatnosci = "Kredyt kupiecki";
            }

            var waluta = xml.InvoiceHeader.InvoiceCurrency;
            // The check ignores case through ToUpper, so "pln" is treated as the home currency and
            // leaves Waluta unset, while "eur" is stored exactly as written.
            if (!string.IsNullOrWhiteSpace(waluta) && waluta.ToUpper() != "PLN")
            {
                preDokument.Waluta = waluta;
            }

            // InvoiceParties itself is read directly; only Seller is null-conditional, so a
            // missing Seller still yields a Klient and an address object whose fields are all
            // null.
            preDokument.Klient = new PreKlient
            {
                Nazwa = xml.InvoiceParties.Seller?.Name,
                NIP = xml.InvoiceParties.Seller?.TaxID,
                Symbol = xml.InvoiceParties.Seller?.TaxID,

                AdresGlowny = new PreAdres
                {
                    Nazwa = xml.InvoiceParties.Seller?.Name,
                    Kod = xml.InvoiceParties.Seller?.PostalCode,
                    Miasto = xml.InvoiceParties.Seller?.CityName,
                    Ulica = xml.InvoiceParties.Seller?.StreetAndNumber ,
                    Panstwo = xml.InvoiceParties.Seller?.Country

                }
            };
            // InvoiceLines and its Line collection are iterated without checks, so both must be
            // present.
            foreach (var item in xml.InvoiceLines.Line)
            {
                var towar = new PreTowar();
                // Symbol is filled only from a non-blank supplier code, so a blank code leaves
                // PreTowar's own Symbol untouched, while SymbolDostawcy takes the code as it is.
                if (!string.IsNullOrWhiteSpace(item.LineItem?.SupplierItemCode))
                {
                    towar.Symbol = item.LineItem?.SupplierItemCode;
                }
                towar.SymbolDostawcy = item.LineItem?.SupplierItemCode;
                towar.SymbolDostawcy = item.LineItem?.SupplierItemCode;
                towar.KodKreskowy = item.LineItem?.EAN;
                towar.Nazwa = item.LineItem.ItemDescription;
                towar.Opis = item.LineItem.ItemDescription;
                towar.JM = item.LineItem?.UnitOfMeasure?.Trim();
                // The unit net price is passed as text and registered as the Nexo price kind on
                // the product.
                towar.DodajCeneTowaru(item.LineItem.InvoiceUnitNetPrice.ToString(), ERodzajCenyTowaru.Nexo);
                var pozycja = new PrePozycja();
                // The rate is stored twice: as text on the product and as the typed TaxRateField
                // value on the position.
                if (!string.IsNullOrWhiteSpace(item.LineItem?.TaxRate))
                {
                    towar.Vat = item.LineItem.TaxRate.ToString();
                    pozycja.Vat = item.LineItem.TaxRateField;
                }
                pozycja.JM = item.LineItem?.UnitOfMeasure?.Trim();
                pozycja.Towar = towar;
                // The pre-discount price is required; the discounted price and the net line value
                // are copied only when their fields exist.
                pozycja.CenaNettoPrzedRabatem = item.LineItem.InvoiceUnitNetPriceField.Value;

                if (item.LineItem.InvoiceUnitNetPriceADisField != null)
                {
                    pozycja.CenaNettoPoRabacie = item.LineItem.InvoiceUnitNetPriceADisField.Value;
                }
                if(item.LineItem.NetAmountField != null)
                {
                    pozycja.WartoscCalejPozycjiNettoZRabatem = item.LineItem.NetAmountField.Value;
                }
                // The gross line value is computed only when both net and tax amounts exist, e.g.
                // net 100.00 plus tax 23.00 gives 123.00.
                if(item.LineItem.TaxAmountField != null)
                {
                    if(item.LineItem.NetAmountField != null)
                    {
                        pozycja.WartoscCalejPozycjiBruttoZRabatem = item.LineItem.NetAmountField.Value + item.LineItem.TaxAmountField.Value;
                    }
                }
                pozycja.Ilosc = item.LineItem.InvoiceQuantityField.Value; //Przypisz ilość
               
                preDokument.Produkty.Add(pozycja);
            }

            return preDokument;
        }

        /// <summary>
        /// PromonotesCrm invoice: the Buyer becomes the Klient, with its ILN used as Symbol and its
        /// TaxID as NIP.
        /// </summary>
        public static PreDokument Convert(PromonotesCrm.DocumentInvoice xml)
        {
            if (xml == null || xml?.InvoiceHeader == null)
                throw new Exception("Błędny plik XML");

            PreDokument preDokument = new PreDokument();
            preDokument.NumerZewnetrzny = xml.InvoiceHeader.InvoiceNumber;

            // The due date comes from the separate Document section, not from InvoiceHeader, and
            // the delivery date simply reuses the issue date.
            preDokument.TerminPlatnosci = xml.Document.DocumentPayTime.PobierzDate();
            preDokument.DataUtworzenia = xml.InvoiceHeader.InvoiceDate.PobierzDate().Value;
            preDokument.DataDostawy = preDokument.DataUtworzenia;

            // Each summary total is copied only when it is positive, so a zero or negative net,
            // gross or paid amount leaves the document's default value.
            if (xml.InvoiceSummary != null && xml.InvoiceSummary.TotalNetAmountField > 0)
            {
                preDokument.WartoscPoRabacieNetto = xml.InvoiceSummary.TotalNetAmountField;
            }
            if(xml.InvoiceSummary != null && xml.InvoiceSummary.TotalGrossAmountField > 0)
            {
                preDokument.WartoscPoRabacieBrutto = xml.InvoiceSummary.TotalGrossAmountField;
            }
            if (xml.InvoiceSummary != null && xml.InvoiceSummary.TotalPaymentField > 0)
            {
                preDokument.WartoscWplacona = xml.InvoiceSummary.TotalPaymentField;
            }
            if (preDokument.DataUtworzenia < preDokument.TerminPlatnosci)
            {
                preDokument.RodzajPlatnosci = "Kredyt kupiecki";
            }
            var waluta = xml.InvoiceHeader.InvoiceCurrency;
            if (!string.IsNullOrWhiteSpace(waluta) && waluta.ToUpper() != "PLN")
            {
               preDokument.Waluta = waluta;
            }

            preDokument.Klient = new PreKlient
            {
                Nazwa = xml.InvoiceParties.Buyer?.Name,
                NIP = xml.InvoiceParties.Buyer?.TaxID,
                Symbol = xml.InvoiceParties.Buyer?.ILN,
                AdresGlowny = new PreAdres
                {
                    Nazwa = xml.InvoiceParties.Buyer?.Name,
                    Kod = xml.InvoiceParties.Buyer?.PostalCode,
                    Miasto = xml.InvoiceParties.Buyer?.CityName,
                    Ulica = xml.InvoiceParties.Buyer?.StreetAndNumber,
                    Panstwo = xml.InvoiceParties.Buyer?.Country
                }
            };
            // Lines are taken from a single Variant inside VariantList; all of these levels are
            // dereferenced without checks.
            foreach (var item in xml.InvoiceLines.VariantList.Variant.LineItem)
            {
                var towar = new PreTowar();
                // The EAN goes into Symbol rather than KodKreskowy, and the supplier code goes
                // into SymbolDostawcy.
                towar.Symbol = item.EAN;
                towar.SymbolDostawcy = item.SupplierItemCode;
                towar.Nazwa = item.ItemDescription;
                towar.JM = item.UnitOfMeasure?.Trim();
                var pozycja = new PrePozycja();
                pozycja.Towar = towar;
                // Only the first Calculations entry is read, and First() throws on an empty list;
                // the same price fills both the pre-discount and post-discount fields, so no
                // discount shows on the position.
                pozycja.CenaNettoPrzedRabatem = item.Calculations.First().LineCalculations.Costs.CostsLine.Price.Value;
                pozycja.CenaNettoPoRabacie = item.Calculations.First().LineCalculations.Costs.CostsLine.Price.Value;
                pozycja.Ilosc = item.Calculations.First().LineCalculations.Costs.CostsLine.Quantity.Value;
                pozycja.WartoscCalejPozycjiNettoZRabatem = item.Calculations.First().LineCalculations.Costs.CostsLine.Netto.Value;
                pozycja.OpisPozycji = item.Calculations.First().LineCalculations.Description;

                preDokument.Produkty.Add(pozycja);
            }

            return preDokument;
        }

        /// <summary>
        /// Kamsoft file: every Faktura becomes its own PreDokument, but all of them share one
        /// client list and one product list from the file's root.
        /// </summary>
        public static List<PreDokument> Convert(Kamsoft.Kamsoft xml)
        {
            // Only the invoice collection is checked here; Kontrahenci and Towary are dereferenced
            // later without checks.
            if (xml == null || xml?.Faktury?.Faktura == null)
                throw new Exception("Błędny plik XML");

            var wynik = new List<PreDokument>();
            foreach (var faktura in xml.Faktury.Faktura)
            {
                PreDokument preDokument = new PreDokument();

                preDokument.NumerZewnetrzny = faktura.Naglowek.Nrfaktury;
                // These header values are assigned directly, without PobierzDate, so they arrive
                // already typed from the XML model.
                preDokument.TerminPlatnosci = faktura.Naglowek.Terminplatnosci;
                preDokument.DataUtworzenia = faktura.Naglowek.Datawystawienia;
                preDokument.DataDostawy = faktura.Naglowek.Datasprzedazy;
                preDokument.WartoscPoRabacieBrutto = faktura.Naglowek.Wartoscbrutto;

                if (preDokument.DataUtworzenia < preDokument.TerminPlatnosci)
                {
                    preDokument.RodzajPlatnosci = "Kredyt kupiecki";
                }

                // Each invoice takes the first Kontrahent in the file as its client, and hyphens
                // are stripped from the NIP, e.g. "123-456-78-90" becomes "1234567890", which also
                // serves as Symbol.
                preDokument.Klient = new PreKlient
                {
                    Nazwa = xml.Kontrahenci.Kontrahent.FirstOrDefault()?.Nazwa,
                    NIP = xml.Kontrahenci.Kontrahent.FirstOrDefault()?.Nip?.Replace("-",""),
                    Symbol = xml.Kontrahenci.Kontrahent.FirstOrDefault()?.Nip?.Replace("-", ""),

                    AdresGlowny = new PreAdres
                    {
                        Nazwa = xml.Kontrahenci.Kontrahent.FirstOrDefault()?.Nazwa,
                        Kod = xml.Kontrahenci.Kontrahent.FirstOrDefault()?.Kodpocztowy,
                        Miasto = xml.Kontrahenci.Kontrahent.FirstOrDefault()?.Miejscowosc,
                        Ulica = xml.Kontrahenci.Kontrahent.FirstOrDefault()?.Ulica
                    }
                };
                foreach (var item in faktura.Pozycje.Pozycja)
                {
                    var towar = new PreTowar();
                    // Product details are found by matching Idtowaru against the shared Towary
                    // list, taking the first match.
                    var towarZXml = xml.Towary.Towar.FirstOrDefault(x => x.Idtowaru == item.Idtowaru);
                    if (towarZXml != null)
                    {
                        towar.KodKreskowy= item.Kodkreskowy;
                        towar.Symbol = item.Kodkreskowy;
                        towar.Nazwa = towarZXml.Nazwa;
                        towar.Opis = towarZXml.Nazwa;
                        towar.Vat = towarZXml.Stawkavat;
                        // The unit text is lower-cased, and the barcode from the line is used as
                        // both KodKreskowy and Symbol.
                        towar.JM = item.Jednostkamiary.ToLower();
                        // The unit price is derived from the line total, e.g. a net value of 50.00
                        // for 4 pieces gives 12.50; the same figure fills the position's pre- and
                        // post-discount prices below.
                        towar.CenaKartotekowaNetto = item.Wartoscnetto / item.Ilosc;
                    }
                    else
                    {
                        // A line whose product is absent from Towary aborts the whole file, so no
                        // partial list is returned.
                        throw new Exception("Brak informacji o towarach");
                    }
                    var pozycja = new PrePozycja();
                    pozycja.Towar = towar;
                    pozycja.CenaNettoPrzedRabatem = item.Wartoscnetto / item.Ilosc;
                    pozycja.CenaNettoPoRabacie = item.Wartoscnetto / item.Ilosc;
                    pozycja.Ilosc = item.Ilosc; //Przypisz ilość
                    // "%" and spaces are removed, so "23 %" becomes symbol "23" and Vat 23; a
                    // non-integer rate such as "zw" or "8.5" keeps the symbol but leaves Vat
                    // unset.
                    pozycja.VatSymbol = item.Stawkavat?.Replace("%", "")?.Replace(" ", "");
                    if (int.TryParse(item.Stawkavat?.Replace("%", "")?.Replace(" ", ""), out var vat))
                    {
                        pozycja.Vat = vat;
                    }
                    preDokument.Produkty.Add(pozycja);
                }
                wynik.Add(preDokument);
            }

            return wynik;
        }

        /// <summary>
        /// Softwork invoice: the issue date, delivery date and due date all derive from
        /// Header.Date, and the Seller becomes the Klient.
        /// </summary>
        public static PreDokument Convert(Softwork.Softwork xml)
        {
            if (xml == null || xml?.Invoice?.Header == null)
                throw new Exception("Błędny plik XML");

            PreDokument preDokument = new PreDokument();

            preDokument.NumerZewnetrzny = xml.Invoice.Header.Docnumber;

            preDokument.DataUtworzenia = xml.Invoice.Header.Date;
            preDokument.DataDostawy = xml.Invoice.Header.Date;
            // The due date is the issue date plus Paymentdays, e.g. 10 May plus 14 gives 24 May
            // and therefore "Kredyt kupiecki"; 0 days gives equal dates and no payment kind.
            preDokument.TerminPlatnosci = xml.Invoice.Header.Date.AddDays(xml.Invoice.Header.Paymentdays);
            preDokument.WartoscPoRabacieBrutto = xml.Invoice.Header.Valuetotal;

            if (preDokument.DataUtworzenia < preDokument.TerminPlatnosci)
            {
                preDokument.RodzajPlatnosci = "Kredyt kupiecki";
            }

            preDokument.Klient = new PreKlient
            {
                Nazwa = xml.Invoice.Header.Seller.Name,
                NIP = xml.Invoice.Header.Seller.Taxid?.Replace("-",""),
                Symbol = xml.Invoice.Header.Seller.Taxid?.Replace("-", "")
            };
            var miasto = "";
            var kod = "";
            var adres = "";
            // The address text is read as "code city, street": a split on the first comma only
            // keeps any further commas in the street, and the first part is then split at its
            // first space. E.g. "00-950 Warszawa, ul. Prosta 1" gives kod "00-950", miasto
            // "Warszawa" and adres "ul. Prosta 1".
            var kodMiastoUlica = xml.Invoice.Header.Seller.Address.Split(new[] { ',' }, 2);
            if(kodMiastoUlica.Count() > 1)
            {
                adres = kodMiastoUlica[1].Trim();
                var kodMiastoRozdzielony = kodMiastoUlica[0].Split(new[] { ' ' }, 2);
                if(kodMiastoRozdzielony.Count() > 1)
                {
                    kod = kodMiastoRozdzielony[0].Trim();
                    miasto = kodMiastoRozdzielony[1].Trim() ;
                }
            }
            // An address is attached only when all three parts are non-blank; "Warszawa, ul.
            // Prosta 1" has no space before the comma, so the client gets no AdresGlowny.
            if (!string.IsNullOrWhiteSpace(miasto) && !string.IsNullOrWhiteSpace(kod) && !string.IsNullOrWhiteSpace(adres))
            {
                var adresGlowny = new PreAdres
                {
                    Nazwa = xml.Invoice.Header.Seller.Name,
                    Kod = kod,
                    Miasto = miasto,
                    Ulica = adres
                };
                preDokument.Klient.AdresGlowny = adresGlowny;
            }

            foreach (var item in xml.Invoice.Items.Item)
            {
                var towar = new PreTowar();

                towar.Symbol = item.Productid;
                towar.Nazwa = item.Productname;
                towar.Opis = item.Productname;
                // Unit must be present because it is lower-cased directly; a missing Taxrate
                // leaves Vat, VatSymbol and the product's Vat text all null.
                towar.JM = item.Unit.ToLower();
                towar.KodKreskowy = item.Ean;
                towar.Vat = item.Taxrate.HasValue ? item.Taxrate.Value.ToString() : null;
                towar.CenaKartotekowaNetto = item.Pricenet;

                var pozycja = new PrePozycja();
                pozycja.Towar = towar;
                pozycja.CenaNettoPrzedRabatem = item.Pricenet;
                pozycja.CenaNettoPoRabacie = item.Pricenet;
                pozycja.Ilosc = item.Quantity; //Przypisz ilość
                pozycja.VatSymbol = item.Taxrate.HasValue ? item.Taxrate.Value.ToString() : null;
                pozycja.Vat = item.Taxrate;

                preDokument.Produkty.Add(pozycja);
            }

            return preDokument;

        }

        /// <summary>
        /// ComarchOptima document: which party becomes the Klient depends on whether the configured
        /// default document type counts as a sales type, and amounts arrive as text parsed through
        /// PobierzDecimal.
        /// </summary>
        public static PreDokument Convert(ComarchOptima xml)
        {
            if (xml == null || xml?.DOKUMENT == null || xml?.DOKUMENT?.NAGLOWEK == null)
                throw new Exception("Błędny plik XML");

            PreDokument preDokument = new PreDokument();
            preDokument.NumerZewnetrzny = xml.DOKUMENT.NAGLOWEK.NUMER_PELNY;

            // The null-conditional chain may hand an empty term to PobierzDate when the payment
            // section is missing.
            preDokument.TerminPlatnosci = Funkcje.PobierzDate(xml.DOKUMENT.PLATNOSCI?.PLATNOSC?.TERMIN);
            preDokument.DataUtworzenia = xml.DOKUMENT.NAGLOWEK.DATA_WYSTAWIENIA.PobierzDate().Value;
            preDokument.DataDostawy = xml.DOKUMENT.NAGLOWEK.DATA_OPERACJI.PobierzDate();
            if (!string.IsNullOrWhiteSpace(xml.DOKUMENT.NAGLOWEK.KWOTY.RAZEM_BRUTTO))
            {
                preDokument.WartoscPoRabacieBrutto = PobierzDecimal(xml.DOKUMENT.NAGLOWEK.KWOTY.RAZEM_BRUTTO);
            }
            // Unlike the other overloads, a due date that is missing, or not after the issue date,
            // is replaced with the issue date itself.
            if (preDokument.DataUtworzenia < preDokument.TerminPlatnosci)
            {
                preDokument.RodzajPlatnosci = "Kredyt kupiecki";
            }
            else
            {
                preDokument.TerminPlatnosci = preDokument.DataUtworzenia;
            }
            // For sales types the receiver (ODBIORCA) is preferred, with the seller as fallback;
            // otherwise the seller is preferred, with the payer (PLATNIK) as fallback. If neither
            // party is present, an exception is thrown.
            if (CzyTypDokSprzedazowy(NexoHelper.Ustawienia.DomyslnyTypDokumentu))
            {
                if(xml.DOKUMENT?.NAGLOWEK?.ODBIORCA != null)
                {
                    preDokument.Klient = new PreKlient
                    {
                        Nazwa = xml.DOKUMENT.NAGLOWEK.ODBIORCA.NAZWA,
                        NIP = xml.DOKUMENT.NAGLOWEK.ODBIORCA.NIP,
                        Symbol = xml.DOKUMENT.NAGLOWEK.ODBIORCA.NIP,
                        AdresGlowny = new PreAdres
                        {
                            Nazwa = xml.DOKUMENT.NAGLOWEK.ODBIORCA?.NAZWA,
                            Kod = xml.DOKUMENT.NAGLOWEK.ODBIORCA.ADRES?.KOD_POCZTOWY,
                            Miasto = xml.DOKUMENT.NAGLOWEK.ODBIORCA.ADRES?.MIASTO,
                            Ulica = xml.DOKUMENT.NAGLOWEK.ODBIORCA.ADRES?.ULICA,
                            Panstwo = xml.DOKUMENT.NAGLOWEK.ODBIORCA.ADRES?.KRAJ
                        }
                    };
                }
                else if(xml.DOKUMENT?.NAGLOWEK?.SPRZEDAWCA != null)
                {
                    preDokument.Klient = new PreKlient
                    {
                        Nazwa = xml.DOKUMENT.NAGLOWEK.SPRZEDAWCA.NAZWA,
                        NIP = xml.DOKUMENT.NAGLOWEK.SPRZEDAWCA.NIP,
                        Symbol = xml.DOKUMENT.NAGLOWEK.SPRZEDAWCA.NIP,
                        AdresGlowny = new PreAdres
                        {
                            Nazwa = xml.DOKUMENT.NAGLOWEK.SPRZEDAWCA?.NAZWA,
                            Kod = xml.DOKUMENT.NAGLOWEK.SPRZEDAWCA.ADRES?.KOD_POCZTOWY,
                            Miasto = xml.DOKUMENT.NAGLOWEK.SPRZEDAWCA.ADRES?.MIASTO,
                            Ulica = xml.DOKUMENT.NAGLOWEK.SPRZEDAWCA.ADRES?.ULICA,
                            Panstwo = xml.DOKUMENT.NAGLOWEK.SPRZEDAWCA.ADRES?.KRAJ
                        }
                    };
                }
                else
                {
                    throw new Exception("Plik nie posiada danych o kontrahencie");
                }
                
                // The payer's NIP is stored separately only in the sales branch, and only when it
                // is non-blank.
                if (!string.IsNullOrWhiteSpace(xml.DOKUMENT?.NAGLOWEK?.PLATNIK?.NIP))
                {
                    preDokument.Platnik = xml.DOKUMENT.NAGLOWEK.PLATNIK.NIP;
                }
                
            }
            else
            {
                if(xml.DOKUMENT?.NAGLOWEK?.SPRZEDAWCA != null)
                {
                    preDokument.Klient = new PreKlient
                    {
                        Nazwa = xml.DOKUMENT.NAGLOWEK.SPRZEDAWCA.NAZWA,
                        NIP = xml.DOKUMENT.NAGLOWEK.SPRZEDAWCA.NIP,
                        Symbol = xml.DOKUMENT.NAGLOWEK.SPRZEDAWCA.NIP,
                        AdresGlowny = new PreAdres
                        {
                            Nazwa = xml.DOKUMENT.NAGLOWEK.SPRZEDAWCA?.NAZWA,
                            Kod = xml.DOKUMENT.NAGLOWEK.SPRZEDAWCA.ADRES?.KOD_POCZTOWY,
                            Miasto = xml.DOKUMENT.NAGLOWEK.SPRZEDAWCA.ADRES?.MIASTO,
                            Ulica = xml.DOKUMENT.NAGLOWEK.SPRZEDAWCA.ADRES?.ULICA,
                            Panstwo = xml.DOKUMENT.NAGLOWEK.SPRZEDAWCA.ADRES?.KRAJ
                        }
                    };
                }
                else if(xml.DOKUMENT?.NAGLOWEK?.PLATNIK != null)
                {
                    preDokument.Klient = new PreKlient
                    {
                        Nazwa = xml.DOKUMENT.NAGLOWEK.PLATNIK.NAZWA,
                        NIP = xml.DOKUMENT.NAGLOWEK.PLATNIK.NIP,
                        Symbol = xml.DOKUMENT.NAGLOWEK.PLATNIK.NIP,
                        AdresGlowny = new PreAdres
                        {
                            Nazwa = xml.DOKUMENT.NAGLOWEK.PLATNIK?.NAZWA,
                            Kod = xml.DOKUMENT.NAGLOWEK.PLATNIK.ADRES?.KOD_POCZTOWY,
                            Miasto = xml.DOKUMENT.NAGLOWEK.PLATNIK.ADRES?.MIASTO,
                            Ulica = xml.DOKUMENT.NAGLOWEK.PLATNIK.ADRES?.ULICA,
                            Panstwo = xml.DOKUMENT.NAGLOWEK.PLATNIK.ADRES?.KRAJ
                        }
                    };
                }
                else
                {
                    throw new Exception("Plik nie posiada danych o kontrahencie");
                }
            }

            // POZYCJE and its POZYCJA list, as well as each line's TOWAR, are read without checks.
            foreach (var item in xml.DOKUMENT.POZYCJE.POZYCJA)
            {
                var towar = new PreTowar();
                towar.Symbol = item.TOWAR.KOD;
               
                towar.Nazwa = item.TOWAR.NAZWA;
                towar.Opis = item.TOWAR.OPIS;

                if (!string.IsNullOrWhiteSpace(item.JM))
                {
                    towar.JM = item.JM.Trim();
                }
                // The product's Nexo price comes from the PLN post-discount price, while the
                // position prices below come from the starting price in the document currency.
                if (!string.IsNullOrWhiteSpace(item.CENY?.PO_RABACIE_PLN))
                {
                    towar.DodajCeneTowaru(item.CENY.PO_RABACIE_PLN, ERodzajCenyTowaru.Nexo);
                }
                if (!string.IsNullOrWhiteSpace(item.STAWKA_VAT?.STAWKA))
                {
                    towar.Vat = item.STAWKA_VAT.STAWKA;
                }
                if (!string.IsNullOrWhiteSpace(item.TOWAR?.EAN))
                {
                    towar.KodKreskowy = item.TOWAR.EAN;
                }


                var pozycja = new PrePozycja();
                pozycja.Towar = towar;
                if (!string.IsNullOrWhiteSpace(item.CENY?.POCZATKOWA_WAL_DOKUMENTU))
                {
                    pozycja.CenaNettoPrzedRabatem = PobierzDecimal(item.CENY.POCZATKOWA_WAL_DOKUMENTU);
                    // Both position prices take the same starting value, so no discount appears on
                    // the position.
                    pozycja.CenaNettoPoRabacie = pozycja.CenaNettoPrzedRabatem;
                }
                if (!string.IsNullOrWhiteSpace(item.STAWKA_VAT?.STAWKA))
                {
                    pozycja.Vat = PobierzDecimal(item.STAWKA_VAT.STAWKA);//Przypisz Vat
                }
                // Quantity is the only required numeric field; a parse failure is rethrown with a
                // prefix, keeping only the original message text.
                try
                {
                    pozycja.Ilosc = PobierzDecimal(item.ILOSC);
                }
                catch (Exception ex)
                {
                    throw new Exception("Błąd podczas pobierania ilości: " + ex.Message);
                }
                
                // The net and gross line totals are optional and are set only when present.
                if (!string.IsNullOrWhiteSpace(item.WARTOSC_NETTO))
                {
                    pozycja.WartoscCalejPozycjiNettoZRabatem = PobierzDecimal(item.WARTOSC_NETTO);
                }
                if (!string.IsNullOrWhiteSpace(item.WARTOSC_BRUTTO))//Jeżeli jest przypisane WARTOSC_Brutto
                {
                    pozycja.WartoscCalejPozycjiBruttoZRabatem = PobierzDecimal(item.WARTOSC_BRUTTO);
                }
                preDokument.Produkty.Add(pozycja);
            }

            return preDokument;
        }

    }
}
