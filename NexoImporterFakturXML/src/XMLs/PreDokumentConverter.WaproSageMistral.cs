/*
 * Turns invoices parsed from several XML layouts, plus one positional DataTable, into a common
 * PreDokument shape, or, for one batch layout, into erpLinker EDocument objects. Each overload
 * checks the root and header nodes, copies the number, dates and totals, and sets the payment type
 * to "Kredyt kupiecki" when the issue date is earlier than the due date. It then maps the seller
 * to the Klient and loops over the lines, building a PreTowar and a PrePozycja for each one. The
 * methods share no state, and each call builds new objects. Numeric and date text is parsed
 * through the PobierzDecimal and PobierzDate helpers.
 */
using zenrilor.PreEncjeERP;
using NexoImporterFakturXML.XMLs.ComarchOptimaBezNameSpace;
using NexoImporterFakturXML.XMLs.Firmatec;
using NexoImporterFakturXML.XMLs.Invoice2;
using NexoImporterFakturXML.XMLs.Mistral;
using NexoImporterFakturXML.XMLs.Sage;
using NexoImporterFakturXML.XMLs.Wapro;
using System;
using System.Data;
using System.Globalization;

namespace NexoImporterFakturXML.XMLs;

public static partial class PreDokumentConverter
{
    public static PreDokument Convert(ComarchOptimaBezNameSpace.ComarchOptimaBezNameSpace xml)
    {
        // Only the root, DOKUMENT and NAGLOWEK trigger this message. KWOTY, SPRZEDAWCA, ADRES and
        // POZYCJE are dereferenced directly below, so if any of them is missing a
        // NullReferenceException is thrown instead.
        if (xml == null || xml?.DOKUMENT == null || xml?.DOKUMENT?.NAGLOWEK == null)
            throw new Exception("Błędny plik XML");

        var preDokument = new PreDokument();
        preDokument.NumerZewnetrzny = xml.DOKUMENT.NAGLOWEK.NUMER_PELNY;
        // PLATNOSCI and PLATNOSC are read through null-conditionals, so a document without payment
        // data leaves TerminPlatnosci null.
        preDokument.TerminPlatnosci = xml.DOKUMENT.PLATNOSCI?.PLATNOSC?.TERMIN;
        preDokument.DataUtworzenia = xml.DOKUMENT.NAGLOWEK.DATA_WYSTAWIENIA;
        preDokument.DataDostawy = xml.DOKUMENT.NAGLOWEK.DATA_OPERACJI;
        preDokument.WartoscPoRabacieBrutto = xml.DOKUMENT.NAGLOWEK.KWOTY.RAZEM_BRUTTO;

        // A null due date makes the lifted comparison false. For example, issued on the 1st and
        // due on the 15th gives "Kredyt kupiecki". A missing due date, or one on or before the
        // issue date, takes the else branch, which replaces it with the issue date.
        if (preDokument.DataUtworzenia < preDokument.TerminPlatnosci)
            preDokument.RodzajPlatnosci = "Kredyt kupiecki";
        else
            preDokument.TerminPlatnosci = preDokument.DataUtworzenia;

        // The seller becomes the Klient, and its NIP fills both NIP and Symbol. The other
        // overloads follow the same pattern.
        preDokument.Klient = new PreKlient
        {
            Nazwa = xml.DOKUMENT.NAGLOWEK.SPRZEDAWCA.NAZWA,
            NIP = xml.DOKUMENT.NAGLOWEK.SPRZEDAWCA.NIP,
            Symbol = xml.DOKUMENT.NAGLOWEK.SPRZEDAWCA.NIP,
            AdresGlowny = new PreAdres
            {
                Nazwa = xml.DOKUMENT.NAGLOWEK.SPRZEDAWCA.NAZWA,
                Kod = xml.DOKUMENT.NAGLOWEK.SPRZEDAWCA.ADRES.KOD_POCZTOWY,
                Miasto = xml.DOKUMENT.NAGLOWEK.SPRZEDAWCA.ADRES.MIASTO,
                Ulica = xml.DOKUMENT.NAGLOWEK.SPRZEDAWCA.ADRES.ULICA,
                Panstwo = xml.DOKUMENT.NAGLOWEK.SPRZEDAWCA.ADRES.KRAJ
            }
        };
        foreach (ComarchOptimaBezNameSpace.POZYCJA pozycja in xml.DOKUMENT.POZYCJE.POZYCJA)
        {
            var towar = new PreTowar();
            towar.Symbol = pozycja.TOWAR.KOD;
            towar.Nazwa = pozycja.TOWAR.NAZWA;
            towar.Opis = pozycja.TOWAR.OPIS;
            // Trim is called without a null check, so a position without JM throws here.
            towar.JM = pozycja.JM.Trim();
            // The product card receives the PLN after-discount price. The position below receives
            // prices in the document currency, so the two differ on a foreign-currency invoice.
            towar.DodajCeneTowaru(pozycja.CENY.PO_RABACIE_PLN.ToString(), ERodzajCenyTowaru.PO_RABACIE); 
            towar.Vat = pozycja.STAWKA_VAT.STAWKA.ToString();
            towar.KodKreskowy = pozycja.TOWAR.EAN;


            var item = new PrePozycja();
            item.Towar = towar;
            item.CenaNettoPrzedRabatem = pozycja.CENY.POCZATKOWA_WAL_DOKUMENTU;
            item.CenaNettoPoRabacie = pozycja.CENY.PO_RABACIE_WAL_DOKUMENTU;
            item.Vat = pozycja.STAWKA_VAT.STAWKA;

            // The wrapper adds context to a quantity parse error but passes on only the inner
            // message, not the inner exception's type or stack.
            try
            {
                item.Ilosc = PobierzDecimal(pozycja.ILOSC);
            }
            catch (Exception ex)
            {
                throw new Exception("Błąd podczas pobierania ilości: " + ex.Message);
            }

            preDokument.Produkty.Add(item);

        }

        return preDokument;

    }

    public static PreDokument Convert(Wapro.Wapro xml)
    {
        // Only the root and InvoiceHeader are checked. InvoiceSummary, InvoiceParties and
        // InvoiceLines are dereferenced directly.
        if (xml == null || xml?.InvoiceHeader == null)
            throw new Exception("Błędny plik XML");

        var preDokument = new PreDokument();
        preDokument.NumerZewnetrzny = xml.InvoiceHeader.Number;
        preDokument.TerminPlatnosci = xml.InvoiceHeader.PaymentDueDate;
        preDokument.DataUtworzenia = xml.InvoiceHeader.InvoiceDate;
        preDokument.DataDostawy = xml.InvoiceHeader.SalesDate;
        preDokument.WartoscPoRabacieBrutto = xml.InvoiceSummary.TotalGrossAmount;

        // There is no else branch here, so a missing or earlier due date is kept as read and
        // RodzajPlatnosci stays unset.
        if (preDokument.DataUtworzenia < preDokument.TerminPlatnosci)
            preDokument.RodzajPlatnosci = "Kredyt kupiecki";

        preDokument.Klient = new PreKlient
        {
            Nazwa = xml.InvoiceParties.Seller?.Company?.Name,
            NIP = xml.InvoiceParties.Seller?.Company?.TaxID,
            Symbol = xml.InvoiceParties.Seller?.Company?.TaxID,
            AdresGlowny = new PreAdres
            {
                Nazwa = xml.InvoiceParties.Seller?.Company?.Name,
                Kod = xml.InvoiceParties.Seller?.Company?.PostalCode,
                Miasto = xml.InvoiceParties.Seller?.Company?.CityName,
                Ulica = xml.InvoiceParties.Seller?.Company?.Address1,
                Panstwo = xml.InvoiceParties.Seller?.Company?.Country
            }
        };

        foreach (Wapro.Line item in xml.InvoiceLines.Line)
        {
            var towar = new PreTowar();
            // The EAN fills both Symbol and KodKreskowy. The supplier's own item code is kept
            // separately in SymbolDostawcy.
            towar.Symbol = item.Detail?.EAN;
            towar.SymbolDostawcy = item.Detail?.SupplierItemCode;
            // Detail is read without ?. from this line on, so a line without Detail throws here
            // despite the null-conditionals above.
            towar.Nazwa = item.Detail.Description;
            towar.Opis = item.Detail.Description;
            // The ?. guards only Detail, so a null UnitOfMeasure still throws on Trim.
            towar.JM = item.Detail?.UnitOfMeasure.Trim();
            // The after-discount unit price becomes the product's PO_RABACIE price, and UnitPrice
            // below is the pre-discount price.
            towar.DodajCeneTowaru(item.Detail.UnitPriceAfterDiscount.ToString(), ERodzajCenyTowaru.PO_RABACIE); 
            towar.Vat = item.Detail?.TaxRate.ToString();
            towar.KodKreskowy = item.Detail?.EAN;

            var pozycja = new PrePozycja();
            pozycja.Towar = towar;
            pozycja.CenaNettoPrzedRabatem = item.Detail.UnitPrice;
            pozycja.CenaNettoPoRabacie = item.Detail.UnitPriceAfterDiscount;
            pozycja.Ilosc = item.Detail.Quantity;
            pozycja.Vat = item.Detail.TaxRate;

            preDokument.Produkty.Add(pozycja);
        }

        return preDokument;
    }
    public static PreDokument Convert(Document xml)
    {
        // Products and its Product collection are not checked and are read directly in the loop
        // below.
        if (xml == null || xml?.DocumentType == null)
            throw new Exception("Błędny plik XML");

        var preDokument = new PreDokument();
        preDokument.NumerZewnetrzny = xml.DocumentType.DocumentNumber;
        // The source payment method is kept unless the issue date precedes the due date, in which
        // case it is overwritten with "Kredyt kupiecki".
        preDokument.RodzajPlatnosci = xml.DocumentType.PaymentMethod;
        preDokument.TerminPlatnosci = xml.DocumentType.DateTermPayment;
        preDokument.DataUtworzenia = xml.DocumentType.DateOfIssue;
        // This layout has no separate delivery date, so the issue date fills both fields.
        preDokument.DataDostawy = xml.DocumentType.DateOfIssue;

        if (preDokument.DataUtworzenia < preDokument.TerminPlatnosci)
            preDokument.RodzajPlatnosci = "Kredyt kupiecki";

        // The client is created without an address. AdresGlowny is assigned only when an address
        // string exists.
        preDokument.Klient = new PreKlient
        {
            Nazwa = xml.DocumentType.DataOfTradesman?.TradesmanName,
            NIP = xml.DocumentType.DataOfTradesman?.TradesmanNIP,
            Symbol = xml.DocumentType.DataOfTradesman?.TradesmanNIP
        };

        var adres = new PreAdres
        {
            Nazwa = xml.DocumentType.DataOfTradesman?.TradesmanName
        };

        // The address text is split on commas, and the first part is split on spaces. "00-950
        // City, Street 1" gives Kod "00-950", Miasto "City" and Ulica " Street 1", with the
        // leading space kept. A city name containing a space keeps only its first word.
        if (xml.DocumentType.DataOfTradesman?.TradesmanAdress != null)
        {
            var adresParts = xml.DocumentType.DataOfTradesman?.TradesmanAdress.Split(',');
            if (adresParts.Length > 0)
            {
                var postalParts = adresParts[0].Split(' ');
                if (postalParts.Length > 0)
                    adres.Kod = postalParts[0];
                if (postalParts.Length > 1)
                    adres.Miasto = postalParts[1];
            }

            if (adresParts.Length > 1)
                adres.Ulica = adresParts[1];

            preDokument.Klient.AdresGlowny = adres;
        }

        foreach (Product item in xml.Products.Product)
        {
            var towar = new PreTowar();
            towar.Symbol = item.ProductSymbol;
            towar.Nazwa = item.ProductName;
            towar.Opis = item.ProductName;
            towar.JM = item.ProductUnit.Trim();
            // The rate text is parsed to a decimal that is used for the net price and for the
            // position.
            var vat = PobierzDecimal(item.ProductVatRate);
            // Only a gross price is given, so net = gross / (rate/100 + 1). For example, 123 at 23
            // gives 123 / 1.23 = 100. No rounding is applied, so 10 at 23 gives 8.1300813… at full
            // decimal precision.
            var NetPrice = decimal.Divide(item.ProductGrossPrice, decimal.Divide(vat, 100) + 1);
            towar.DodajCeneTowaru(NetPrice.ToString(), ERodzajCenyTowaru.PO_RABACIE); 
            // The product keeps the rate as its original text, while the position stores the
            // parsed decimal.
            towar.Vat = item.ProductVatRate.ToString();

            var pozycja = new PrePozycja();
            pozycja.Towar = towar;
            // No discount data exists, so the same derived net price fills both the
            // before-discount and after-discount fields.
            pozycja.CenaNettoPrzedRabatem = NetPrice;
            pozycja.CenaNettoPoRabacie = NetPrice;
            pozycja.Ilosc = item.ProductQuantity;
            pozycja.Vat = vat;

            preDokument.Produkty.Add(pozycja);
        }

        return preDokument;
    }
    /// <summary>
    /// The mapping matches the earlier overload that reads InvoiceHeader, InvoiceParties and
    /// InvoiceLines field for field, including the missing else on the due date.
    /// </summary>
    public static PreDokument Convert(Firmatec.Firmatec xml)
    {
        if (xml == null || xml?.InvoiceHeader == null)
            throw new Exception("Błędny plik XML");

        var preDokument = new PreDokument();
        preDokument.NumerZewnetrzny = xml.InvoiceHeader.Number;
        preDokument.TerminPlatnosci = xml.InvoiceHeader.PaymentDueDate;
        preDokument.DataUtworzenia = xml.InvoiceHeader.InvoiceDate;
        preDokument.DataDostawy = xml.InvoiceHeader.SalesDate;
        preDokument.WartoscPoRabacieBrutto = xml.InvoiceSummary.TotalGrossAmount;

        if (preDokument.DataUtworzenia < preDokument.TerminPlatnosci)
            preDokument.RodzajPlatnosci = "Kredyt kupiecki";

        preDokument.Klient = new PreKlient
        {
            Nazwa = xml.InvoiceParties.Seller?.Company?.Name,
            NIP = xml.InvoiceParties.Seller?.Company?.TaxID,
            Symbol = xml.InvoiceParties.Seller?.Company?.TaxID,
            AdresGlowny = new PreAdres
            {
                Nazwa = xml.InvoiceParties.Seller?.Company?.Name,
                Kod = xml.InvoiceParties.Seller?.Company?.PostalCode,
                Miasto = xml.InvoiceParties.Seller?.Company?.CityName,
                Ulica = xml.InvoiceParties.Seller?.Company?.Address1,
                Panstwo = xml.InvoiceParties.Seller?.Company?.Country
            }
        };

        foreach (Firmatec.Line item in xml.InvoiceLines.Line)
        {
            var towar = new PreTowar();
            towar.Symbol = item.Detail?.EAN;
            towar.SymbolDostawcy = item.Detail?.SupplierItemCode;
            towar.Nazwa = item.Detail.Description;
            towar.Opis = item.Detail.Description;
            towar.JM = item.Detail?.UnitOfMeasure.Trim();
            towar.DodajCeneTowaru(item.Detail.UnitPriceAfterDiscount.ToString(), ERodzajCenyTowaru.PO_RABACIE);
            towar.Vat = item.Detail?.TaxRate.ToString();
            towar.KodKreskowy = item.Detail?.EAN;

            var pozycja = new PrePozycja();
            pozycja.Towar = towar;
            pozycja.CenaNettoPrzedRabatem = item.Detail.UnitPrice;
            pozycja.CenaNettoPoRabacie = item.Detail.UnitPriceAfterDiscount;
            pozycja.Ilosc = item.Detail.Quantity;
            pozycja.Vat = item.Detail.TaxRate;

            preDokument.Produkty.Add(pozycja);
        }

        return preDokument;
    }
    public static PreDokument Convert(SageSymfonia xml)
    {
        // Stopka, KwotaVAT and the PozycjaDokumentu collection are not checked before use below.
        if (xml == null || xml?.DokumentHandlowy == null)
            throw new Exception("Błędny plik XML");

        var preDokument = new PreDokument();
        preDokument.NumerZewnetrzny = xml.DokumentHandlowy.NumerDokumentu;
        preDokument.TerminPlatnosci = xml.DokumentHandlowy.DataPlatnosci;
        preDokument.DataUtworzenia = xml.DokumentHandlowy.DataWystawienia;
        preDokument.DataDostawy = xml.DokumentHandlowy.DataSprzedazy;
        // The gross total is computed rather than read, as footer net plus VAT. For example, 100 +
        // 23 gives 123.
        preDokument.WartoscPoRabacieBrutto = xml.DokumentHandlowy.Stopka.KwotaVAT.Netto + xml.DokumentHandlowy.Stopka.KwotaVAT.VAT;

        if (preDokument.DataUtworzenia < preDokument.TerminPlatnosci)
            preDokument.RodzajPlatnosci = "Kredyt kupiecki";

        preDokument.Klient = new PreKlient
        {
            Nazwa = xml.DokumentHandlowy.Wystawca?.Nazwa,
            NIP = xml.DokumentHandlowy.Wystawca?.NIP,
            Symbol = xml.DokumentHandlowy.Wystawca?.NIP,
            AdresGlowny = new PreAdres
            {
                Nazwa = xml.DokumentHandlowy.Wystawca?.Nazwa,
                Kod = xml.DokumentHandlowy.Wystawca?.KodPocztowy,
                Miasto = xml.DokumentHandlowy.Wystawca?.Miejscowosc,
                Ulica = xml.DokumentHandlowy.Wystawca?.Ulica + " " + xml.DokumentHandlowy.Wystawca?.NumerDomu + " " + xml.DokumentHandlowy.Wystawca?.NumerLokalu,
                Panstwo = xml.DokumentHandlowy.Wystawca?.Kraj
            }
        };
        // The street was built as street + " " + house + " " + flat, and null parts become empty
        // strings. Trimming removes only the outer spaces, so a missing flat gives "Street 1"
        // while a missing house number leaves a double space inside.
        preDokument.Klient.AdresGlowny.Ulica = preDokument.Klient.AdresGlowny.Ulica.Trim();

        foreach (PozycjaDokumentu item in xml.DokumentHandlowy.PozycjaDokumentu)
        {
            var towar = new PreTowar();
            towar.Symbol = item.Towar?.Kod;
            towar.Nazwa = item.Towar?.Nazwa?.Opis;
            towar.Opis = item.Towar?.Nazwa?.Opis;
            // Towar is dereferenced directly here. The registry unit is used as JM without
            // trimming.
            towar.JM = item.Towar.JednostkaMiary?.Ewidencyjna;
            // The single Cena value serves as the product price and as both position prices.
            towar.DodajCeneTowaru(item.Cena.ToString(), ERodzajCenyTowaru.PO_RABACIE);
            // The VAT rate text goes unchanged to the product and is parsed with PobierzDecimal
            // for the position.
            towar.Vat = item.StawkaVAT;
            towar.KodKreskowy = item.Towar?.KodPaskowy;

            var pozycja = new PrePozycja();
            pozycja.Towar = towar;
            pozycja.CenaNettoPrzedRabatem = item.Cena;
            pozycja.CenaNettoPoRabacie = item.Cena;
            pozycja.Ilosc = item.Ilosc;
            pozycja.Vat = PobierzDecimal(item.StawkaVAT);
            preDokument.Produkty.Add(pozycja);
        }

        return preDokument;
    }

    public static PreDokument Convert(Invoice2.Invoice xml)
    {
        if (xml == null || xml?.InvoiceHeader == null)
            throw new Exception("Błędny plik XML");

        var preDokument = new PreDokument();
        preDokument.NumerZewnetrzny = xml.InvoiceHeader.InvoiceNumber;
        // The due date may stay null. The issue date's Value throws when PobierzDate yields no
        // value.
        preDokument.TerminPlatnosci = xml.InvoiceHeader.InvoiceDueDate.PobierzDate();
        preDokument.DataUtworzenia = xml.InvoiceHeader.Date.PobierzDate().Value;
        preDokument.DataDostawy = xml.InvoiceHeader.Date.PobierzDate().Value;
        // The summary is optional, so it is guarded here and again after the loop.
        if (xml.InvoiceSummary != null)
            preDokument.WartoscPoRabacieBrutto = xml.InvoiceSummary.GrossValue;

        if (preDokument.DataUtworzenia < preDokument.TerminPlatnosci)
            preDokument.RodzajPlatnosci = "Kredyt kupiecki";

        preDokument.Klient = new PreKlient
        {
            Nazwa = xml.InvoiceParty.SellerParty?.Name,
            NIP = xml.InvoiceParty.SellerParty?.TaxID,
            Symbol = xml.InvoiceParty.SellerParty?.TaxID,
            AdresGlowny = new PreAdres
            {
                Nazwa = xml.InvoiceParty.SellerParty?.Name,
                Kod = xml.InvoiceParty.SellerParty?.PostalCode,
                Miasto = xml.InvoiceParty.SellerParty?.City,
                Ulica = xml.InvoiceParty.SellerParty?.Street,
                Panstwo = xml.InvoiceParty.SellerParty?.Country
            }
        };

        foreach (Invoice2.Item item in xml.InvoiceDetail.Item)
        {
            var towar = new PreTowar();
            // The item is read with ?. here but dereferenced directly when reading UnitPriceValue
            // and QuantityValue below.
            towar.Symbol = item?.EAN;
            towar.Nazwa = item?.Name;
            towar.Opis = item?.Name;
            towar.JM = item?.UnitOfMeasure.Trim();
            towar.DodajCeneTowaru(item.UnitPriceValue.ToString(), ERodzajCenyTowaru.PO_RABACIE);
            towar.Vat = item.TaxPercent;
            towar.KodKreskowy = item?.EAN;

            var pozycja = new PrePozycja();
            pozycja.Towar = towar;
            // The position receives the pre-discount unit price and the whole-line net value, but
            // no after-discount unit price. VAT is carried only as the TaxPercent text in
            // VatSymbol.
            pozycja.CenaNettoPrzedRabatem = item.UnitPriceValue;
            pozycja.Ilosc = item.QuantityValue;
            pozycja.WartoscCalejPozycjiNettoZRabatem = item.MonetaryNetValue;
            pozycja.VatSymbol = item?.TaxPercent;

            preDokument.Produkty.Add(pozycja);
        }
        if (xml.InvoiceSummary != null)
        {
            // The net total is set only here. The gross total is assigned again with the same
            // value as before the loop.
            preDokument.WartoscPoRabacieNetto = xml.InvoiceSummary.NetValue;
            preDokument.WartoscPoRabacieBrutto = xml.InvoiceSummary.GrossValue;
        }

        return preDokument;
    }
    public static erpLinker_EDI_XML.ErpLinkerDocuments Convert(NexoImporterFakturXML.XMLs.Baselinker.Invoices xml)
    {
        // Each entry in xml.Invoice becomes one EDocument in the returned collection, in the same
        // order.
        if (xml == null || xml?.Invoice == null)
            throw new Exception("Błędny plik XML");

        var documents = new erpLinker_EDI_XML.ErpLinkerDocuments();
        documents.Documents = new System.Collections.Generic.List<erpLinker_EDI_XML.EDocument>();
        for (int i = 0; i < xml.Invoice.Count; i++)
        {
            var doc = xml.Invoice[i];
            var document = new erpLinker_EDI_XML.EDocument();
            document.Type = erpLinker_EDI_XML.EDocumentType.Invoice;
            document.NumberExternal = doc.Invoice_number;
            document.CreationDate = doc.Date_invoice;
            // Date_sell is assigned both as the delivery date and as the payment due date.
            document.DeliveryDate = doc.Date_sell; // termin sprzedania
            document.PaymentDueDate = doc.Date_sell; // termin płatności

            // A blank or whitespace currency leaves the Currency default of EDocument untouched.
            if (!string.IsNullOrWhiteSpace(doc.Currency))
                document.Currency = doc.Currency;

            if (document.DeliveryDateField.HasValue && document.PaymentDueDateField.HasValue &&
                document.DeliveryDateField.GetValueOrDefault() < document.PaymentDueDateField.GetValueOrDefault())
                document.PaymentTypeName = "Kredyt kupiecki";

            // The tax number has its dashes and spaces removed, so "123-456-78-90" becomes
            // "1234567890".
            document.Buyer = new erpLinker_EDI_XML.AddressData
            {
                City = doc.Client_information?.Invoice_city,
                CompanyName = doc.Client_information?.Invoice_fullname,
                Country = doc.Client_information?.Invoice_country,
                PostCode = doc.Client_information?.Invoice_postcode,
                Street = doc.Client_information?.Invoice_address,
                TaxID = doc.Client_information?.Invoice_nip?.Replace("-", "")?.Replace(" ", "")
            };
            document.Items = new System.Collections.Generic.List<erpLinker_EDI_XML.DocumentItem>();
            foreach (var item in doc.Items.Item)
            {
                // Source prices are gross. AmountWithTax is the gross unit price times quantity,
                // so 12.30 × 3 gives 36.90. UnitPriceAfterDiscount also carries the gross price.
                var it = new erpLinker_EDI_XML.DocumentItem()
                {
                    AmountWithTax = item.Item_price_bruttoField * item.Item_quantityField,
                    Description = item.Item_name,
                    Name = item.Item_name,
                    Quantity = item.Item_quantityField,
                    SKU = item.Item_sku,
                    TaxCode = item.Item_tax_rate,
                    UnitPriceAfterDiscount = item.Item_price_bruttoField,
                };
                document.Items.Add(it);
            }
            // This runs after the credit check, so doc.Payment replaces any "Kredyt kupiecki" set
            // above, even when doc.Payment is null.
            document.PaymentTypeName = doc.Payment;
            // The totals are copied from the source totals and are not summed from the items.
            document.Summary.TotalWithTax = doc.Total_price_bruttoField;
            document.Summary.Subtotal = doc.Total_price_nettoField;
            documents.Documents.Add(document);
        }
        return documents;
    }

    /// <summary>
    /// The table is read by position. Row 0 holds the date (column 1), number (3) and payment type
    /// (4), and row 2 holds the seller. Rows[0] and Rows[2] are read directly, so a table with
    /// fewer than three rows throws. Row 1 is never read.
    /// </summary>
    public static PreDokument ConvertFromEurocash(DataTable dTable)
    {
        var pDokument = new PreDokument();
        // TryParse uses the current culture, and when it fails DataUtworzenia keeps its default
        // value.
        if (DateTime.TryParse(dTable.Rows[0][1].ToString(), out var dataUtworzenia))
            pDokument.DataUtworzenia = dataUtworzenia;
        pDokument.NumerZewnetrzny = dTable.Rows[0][3].ToString();
        pDokument.RodzajPlatnosci = dTable.Rows[0][4].ToString();

        // Row 2 columns: 1 is the NIP, with dashes and spaces removed, 2 is the name, 3 the
        // street, 4 the postal code and 5 the city.
        pDokument.Klient = new PreKlient
        {
            NIP = dTable.Rows[2][1].ToString()?.Replace("-", "").Replace(" ", ""),
            Symbol = dTable.Rows[2][1].ToString()?.Replace("-", "").Replace(" ", ""),
            Nazwa = dTable.Rows[2][2].ToString(),
            AdresGlowny = new PreAdres
            {
                Nazwa = dTable.Rows[2][2].ToString(),
                Ulica = dTable.Rows[2][3].ToString(),
                Kod = dTable.Rows[2][4].ToString(),
                Miasto = dTable.Rows[2][5].ToString(),
            }
        };

        // Produkty is replaced with a new empty list before the positions are added.
        pDokument.Produkty = new System.Collections.Generic.List<PrePozycja>();
        // Positions start at row 3. The loop breaks, rather than skips, at the first row whose
        // column 0 is not "FP", so later "FP" rows are ignored.
        for (int i = 3; i < dTable.Rows.Count; i++)
        {
            if (dTable.Rows[i][0].ToString() != "FP")
                break;

            // Column 3 is the unit, 6 the VAT text, 7 PKWiU and 9 the barcode. Column 8 is not
            // read.
            var pozycja = new PrePozycja
            {
                Towar = new PreTowar()
                {
                    Symbol = dTable.Rows[i][1].ToString(),
                    Nazwa = dTable.Rows[i][2].ToString(),
                    JM = dTable.Rows[i][3].ToString(),
                    PKWiU = dTable.Rows[i][7].ToString(),
                    KodKreskowy = dTable.Rows[i][9].ToString(),
                    Vat = dTable.Rows[i][6].ToString()
                }
            };
            // The comma is replaced by a dot before invariant parsing, so "1,5" becomes 1.5. A
            // value with both separators, such as "1.234,50", becomes "1.234.50" and fails,
            // leaving the default.
            if (decimal.TryParse(dTable.Rows[i][4].ToString()?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out var ilosc))
                pozycja.Ilosc = ilosc;
            // Only the after-discount net price is set. The before-discount price and the decimal
            // VAT stay at their defaults.
            if (decimal.TryParse(dTable.Rows[i][5].ToString()?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out var cenaNettoPoRabacie))
                pozycja.CenaNettoPoRabacie = cenaNettoPoRabacie;
            pDokument.Produkty.Add(pozycja);
        }


        return pDokument;
    }

    public static PreDokument Convert(Mistral.Faktura xml)
    {
        // Razem, Sprzedawca, Pozycje and DataField are not checked before they are used below.
        if (xml == null || xml?.Naglowek == null)
            throw new Exception("Błędny plik XML");

        var preDokument = new PreDokument();
        preDokument.NumerZewnetrzny = xml.Naglowek.Numer;
        preDokument.TerminPlatnosci = xml.Naglowek.Termin_platnosciField;
        // Value throws when the date is missing. The issue date fills both the creation and
        // delivery dates.
        preDokument.DataUtworzenia = xml.Naglowek.DataField.Value;
        preDokument.DataDostawy = xml.Naglowek.DataField.Value;
        // Both net and gross totals are read from the Razem section.
        preDokument.WartoscPoRabacieNetto = xml.Razem.Wartosc_nettoField;
        preDokument.WartoscPoRabacieBrutto = xml.Razem.Wartosc_bruttoField;

        if (preDokument.DataUtworzenia < preDokument.TerminPlatnosci)
            preDokument.RodzajPlatnosci = "Kredyt kupiecki";

        preDokument.Klient = new PreKlient
        {
            Nazwa = xml.Naglowek.Sprzedawca.Nazwa,
            NIP = xml.Naglowek.Sprzedawca.NIP,
            Symbol = xml.Naglowek.Sprzedawca.NIP,
            AdresGlowny = new PreAdres
            {
                Nazwa = xml.Naglowek.Sprzedawca.Nazwa,
                Kod = xml.Naglowek.Sprzedawca.Kod,
                Miasto = xml.Naglowek.Sprzedawca.Miejscowosc,
                Ulica = xml.Naglowek.Sprzedawca.Adres
             
            }
        };
        foreach (Pozycja pozycja in xml.Pozycje.Pozycja)
        {
            var towar = new PreTowar();
            towar.Symbol = pozycja.Indeks;
            // The name and its continuation are joined with no separator, so "ABC" + "DEF" gives
            // "ABCDEF", and a null NazwaCD adds nothing.
            towar.Nazwa = pozycja.Nazwa + pozycja.NazwaCD;
            towar.Opis = pozycja.Nazwa + pozycja.NazwaCD;
            towar.JM = pozycja.Jednostka;
            // This overload sets CenaKartotekowaNetto directly instead of calling DodajCeneTowaru.
            towar.CenaKartotekowaNetto = pozycja.Cena_nettoField;
            // The VAT code is kept only as trimmed text, on the product and in VatSymbol. The
            // position receives no decimal Vat.
            towar.Vat = pozycja.KodVat.Trim();
            towar.KodKreskowy = pozycja.EAN;


            var item = new PrePozycja();
            item.Towar = towar;
            item.CenaNettoPrzedRabatem = pozycja.Cena_netto_przed_rabatemField;
            item.CenaNettoPoRabacie = pozycja.Cena_nettoField;
            item.Ilosc = pozycja.IloscField;
            item.VatSymbol = pozycja.KodVat.Trim();


            preDokument.Produkty.Add(item);

        }

        return preDokument;

    }
}
