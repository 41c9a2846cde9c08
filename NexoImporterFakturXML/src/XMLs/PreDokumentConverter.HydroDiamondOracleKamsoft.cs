/*
 * Converts already-parsed XML documents in several supplier formats into the importer's document
 * models. Hydro, Diamond and Oracle invoices become PreDokument objects, while DocumentOrder,
 * Symfonia and Kamsoft files become ErpLinkerDocuments. Each Convert overload works on its own,
 * picked by the parameter type, and follows the same path: reject a null root or missing key node,
 * copy the header fields, build the party data, then turn each line into an item and add it to the
 * result. The invoice overloads set the payment type "Kredyt kupiecki" when the due date is later
 * than the date they compare it with.
 */
using zenrilor.PreEncjeERP;
using erpLinker_EDI_XML;
using InsERT;
using System;
using System.Collections.Generic;
using System.Linq;

namespace NexoImporterFakturXML.XMLs;
public static partial class PreDokumentConverter
{
    /// <summary>
    /// Maps a Hydro invoice to one PreDokument, using the Seller node as the document's client.
    /// Only the root and Header are checked; PaymentTable.Payment and Items.Item are dereferenced
    /// directly, so they must be present.
    /// </summary>
    public static PreDokument Convert(InvoiceHydro.Invoice xml)
    {
        if (xml == null || xml?.Header == null)
        {
            throw new Exception("Błędny plik XML");
        }

        var wynik = new PreDokument();
        wynik.NumerZewnetrzny = xml.Header.Document;
        // The due date may stay unset, because the result of PobierzDate is assigned as it is,
        // unlike the two dates below.
        wynik.TerminPlatnosci = Funkcje.PobierzDate(xml.PaymentTable.Payment.DueDate);
        // The issue date must parse: .Value is read from the PobierzDate result, so a missing date
        // throws here. The same issue date is also used as the delivery date.
        wynik.DataUtworzenia = Funkcje.PobierzDate(xml.Header.IssueDate).Value;
        wynik.DataDostawy = Funkcje.PobierzDate(xml.Header.IssueDate).Value;
        if (!string.IsNullOrWhiteSpace(xml.Header?.GrossValue))
        {
            wynik.WartoscPoRabacieBrutto = PobierzDecimal(xml.Header.GrossValue);
        }
        // Comparing with an unset due date is false, so no payment type is set. Example: a due
        // date 14 days after issue gives "Kredyt kupiecki"; a due date on the issue day leaves
        // RodzajPlatnosci untouched.
        if (wynik.DataUtworzenia < wynik.TerminPlatnosci)
        {
            wynik.RodzajPlatnosci = "Kredyt kupiecki";
        }
        // The seller's VAT number fills both NIP and Symbol, so the client is keyed by its tax
        // number.
        wynik.Klient = new PreKlient()
        {
            Nazwa = xml.Seller?.Name,
            NIP = xml.Seller?.VatNumber,
            Symbol = xml.Seller?.VatNumber,
            AdresGlowny = new PreAdres()
            {
                Nazwa = xml.Seller?.Name,
                Kod = xml.Seller?.PostCode,
                Miasto = xml.Seller?.City,
                Ulica = xml.Seller?.Street
            }
        };
        // Each XML item yields one PreTowar and one PrePozycja, added in file order.
        foreach (var item in xml.Items.Item)
        {
            PreTowar towar = new PreTowar();
            // A blank item code leaves the product Symbol at whatever PreTowar sets by default.
            if (!string.IsNullOrWhiteSpace(item.ItemCode))
            {
                towar.Symbol = item.ItemCode;
            }
            towar.Nazwa = item.ItemName;
            towar.Opis = item.ItemName;
            towar.JM = item.Unit?.Trim();
            // The raw price string goes to the product even when blank, while the line prices
            // below are set only for a non-blank value.
            towar.DodajCeneTowaru(item.NetPrice);
            towar.Vat = item.VatRate;
            PrePozycja pozycja = new PrePozycja();
            pozycja.Towar = towar;
            // NetPrice fills both the before- and after-discount price, so the line carries no
            // discount.
            if (!string.IsNullOrWhiteSpace(item.NetPrice))
            {
                pozycja.CenaNettoPrzedRabatem = PobierzDecimal(item.NetPrice);
            }
            if (!string.IsNullOrWhiteSpace(item.NetPrice))
            {
                pozycja.CenaNettoPoRabacie = PobierzDecimal(item.NetPrice);
            }
            if (!string.IsNullOrWhiteSpace(item.Quantity))
            {
                pozycja.Ilosc = PobierzDecimal(item.Quantity);
            }
            // The product keeps the VAT rate as the raw string (set above), while the line gets
            // the parsed decimal.
            if (!string.IsNullOrWhiteSpace(item.VatRate))
            {
                pozycja.Vat = PobierzDecimal(item.VatRate);
            }
            if (!string.IsNullOrWhiteSpace(item.NetValue))
            {
                pozycja.WartoscCalejPozycjiNettoZRabatem = PobierzDecimal(item.NetValue);
            }
            wynik.Produkty.Add(pozycja);
        }
        return wynik;
    }
    /// <summary>
    /// Maps a Diamond invoice (Fa and Podmiot1 nodes) to one PreDokument in the same way as the
    /// Hydro overload. DataDostawy is not set here, and Fa, Podmiot1 and FaWiersze are read without
    /// null checks.
    /// </summary>
    public static PreDokument Convert(Diamond.Faktura xml)
    {
        if (xml == null || xml?.Naglowek == null)
        {
            throw new Exception("Błędny plik XML");
        }

        var wynik = new PreDokument();
        wynik.NumerZewnetrzny = xml.Fa.P_2;
        wynik.TerminPlatnosci = Funkcje.PobierzDate(xml.Fa.Platnosc.TerminyPlatnosci.TerminPlatnosci);
        // As in the Hydro overload, .Value requires DataWytworzeniaFa to parse.
        wynik.DataUtworzenia = Funkcje.PobierzDate(xml.Naglowek.DataWytworzeniaFa).Value;
        if (!string.IsNullOrWhiteSpace(xml?.Fa.P_15))
        {
            wynik.WartoscPoRabacieBrutto = PobierzDecimal(xml.Fa.P_15);
        }
        if (wynik.DataUtworzenia < wynik.TerminPlatnosci)
        {
            wynik.RodzajPlatnosci = "Kredyt kupiecki";
        }
        // Podmiot1 supplies the client, with NIP used as both tax number and Symbol.
        wynik.Klient = new PreKlient()
        {
            Nazwa = xml.Podmiot1.DaneIdentyfikacyjne?.PelnaNazwa,
            NIP = xml.Podmiot1.DaneIdentyfikacyjne?.NIP,
            Symbol = xml.Podmiot1.DaneIdentyfikacyjne?.NIP,
            AdresGlowny = new PreAdres()
            {
                Nazwa = xml.Podmiot1.DaneIdentyfikacyjne?.PelnaNazwa,
                Kod = xml.Podmiot1?.Adres?.AdresPol?.KodPocztowy,
                Miasto = xml.Podmiot1?.Adres?.AdresPol?.Miejscowosc,
                Ulica = (xml.Podmiot1?.Adres?.AdresPol?.Ulica + " " + xml.Podmiot1?.Adres?.AdresPol?.NrDomu)?.Trim()
            }
        };
        foreach (var item in xml.Fa.FaWiersze.FaWiersz)
        {
            PreTowar towar = new PreTowar();
            // DodatkoweInfo becomes the product symbol only when it is not blank.
            if (!string.IsNullOrWhiteSpace(item.DodatkoweInfo))
            {
                towar.Symbol = item.DodatkoweInfo;
            }
            towar.Nazwa = item.P_7;
            towar.Opis = item.P_7;
            towar.JM = item.P_8A?.Trim();
            towar.DodajCeneTowaru(item.P_9A);
            towar.Vat = item.P_12;
            PrePozycja pozycja = new PrePozycja();
            pozycja.Towar = towar;
            // P_9A fills both prices, P_8B is the quantity, P_12 the VAT rate and P_11 the line's
            // net value.
            if (!string.IsNullOrWhiteSpace(item.P_9A))
            {
                pozycja.CenaNettoPrzedRabatem = PobierzDecimal(item.P_9A);
            }
            if (!string.IsNullOrWhiteSpace(item.P_9A))
            {
                pozycja.CenaNettoPoRabacie = PobierzDecimal(item.P_9A);
            }
            if (!string.IsNullOrWhiteSpace(item.P_8B))
            {
                pozycja.Ilosc = PobierzDecimal(item.P_8B);
            }
            if (!string.IsNullOrWhiteSpace(item.P_12))
            {
                pozycja.Vat = PobierzDecimal(item.P_12);
            }
            if (!string.IsNullOrWhiteSpace(item.P_11))
            {
                pozycja.WartoscCalejPozycjiNettoZRabatem = PobierzDecimal(item.P_11);
            }
            wynik.Produkty.Add(pozycja);
        }
        return wynik;
    }
    /// <summary>
    /// Maps a DocumentOrder to an ErpLinkerDocuments holding exactly one EDocument. Only OrderLines
    /// is checked; OrderHeader and both parties are read directly. No payment type is derived here.
    /// </summary>
    public static ErpLinkerDocuments Convert(DocumentOrder2.DocumentOrder xml)
    {
        if (xml == null || xml?.OrderLines == null)
        {
            throw new Exception("Błędny plik XML");
        }

        var wynik = new ErpLinkerDocuments();
        wynik.Documents = new List<EDocument>();
        var zamowienie = new EDocument();

        zamowienie.NumberExternal = xml.OrderHeader.OrderNumber;
        zamowienie.CreationDate = xml.OrderHeader.OrderDate;
        zamowienie.DeliveryDate = xml.OrderHeader.ExpectedDeliveryDate;
        // Hyphens and spaces are removed from the buyer tax ID, so "123-456-78 90" becomes
        // "1234567890".
        zamowienie.Buyer = new AddressData()
        {
            City = xml.OrderParties.Buyer.CityName,
            CompanyName = xml.OrderParties.Buyer.Name,
            Country = xml.OrderParties.Buyer.Country,
            PostCode = xml.OrderParties.Buyer.PostalCode,
            Street = xml.OrderParties.Buyer.StreetAndNumber,
            TaxID = xml.OrderParties.Buyer.TaxID?.Replace("-", "")?.Replace(" ", "")
        };
        // The seller gets only a name and, as TaxID, the ILN value with the same hyphen and space
        // stripping.
        zamowienie.Seller = new AddressData()
        {
            CompanyName = xml.OrderParties.Seller.Name,
            TaxID = xml.OrderParties.Seller.ILN?.Replace("-", "")?.Replace(" ", "")
        };
        zamowienie.Items = new List<DocumentItem>();
        foreach (var item in xml.OrderLines.Line)
        {
            var pozycja = new DocumentItem()
            {
                Description = item.LineItem.ItemDescription,
                Name = item.LineItem.ItemDescription,
                Quantity = Funkcje.PobierzDecimal(item.LineItem.OrderedQuantity).Value,
                SKU = item.LineItem.SupplierItemCode,
                EAN = item.LineItem.EAN,
                UnitOfMeasure = item.LineItem.UnitOfMeasure?.Replace("PCE","szt.")?.Replace("pce", "szt.")
            };

            zamowienie.Items.Add(pozycja);
        }

        wynik.Documents.Add(zamowienie);
        return wynik;
    }
    /// <summary>
    /// Maps an Oracle report to a list with one PreDokument per INVOICE entry, in order. The header
    /// values are already typed (the *Field properties), so nothing is parsed here, and the header
    /// totals win over any sum of the lines.
    /// </summary>
    public static List<PreDokument> Convert(OracleReportInvoices.INVOICES xml)
    {
        if (xml == null || xml?.INVOICE == null)
        {
            throw new Exception("Błędny plik XML");
        }
        var wynik = new List<PreDokument>();
        for (int i = 0; i < xml.INVOICE.Count; i++)
        {
            var faktura = xml.INVOICE[i];
            var dokument = new PreDokument();

            dokument.NumerZewnetrzny = faktura.HEADER.TRX_NUMBER;
            dokument.TerminPlatnosci = faktura.HEADER.TERM_DUE_DATEField;
            dokument.DataUtworzenia = faktura.HEADER.TRX_DATEField;
            dokument.DataUtworzenia = faktura.HEADER.TRX_DATEField;
            dokument.WartoscPoRabacieBrutto = faktura.HEADER.TOTAL_INVOICE_AMOUNTField;
            
            if (dokument.DataUtworzenia < dokument.TerminPlatnosci)
            {
                dokument.RodzajPlatnosci = "Kredyt kupiecki";
            }
            // The currency is stored only when it is non-blank and not PLN, compared
            // case-insensitively through ToUpper, so "pln" is also left unset.
            var waluta = faktura.HEADER.INVOICE_CURRENCY_CODE;
            if (!string.IsNullOrWhiteSpace(waluta) && waluta.ToUpper() != "PLN")
            {
                dokument.Waluta = waluta;
            }
            dokument.Klient = new PreKlient()
            {
                Nazwa = faktura.HEADER?.ADDRESS.BILL_TO?.BILL_TO_CUSTOMER_NAME,
                NIP = faktura.HEADER?.ADDRESS.BILL_TO?.TAX_REFERENCE?.Replace("PL",""),
                Symbol = faktura.HEADER?.ADDRESS.BILL_TO?.TAX_REFERENCE?.Replace("PL", ""),
                AdresGlowny = new PreAdres()
                {
                    Nazwa = faktura.HEADER?.ADDRESS.BILL_TO?.BILL_TO_CUSTOMER_NAME,
                    Kod = faktura.HEADER?.ADDRESS.BILL_TO?.BILL_TO_POSTAL_CODE,
                    Miasto = faktura.HEADER?.ADDRESS.BILL_TO?.BILL_TO_CITY,
                    Ulica = faktura.HEADER?.ADDRESS.BILL_TO?.BILL_TO_ADDRESS1,
                    Panstwo = faktura.HEADER?.ADDRESS.BILL_TO?.BILL_TO_COUNTRY_NAME
                }
            };
            // A delivery address is built only when a SHIP_TO node exists; otherwise AdresDostawy
            // is not set.
            if (faktura.HEADER?.ADDRESS?.SHIP_TO != null)
            {
                dokument.AdresDostawy = new PreAdres()
                {
                    Nazwa = faktura.HEADER?.ADDRESS.SHIP_TO?.SHIP_TO_CUSTOMER_NAME,
                    Kod = faktura.HEADER?.ADDRESS.SHIP_TO?.SHIP_TO_POSTAL_CODE,
                    Miasto = faktura.HEADER?.ADDRESS.SHIP_TO?.SHIP_TO_CITY,
                    Ulica = faktura.HEADER?.ADDRESS.SHIP_TO?.SHIP_TO_ADDRESS1,
                    Panstwo = faktura.HEADER?.ADDRESS.SHIP_TO?.SHIP_TO_COUNTRY_NAME
                };
            }
            foreach (var item in faktura.DETAILS.INVOICE_LINES.INVOICE_LINE)
            {
                PreTowar towar = new PreTowar();
                // The ordered item code becomes the product symbol and the long order-line
                // description its Opis, while the invoice line description is the name.
                towar.Symbol = item.ORDER_LINE?.ORDERED_ITEM;
                towar.Nazwa = item.DESCRIPTION;
                towar.Opis = item.ORDER_LINE?.ITEM_LONG_DESCRIPTION;
                towar.JM = item.UNIT_OF_MEASURE?.Trim();
                towar.DodajCeneTowaru(item.UNIT_SELLING_PRICE);
                
                PrePozycja pozycja = new PrePozycja();
                
                // VAT is set only for a non-blank rate: the product gets the string and the line
                // gets the typed TAX_RATEField.
                if (!string.IsNullOrWhiteSpace(item.TAX_LINE?.TAX_RATE))
                {
                    towar.Vat = item.TAX_LINE?.TAX_RATE;
                    pozycja.Vat = item.TAX_LINE?.TAX_RATEField;
                }
                pozycja.Towar = towar;
                // The unit selling price fills both prices, so the line carries no discount;
                // EXTENDED_AMOUNT is the line net value.
                pozycja.CenaNettoPrzedRabatem = item.UNIT_SELLING_PRICEField;
                pozycja.CenaNettoPoRabacie = item.UNIT_SELLING_PRICEField;
                pozycja.Ilosc = item.QUANTITY_INVOICEDField;
                pozycja.WartoscCalejPozycjiNettoZRabatem = item.EXTENDED_AMOUNTField;

                dokument.Produkty.Add(pozycja);
            }

            // The header net and gross totals are assigned after the lines are added.
            dokument.WartoscPoRabacieNetto = faktura.HEADER.TOTAL_ITEM_AMOUNTField;
            dokument.WartoscPoRabacieBrutto = faktura.HEADER.TOTAL_INVOICE_AMOUNTField;
            wynik.Add(dokument);
        }
        return wynik;
    }
    
    /// <summary>
    /// Maps a Symfonia e-invoice file to ErpLinkerDocuments with one EDocument per
    /// DokumentHandlowy, keeping file order.
    /// </summary>
    public static ErpLinkerDocuments Convert(SymfoniaEFaktura.FormatXML xml)
    {
        if (xml == null || xml?.DokumentHandlowy == null)
        {
            throw new Exception("Błędny plik XML");
        }

        var wynik = new ErpLinkerDocuments();
        wynik.Documents = new List<EDocument>();
        for (int i = 0; i < xml.DokumentHandlowy.Count; i++)
        {
            var xmlDok = xml.DokumentHandlowy[i];
            var dok = new EDocument();
            // Typ is compared in upper case: PAR becomes a fiscal receipt, FVS and DEX become
            // Faktura, and FVZ becomes Faktura_Więcej. Any other code leaves Type at its default.
            if (xmlDok.Typ.ToUpper() == "PAR")
            {
                dok.Type = EDocumentType.Paragon_fiskalny;
            }
            else if (xmlDok.Typ.ToUpper() == "FVS")
            {
                dok.Type = EDocumentType.Faktura;
            }
            else if (xmlDok.Typ.ToUpper() == "FVZ")
            {
                dok.Type = EDocumentType.Faktura_Więcej;
            }
            else if (xmlDok.Typ.ToUpper() == "DEX")
            {
                dok.Type = EDocumentType.Faktura;
            }
            dok.NumberExternal = xmlDok.NumerDokumentu;
            dok.CreationDate = xmlDok.DataWystawienia;
            dok.DeliveryDate = xmlDok.DataSprzedazy;
            dok.PaymentDueDate = xmlDok.DataPlatnosci;
            // Currency is copied only when a non-blank code is present.
            if (!string.IsNullOrWhiteSpace(xmlDok.Waluta?.Kod))
            {
                dok.Currency = xmlDok.Waluta.Kod;
            }
            // Unlike the PreDokument overloads, this compares the sale (delivery) date with the
            // due date, not the issue date.
            if (dok.DeliveryDateField < dok.PaymentDueDateField)
            {
                dok.PaymentTypeName = "Kredyt kupiecki";
            }
            dok.Seller = new AddressData()
            {
                City = xmlDok.Wystawca?.Miejscowosc,
                CompanyName = xmlDok.Wystawca?.Nazwa,
                Country = xmlDok.Wystawca?.Kraj,
                Email = xmlDok.Wystawca?.Email,
                Phone = xmlDok.Wystawca?.Telefon1,
                PostCode = xmlDok.Wystawca?.KodPocztowy,
                Street = xmlDok.Wystawca?.Ulica,
                StreetNumber = (xmlDok.Wystawca?.NumerDomu + " " + xmlDok.Wystawca?.NumerLokalu)?.Trim(),
                TaxID = xmlDok.Wystawca?.NIP?.Replace("-", "")?.Replace(" ", "")
            };
            dok.Buyer = new AddressData()
            {
                City = xmlDok.Odbiorca?.Miejscowosc,
                CompanyName = xmlDok.Odbiorca?.Nazwa,
                Country = xmlDok.Odbiorca?.Kraj,
                Email = xmlDok.Odbiorca?.Email,
                Phone = xmlDok.Odbiorca?.Telefon1,
                PostCode = xmlDok.Odbiorca?.KodPocztowy,
                Street = xmlDok.Odbiorca?.Ulica,
                StreetNumber = (xmlDok.Odbiorca?.NumerDomu + " " + xmlDok.Odbiorca?.NumerLokalu)?.Trim(),
                TaxID = xmlDok.Odbiorca?.NIP?.Replace("-", "")?.Replace(" ", "")
            };
            dok.Items = new List<DocumentItem>();
            foreach (var item in xmlDok.PozycjaDokumentu)
            {
                // Value, VAT amount, quantity and price are read with .Value, so each must be
                // present on every line. AmountWithTax is net plus VAT: 100.00 + 23.00 gives
                // 123.00. The unit price fills both price fields, so no discount is carried, and
                // the VAT rate is passed as the TaxCode string.
                var p = new DocumentItem() 
                {
                    Amount = item.WartoscField.Value,
                    AmountWithTax = item.WartoscField.Value + item.WartoscVATField.Value,
                    Description = item.Towar?.Nazwa?.Opis,
                    EAN = item.Towar?.KodPaskowy,
                    Name = item.Towar?.Nazwa?.Opis,
                    Quantity = item.IloscField.Value,
                    SKU = item.Towar?.Kod,
                    TaxCode = item.Towar?.StawkaVAT,
                    PKWiU = item.Towar?.PKWiU,
                    CodeCN = item.Towar?.CN,
                    UnitOfMeasure = item.Towar?.JednostkaMiary?.Ewidencyjna,
                    UnitPrice = item.CenaField.Value,
                    UnitPriceAfterDiscount = item.CenaField.Value
                };
                dok.Items.Add(p);
            }
            wynik.Documents.Add(dok);
        }

        return wynik;
    }
    /// <summary>
    /// Unwraps the Dokumenty node and passes it to the overload below, which does the null checks.
    /// </summary>
    public static ErpLinkerDocuments Convert(KamsoftOsozEdi2012.Stylesheet xml)
    {
        return Convert(xml.Dokumenty);
    }
    /// <summary>
    /// Maps a Kamsoft OSOZ EDI file to ErpLinkerDocuments with one EDocument per Faktura. Sellers,
    /// buyers and product details are not stored on the invoice; they are looked up by ID in the
    /// file's shared Kontrahenci and Towary lists.
    /// </summary>
    public static ErpLinkerDocuments Convert(KamsoftOsozEdi2012.Dokumenty xml)
    {
        if (xml == null || xml?.Faktury == null)
        {
            throw new Exception("Błędny plik XML");
        }

        var wynik = new ErpLinkerDocuments();
        wynik.Documents = new List<EDocument>();
        for (int i = 0; i < xml.Faktury.Faktura.Count; i++)
        {
            var xmlDok = xml.Faktury.Faktura[i];
            var dok = new EDocument();
            dok.NumberExternal = xmlDok.Naglowek.Nrfaktury;
            dok.CreationDate = xmlDok.Naglowek.Datawystawienia;
            dok.DeliveryDate = xmlDok.Naglowek.Datasprzedazy;
            dok.PaymentDueDate = xmlDok.Naglowek.Terminplatnosci;
            // Header totals are copied only when present, leaving Summary's own values otherwise.
            if (xmlDok.Naglowek.WartoscnettoField.HasValue)
            {
                dok.Summary.Subtotal = xmlDok.Naglowek.WartoscnettoField.Value;
            }
            if (xmlDok.Naglowek.WartoscbruttoField.HasValue)
            {
                dok.Summary.TotalWithTax = xmlDok.Naglowek.WartoscbruttoField.Value;
            }
            if (dok.DeliveryDateField < dok.PaymentDueDateField)
            {
                dok.PaymentTypeName = "Kredyt kupiecki";
            }
            // The seller is the first contractor whose ID matches the header's seller ID, which
            // must be present because of .Value. With no match, Seller stays unset.
            var sprzedawca = xml.Kontrahenci.Kontrahent.Where(x => x.IdkntField == xmlDok.Naglowek.IdkntsprzedawcyField.Value).FirstOrDefault();
            if (sprzedawca != null)
            {
                dok.Seller = new AddressData()
                {
                    City = sprzedawca.Miejscowosc,
                    CompanyName = sprzedawca.Nazwa,
                    Country = sprzedawca.Kraj,
                    Email = sprzedawca.Email,
                    Phone = sprzedawca.Telefon,
                    PostCode = sprzedawca.Kodpocztowy,
                    Street = sprzedawca.Ulica,
                    StreetNumber = (sprzedawca.Nrdomu + " " + sprzedawca.Nrlokalu)?.Trim(),
                    TaxID = sprzedawca.Nip?.Replace("-", "")?.Replace(" ", "")
                };
            }
            // The buyer is found the same way through the buyer ID.
            var odbiorca = xml.Kontrahenci.Kontrahent.Where(x => x.IdkntField == xmlDok.Naglowek.IdkntnabywcyField.Value).FirstOrDefault();
            if (odbiorca != null)
            {
                dok.Buyer = new AddressData()
                {
                    City = odbiorca.Miejscowosc,
                    CompanyName = odbiorca.Nazwa,
                    Country = odbiorca.Kraj,
                    Email = odbiorca.Email,
                    Phone = odbiorca.Telefon,
                    PostCode = odbiorca.Kodpocztowy,
                    Street = odbiorca.Ulica,
                    StreetNumber = (odbiorca.Nrdomu + " " + odbiorca.Nrlokalu)?.Trim(),
                    TaxID = odbiorca.Nip?.Replace("-", "")?.Replace(" ", "")
                };
            }
            dok.Items = new List<DocumentItem>();
            foreach (var item in xmlDok.Pozycje.Pozycja)
            {
                // A line whose product ID has no entry in Towary stops the whole conversion with
                // an exception naming that ID, so no partial result is returned.
                var towar = xml.Towary.Towar.Where(x => x.IdtowaruField == item.IdtowaruField.Value).FirstOrDefault();
                if(towar == null)
                {
                    throw new Exception("Nie znaleziono w pliku informacji o towarze z ID=" + item.Idtowaru);
                }
                // The barcode serves as both EAN and SKU, and the VAT rate goes to the numeric
                // TaxRate. Net and gross values, quantity, rate and net price must be present on
                // every line.
                var p = new DocumentItem()
                {
                    Amount = item.WartoscnettoField.Value,
                    AmountWithTax = item.WartoscbruttoField.Value,
                    Description = towar.Nazwa,
                    EAN = item.Kodkreskowy,
                    Name = towar.Nazwa,
                    Quantity = item.IloscField.Value,
                    SKU = item.Kodkreskowy,
                    TaxRate = item.StawkavatField.Value,
                    PKWiU = towar.Pkwiu,
                    CodeCN = towar.Kodcn,
                    UnitPrice = item.CenanettoField.Value,
                    UnitPriceAfterDiscount = item.CenanettoField.Value,
                    SerialNumber = item.Seria,
                    Producer = towar.Podmiotodpowiedzialnynazwa
                };
                // When the barcode is blank, the product's own ID becomes the SKU.
                if (string.IsNullOrWhiteSpace(item.Kodkreskowy))
                {
                    p.SKU = towar.Idtowaru;
                }
                // When CenanettobuField is present it replaces UnitPrice, while
                // UnitPriceAfterDiscount keeps Cenanetto. Example: 10.00 and 8.50 give a unit
                // price of 10.00 and an after-discount price of 8.50.
                if (item.CenanettobuField.HasValue)
                {
                    p.UnitPrice = item.CenanettobuField.Value;
                }
                // The line's own unit comes first, then the product's Opakowanie; if both are
                // blank, UnitOfMeasure is not set.
                if (!string.IsNullOrWhiteSpace(item.Jednostkamiary))
                {
                    p.UnitOfMeasure = item.Jednostkamiary;
                }
                else if (!string.IsNullOrWhiteSpace(towar.Opakowanie))
                {
                    p.UnitOfMeasure = towar.Opakowanie;
                }
                dok.Items.Add(p);
            }
            wynik.Documents.Add(dok);
        }

        return wynik;
    }
}
