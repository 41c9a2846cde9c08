/*
 * Converts six supplier XML object models (five invoice formats and one order format) into a
 * common PreDokument, with one Convert overload per input type. Each overload rejects a null root
 * or header, copies the document number, dates and totals, decides the payment kind, builds a
 * PreKlient, then walks the line items. Each line item becomes a PreTowar wrapped in a PrePozycja
 * and appended to Produkty. The shared helpers PobierzDateStamp and PobierzDecimal turn text
 * fields into dates and numbers. The overloads share no state, and every call returns a new
 * PreDokument.
 */
using System.ComponentModel;
using System.Diagnostics.Eventing.Reader;
using zenrilor.PreEncjeERP;
using GenericParsing;
using NexoImporterFakturXML.XMLs.Also;
using NexoImporterFakturXML.XMLs.Dallenia;
using NexoImporterFakturXML.XMLs.Faktura;
using NexoImporterFakturXML.XMLs.Inv;
using NexoImporterFakturXML.XMLs.ElveLor;

namespace NexoImporterFakturXML.XMLs;

public static partial class PreDokumentConverter
{
    /// <summary>
    /// Reads the Also format, where header and line values are lists tagged by a Type attribute.
    /// The code picks the first entry with the wanted Type, and a missing entry gives null through
    /// the null-conditional chain.
    /// </summary>
    public static PreDokument Convert(NexoImporterFakturXML.XMLs.Also.Invoice xml)
    {
        if (xml == null)
        {
            throw new Exception("Błędny plik XML");
        }

        // Both checks throw the same message; this second one rejects a root that has no Header.
        if (xml?.Header == null)
        {
            throw new Exception("Błędny plik XML");
        }
        var preDokument = new PreDokument();
        // The external number is the text of the first DocumentReference whose DocumentNumber has
        // Type "Invoice".
        preDokument.NumerZewnetrzny = xml.Header.DocumentReference
                                          .FirstOrDefault(x => x.DocumentNumber.Type == "Invoice")
                                          ?.DocumentNumber?.Text;

        // The helper returns a nullable date, so both the issue date and the delivery date are set
        // only when it yields a value; delivery is taken to be the same day as issue.
        var dataUtworzenia = PobierzDateStamp(xml.Header.DocumentReference.FirstOrDefault(x => x.DateStamp.Type == "Invoice")?.DateStamp?.Text);
        if (dataUtworzenia != null)
        {
            preDokument.DataUtworzenia = dataUtworzenia.Value;
            preDokument.DataDostawy = dataUtworzenia.Value;
        }

        preDokument.TerminPlatnosci = PobierzDateStamp(xml.Header.DateStamp.FirstOrDefault(x => x.Type == "Due")?.Text);
        // The gross total comes from the CalculationSum entry whose VAT text is "total" in any
        // letter case, then from its MonetaryAmount tagged "SumGros".
        var wartoscBrutto = xml.CalculationSum?.FirstOrDefault(x => x.VAT.ToLower() == "total")?.MonetaryAmount?.FirstOrDefault(x => x.Type == "SumGros")?.Text;
        
        preDokument.WartoscPoRabacieBrutto = PobierzDecimal(wartoscBrutto);

        // A lifted comparison is false when TerminPlatnosci is null. So issue on the 1st with due
        // on the 15th gives "Kredyt kupiecki", while a null due date or one not later than issue
        // is overwritten with the issue date.
        if (preDokument.DataUtworzenia < preDokument.TerminPlatnosci)
        {
            preDokument.RodzajPlatnosci = "Kredyt kupiecki";
        }
        else
        {
            preDokument.TerminPlatnosci = preDokument.DataUtworzenia;
        }

        // The InvoicingParty entry is required; without it the conversion stops. The VAT number
        // fills both NIP and Symbol.
        var partner = xml.Header.PartnerDescription.FirstOrDefault(x => x.Type == "InvoicingParty");
        if(partner == null)
            throw new Exception("Plik nie zawiera danych o kontrahencie");
        preDokument.Klient = new PreKlient()
        {
            Nazwa = partner.PartnerName1,
            NIP = partner.VATRegNumber,
            Symbol = partner.VATRegNumber,
            AdresGlowny = new PreAdres()
            {
                Nazwa = partner.PartnerName1,
                Kod = partner.PartnerPostalCode,
                Miasto = partner.PartnerCity,
                Ulica = partner.PartnerAddress
            }
        };

       
        foreach (var pozycja in xml.LineItem)
        {
            var towar = new PreTowar();
            // Symbol comes from the Manufacturer product number, and name and description from the
            // Distributor description; a blank name falls back to the manufacturer number.
            towar.Symbol = pozycja.ProductNumber.FirstOrDefault(x => x.Type == "Manufacturer")?.Text;
            towar.Nazwa = pozycja.ProductDescription.FirstOrDefault(x => x.Type == "Distributor")?.Text;
            towar.Opis = pozycja.ProductDescription.FirstOrDefault(x => x.Type == "Distributor")?.Text;
            if (string.IsNullOrWhiteSpace(towar.Nazwa))
            {
                towar.Nazwa = pozycja.ProductNumber.FirstOrDefault(x => x.Type == "Manufacturer")?.Text;
            }

            var ean = pozycja.ProductNumber.FirstOrDefault(x => x.Type == "EAN")?.Text;
            if (!string.IsNullOrWhiteSpace(ean))
            {
                towar.KodKreskowy = ean;
            }
            // The unit "pce" in any case becomes "szt.", and other units are copied unchanged. A
            // blank unit leaves JM at its default.
            var jm = pozycja.Unit;
            if (!string.IsNullOrWhiteSpace(jm))
            {
                if (jm.ToLower() == "pce")
                {
                    jm = "szt.";
                }

                towar.JM = jm;
            }

            // CountryOfOrigin is copied into KodCN only when it is not blank.
            if (!string.IsNullOrWhiteSpace(pozycja.CountryOfOrigin))
            {
                towar.KodCN = pozycja.CountryOfOrigin;
            }
           
            // The raw VAT text is kept on the product and is parsed separately for the position
            // below.
            towar.Vat = pozycja.VAT;
            // The "NetCustomer" amount fills the catalogue price and both the before- and
            // after-discount prices, so no discount is recorded. "SumNetPosition" fills the line's
            // net value.
            var cenaNetto = pozycja.MonetaryAmount
                .FirstOrDefault(x => x.Type == "NetCustomer")?.Text;

            var mon = pozycja.MonetaryAmount
                .FirstOrDefault(x => x.Type == "SumNetPosition")?.Text;


            var przedmiot = new PrePozycja();
            // Parse failures are rethrown with a Polish prefix, and the new exception carries only
            // the inner message text.
            try
            {
                var cena = PobierzDecimal(cenaNetto);
                towar.CenaKartotekowaNetto = cena;
                przedmiot.CenaNettoPrzedRabatem = cena;
                przedmiot.CenaNettoPoRabacie = cena;
                przedmiot.WartoscCalejPozycjiNetto = PobierzDecimal(mon);
            }
            catch (Exception e)
            {
                throw new Exception("Błąd podczas pobierania ceny pozycji: " + e.Message);
            }

            przedmiot.Towar = towar;
            // If the VAT text does not parse, the exception is swallowed and przedmiot.Vat keeps
            // its default value.
            try
            {
                przedmiot.Vat = PobierzDecimal(pozycja.VAT);
            }
            catch (Exception)
            {
            }


            // The quantity is the Quantity entry tagged "Invoiced"; a failure here aborts the
            // whole conversion.
            try
            {
                przedmiot.Ilosc = PobierzDecimal(pozycja.Quantity
                    .FirstOrDefault(x => x.Type == "Invoiced")?.Text);
            }
            catch (Exception e)
            {
                throw new Exception("Błąd podczas pobierania ilości: " + e.Message);
            }

            preDokument.Produkty.Add(przedmiot);
        }


        return preDokument;
    }

    /// <summary>
    /// Reads the Inv format, whose dates and totals are already typed nullable fields and are
    /// copied without parsing.
    /// </summary>
    public static PreDokument Convert(NexoImporterFakturXML.XMLs.Inv.Inv xml)
    {
        if (xml == null)
        {
            throw new Exception("Błędny plik XML");
        }

        if (xml?.InvHead == null)
        {
            throw new Exception("Błędny plik XML");
        }

        var pre = new PreDokument();
        pre.NumerZewnetrzny = xml.InvHead.InvNr;

        // The due date is copied even when null. With no else branch below, it is not replaced by
        // the issue date as the Also and Dallenia overloads do.
        pre.TerminPlatnosci = xml.InvHead.InvPayDateField;

        if (xml.InvHead.InvDateField != null)
            pre.DataUtworzenia = xml.InvHead.InvDateField.Value;

        pre.DataDostawy = xml.InvHead.InvSellDateField;

        // The net and gross totals are assigned only when their fields are present, otherwise the
        // PreDokument defaults stay.
        if (xml.InvSummation?.NetField != null)
        {
            pre.WartoscPoRabacieNetto = xml.InvSummation.NetField.Value;
        }

        if (xml.InvSummation?.GrossField != null)
        {
            pre.WartoscPoRabacieBrutto = xml.InvSummation.GrossField.Value;
        }

        if (pre.DataUtworzenia < pre.TerminPlatnosci)
        {
            pre.RodzajPlatnosci = "Kredyt kupiecki";
        }

        // Every seller access is null-conditional, so a missing InvPiece or SellerPiece yields
        // null client fields rather than an exception.
        pre.Klient = new PreKlient()
        {
            Nazwa = xml.InvPiece?.SellerPiece?.Name,
            NazwaPelna = xml.InvPiece?.SellerPiece?.Name,
            NIP = xml.InvPiece?.SellerPiece?.TaxNr,
            Symbol = xml.InvPiece?.SellerPiece?.TaxNr,
            AdresGlowny = new PreAdres()
            {
                Nazwa = xml.InvPiece?.SellerPiece?.Name,
                Kod = xml.InvPiece?.SellerPiece?.ZIP,
                Miasto = xml.InvPiece?.SellerPiece?.Town,
                Ulica = xml.InvPiece?.SellerPiece?.Address,
                Panstwo = xml.InvPiece?.SellerPiece?.Country
            }
        };

        foreach (var pozycja in xml.InvElements.Element)
        {
            var towar = new PreTowar();

            towar.Symbol = pozycja.EAN;
            towar.Nazwa = pozycja.UName;
            towar.Opis = pozycja.UName;
            // The unit is trimmed before the case-insensitive "pce" check, so " PCE " also becomes
            // "szt.".
            towar.JM = pozycja.Measure?.Trim();
            if (towar.JM?.ToLower() == "pce")
            {
                towar.JM = "szt.";
            }

            // The text price becomes the product's sale price. The numeric NetPriceField feeds the
            // position prices, and its .Value throws if the field is missing.
            towar.DodajCeneTowaru(pozycja.NetPrice, ERodzajCenyTowaru.Sprzedazy);
            var przedmiot = new PrePozycja();


            // VAT is set on the product and as the position's VAT symbol only when the text is not
            // blank.
            if (!string.IsNullOrWhiteSpace(pozycja.VAT))
            {
                towar.Vat = pozycja.VAT;
                przedmiot.VatSymbol = pozycja.VAT;
            }

            towar.KodKreskowy = pozycja.EAN;
            przedmiot.Towar = towar;
            przedmiot.CenaNettoPrzedRabatem = pozycja.NetPriceField.Value;
            przedmiot.CenaNettoPoRabacie = pozycja.NetPriceField.Value;
            przedmiot.Ilosc = pozycja.NumberUnitsField.Value;
            // The before- and after-discount line values are both the same NetValueField.
            przedmiot.WartoscCalejPozycjiNetto = pozycja.NetValueField.Value;
            przedmiot.WartoscCalejPozycjiNettoZRabatem = pozycja.NetValueField.Value;
            pre.Produkty.Add(przedmiot);
        }

        return pre;
    }

    /// <summary>
    /// Reads the Faktura format; the document dates and the gross total are set only when their
    /// typed fields have values.
    /// </summary>
    public static PreDokument Convert(NexoImporterFakturXML.XMLs.Faktura.Faktura xml)
    {
        if (xml == null)
        {
            throw new Exception("Błędny plik XML");
        }

        if (xml?.Naglowek == null)
        {
            throw new Exception("Błędny plik XML");
        }

        var pre = new PreDokument();
        pre.NumerZewnetrzny = xml.Naglowek.Numer;

        // A missing Platnosci section gives a null due date, which stays null because no fallback
        // to the issue date follows.
        pre.TerminPlatnosci = xml.Platnosci?.Platnosc.TerminField;

        if (xml.Naglowek.Data_wField != null)
            pre.DataUtworzenia = xml.Naglowek.Data_wField.Value;
        if (xml.Naglowek.Data_sField != null)
            pre.DataDostawy = xml.Naglowek.Data_sField.Value;
        if (xml.Naglowek?.BruttoField != null)
        {
            pre.WartoscPoRabacieBrutto = xml.Naglowek.BruttoField.Value;
        }

        if (pre.DataUtworzenia < pre.TerminPlatnosci)
        {
            pre.RodzajPlatnosci = "Kredyt kupiecki";
        }

        // The seller's Miejscowość is expected to hold the postal code and then the city. For
        // "00-001 Warszawa", Kod is "00-001" and Miasto is "Warszawa". Text of 6 characters or
        // fewer gives an empty Kod, and exactly 7 characters gives an empty Miasto.
        pre.Klient = new PreKlient()
        {
            Nazwa = xml.Naglowek.Sprzedawca?.Firma,
            NazwaPelna = xml.Naglowek.Sprzedawca?.Firma,
            NIP = xml.Naglowek.Sprzedawca?.NIP,

            Symbol = xml.Naglowek.Sprzedawca?.NIP,
            AdresGlowny = new PreAdres()
            {
                Nazwa = xml.Naglowek.Sprzedawca?.Firma,
                Kod = xml.Naglowek.Sprzedawca?.Miejscowość.Length > 6
                    ? xml.Naglowek.Sprzedawca?.Miejscowość.Substring(0, 6)
                    : "",
                Miasto = xml.Naglowek.Sprzedawca?.Miejscowość.Length > 7
                    ? xml.Naglowek.Sprzedawca?.Miejscowość.Substring(7)
                    : "",
                Ulica = xml.Naglowek.Sprzedawca?.Adres
            }
        };

        foreach (var pozycja in xml.Pozycje.Pozycja)
        {
            var towar = new PreTowar();

            towar.Symbol = pozycja.Kod;
            towar.KodKreskowy = pozycja.EAN;
            towar.Nazwa = pozycja.Nazwa;
            towar.Opis = pozycja.Nazwa;
            towar.JM = pozycja.Jm;
            towar.PKWiU = pozycja.PKWiU;

            // The unit price text becomes the product's sale price. The numeric Cena_jednField,
            // IloscField and WartoscField must be present, because .Value throws on null.
            towar.DodajCeneTowaru(pozycja.Cena_jedn, ERodzajCenyTowaru.Sprzedazy);
            var przedmiot = new PrePozycja();

            if (!string.IsNullOrWhiteSpace(pozycja.St_VAT))
            {
                towar.Vat = pozycja.St_VAT;
                przedmiot.VatSymbol = pozycja.St_VAT;
            }

            towar.KodKreskowy = pozycja.EAN;
            przedmiot.Towar = towar;
            przedmiot.CenaNettoPrzedRabatem = pozycja.Cena_jednField.Value;
            przedmiot.CenaNettoPoRabacie = pozycja.Cena_jednField.Value;
            przedmiot.Ilosc = pozycja.IloscField.Value;
            przedmiot.WartoscCalejPozycjiNetto = pozycja.WartoscField.Value;
            przedmiot.WartoscCalejPozycjiNettoZRabatem = pozycja.WartoscField.Value;
            pre.Produkty.Add(przedmiot);
        }

        return pre;
    }

    /// <summary>
    /// Reads the Dallenia format and requires DOKUMENT and its NAGLOWEK before any field is read.
    /// </summary>
    public static PreDokument Convert(NexoImporterFakturXML.XMLs.Dallenia.Root xml)
    {
        if (xml == null)
        {
            throw new Exception("Błędny plik XML");
        }

        if (xml?.DOKUMENT == null)
        {
            throw new Exception("Błędny plik XML");
        }

        if (xml?.DOKUMENT?.NAGLOWEK == null)
        {
            throw new Exception("Błędny plik XML");
        }

        var pre = new PreDokument();
        pre.NumerZewnetrzny = xml.DOKUMENT.NAGLOWEK.NUMER_PELNY;

        pre.TerminPlatnosci = xml.DOKUMENT.PLATNOSCI?.PLATNOSC?.TERMINField;

        // The issue date is required, because .Value throws when DATA_WYSTAWIENIAField is empty.
        pre.DataUtworzenia = xml.DOKUMENT.NAGLOWEK.DATA_WYSTAWIENIAField.Value;

        // The delivery date and the gross total are copied directly from typed fields, even when
        // null.
        pre.DataDostawy = xml.DOKUMENT.NAGLOWEK.DATA_OPERACJIField;

        pre.WartoscPoRabacieBrutto = xml.DOKUMENT.NAGLOWEK.KWOTY.RAZEM_BRUTTOField;
        // As in the Also overload, a due date that is null or not later than issue becomes the
        // issue date.
        if (pre.DataUtworzenia < pre.TerminPlatnosci)
        {
            pre.RodzajPlatnosci = "Kredyt kupiecki";
        }
        else
        {
            pre.TerminPlatnosci = pre.DataUtworzenia;
        }

        // The seller and its address are read without null checks, so a missing SPRZEDAWCA or
        // ADRES node throws NullReferenceException.
        pre.Klient = new PreKlient()
        {
            Nazwa = xml.DOKUMENT.NAGLOWEK.SPRZEDAWCA.NAZWA,
            NIP = xml.DOKUMENT.NAGLOWEK.SPRZEDAWCA.NIP,
            Symbol = xml.DOKUMENT.NAGLOWEK.SPRZEDAWCA.NIP,
            AdresGlowny = new PreAdres()
            {
                Nazwa = xml.DOKUMENT.NAGLOWEK.SPRZEDAWCA.NAZWA,
                Kod = xml.DOKUMENT.NAGLOWEK.SPRZEDAWCA.ADRES.KOD_POCZTOWY,
                Miasto = xml.DOKUMENT.NAGLOWEK.SPRZEDAWCA.ADRES.MIASTO,
                Ulica = xml.DOKUMENT.NAGLOWEK.SPRZEDAWCA.ADRES.ULICA,
                Panstwo = xml.DOKUMENT.NAGLOWEK.SPRZEDAWCA.ADRES.KRAJ
            }
        };

        foreach (var pozycja in xml.DOKUMENT.POZYCJE.POZYCJA)
        {
            var towar = new PreTowar();
            towar.Symbol = pozycja.TOWAR.KOD;
            towar.Nazwa = pozycja.TOWAR.NAZWA;
            towar.Opis = pozycja.TOWAR.OPIS;
            // The unit sits under the STAWKA_VAT node and is trimmed, but it is not mapped from
            // "pce".
            towar.JM = pozycja.TOWAR.STAWKA_VAT?.JM?.Trim();

            // The sale price is the after-discount PLN price turned to text, and it is null when
            // STAWKA_VAT or CENY is missing. The position prices below use the document-currency
            // amounts instead.
            towar.DodajCeneTowaru(pozycja.TOWAR.STAWKA_VAT?.CENY?.PO_RABACIE_PLN.ToString(), ERodzajCenyTowaru.Sprzedazy);
            towar.Vat = pozycja.TOWAR.STAWKA_VAT?.STAWKA;
            towar.KodKreskowy = pozycja.TOWAR.EAN;
            var przedmiot = new PrePozycja();
            przedmiot.Towar = towar;
            przedmiot.CenaNettoPrzedRabatem = pozycja.TOWAR.STAWKA_VAT.CENY.POCZATKOWA_WAL_DOKUMENTUield;
            przedmiot.CenaNettoPoRabacie = pozycja.TOWAR.STAWKA_VAT.CENY.PO_RABACIE_WAL_DOKUMENTUField;
            przedmiot.Vat = pozycja.TOWAR.STAWKA_VAT.STAWKAField;
            // The quantity is text that is parsed here, and a failure is rethrown with a Polish
            // prefix.
            try
            {
                przedmiot.Ilosc = PobierzDecimal(pozycja.TOWAR.STAWKA_VAT.ILOSC);
            }
            catch (Exception e)
            {
                throw new Exception("Błąd podczas pobierania ilości: " + e.Message);
            }
            pre.Produkty.Add(przedmiot);
        }

        return pre;
    }

    /// <summary>
    /// Reads the ElveLor format; the single DATA field serves as both the issue date and the
    /// delivery date and must have a value.
    /// </summary>
    public static PreDokument Convert(NexoImporterFakturXML.XMLs.ElveLor.WYMIANA_DANYCH xml)
    {
        if (xml == null)
        {
            throw new Exception("Błędny plik XML");
        }

        if (xml?.NAGLOWEK == null)
        {
            throw new Exception("Błędny plik XML");
        }

        var pre = new PreDokument();
        pre.NumerZewnetrzny = xml.NAGLOWEK.NUMER_DOKUMENTU;

        pre.TerminPlatnosci = xml.NAGLOWEK.PLATNOSC_TERMINField;

        pre.DataUtworzenia = xml.NAGLOWEK.DATAField.Value;
        pre.DataDostawy = xml.NAGLOWEK.DATAField.Value;
        pre.WartoscPoRabacieBrutto = xml.NAGLOWEK.WARTOSCField;
        // A null due date, or one not later than the issue date, is replaced by the issue date.
        if (pre.DataUtworzenia < pre.TerminPlatnosci)
        {
            pre.RodzajPlatnosci = "Kredyt kupiecki";
        }
        else
        {
            pre.TerminPlatnosci = pre.DataUtworzenia;
        }

        // The client gets only a name, NIP and Symbol, with no address, because the sender node
        // carries no address fields here.
        pre.Klient = new PreKlient()
        {
            Nazwa = xml.NAGLOWEK.NADAWCA?.NAZWA,
            NIP = xml.NAGLOWEK.NADAWCA?.NIP,
            Symbol = xml.NAGLOWEK.NADAWCA?.NIP
        };

        foreach (var pozycja in xml.POZYCJE.POZYCJA)
        {
            var towar = new PreTowar();
            towar.Symbol = pozycja.SYMBOL;
            towar.Nazwa = pozycja.NAZWA_TOWARU;
            towar.JM = pozycja.J_EW?.Trim();

            // The after-discount text price becomes the sale price. The position keeps both the
            // list price and the discounted price, so a discount survives here, unlike in the
            // other overloads.
            towar.DodajCeneTowaru(pozycja.CENA_PO_UPUSCIE, ERodzajCenyTowaru.Sprzedazy);
            towar.Vat = pozycja.STAWKA_VAT;
            towar.KodKreskowy = pozycja.KOD_KRESKOWY;
            var przedmiot = new PrePozycja();
            przedmiot.Towar = towar;
            przedmiot.CenaNettoPrzedRabatem = pozycja.CENAField;
            przedmiot.CenaNettoPoRabacie = pozycja.CENA_PO_UPUSCIEField;
            przedmiot.Vat = pozycja.STAWKA_VATField;
            przedmiot.Ilosc = pozycja.ILOSCField;
            pre.Produkty.Add(przedmiot);
        }

        return pre;
    }

    /// <summary>
    /// Reads an order document rather than an invoice. It requires Order and OrderHeader, and its
    /// client is the buyer rather than the seller.
    /// </summary>
    public static PreDokument Convert(NexoImporterFakturXML.XMLs.DocumentOrder.Document xml)
    {
        if (xml == null)
        {
            throw new Exception("Błędny plik XML");
        }

        if (xml?.Order == null)
        {
            throw new Exception("Błędny plik XML");
        }

        if (xml?.Order?.OrderHeader == null)
        {
            throw new Exception("Błędny plik XML");
        }


        var pre = new PreDokument();
        pre.NumerZewnetrzny = xml.Order.OrderHeader.OrderNumber;
        // The issue date is required, and the requested delivery date is copied as-is.
        pre.DataUtworzenia = xml.Order.OrderHeader.OrderIssueDateField.Value;
        pre.DataDostawy = xml.Order.OrderHeader.RequestedDeliveryByDateField;
        // Only the net total is set, and only when OrderSummary exists; no gross total or due date
        // is filled.
        if (xml.Order.OrderSummary != null)
        {
            pre.WartoscPoRabacieNetto = xml.Order.OrderSummary.TotalNetAmountField;
        }

        // The payment kind is decided by a payment method code of "T" in any case, not by
        // comparing dates.
        if (xml.Order.OrderHeader?.PaymentMethod?.Code?.ToUpper() == "T")
        {
            pre.RodzajPlatnosci = "Kredyt kupiecki";
        }
        pre.Waluta = xml.Order.OrderHeader.OrderCurrencyCoded;

        // The client name is the buyer Name, or the contact Person if that is blank, or an empty
        // string if both are blank. The same value fills Symbol and the address name.
        var firmaNazwa = "";
        if (string.IsNullOrWhiteSpace(xml.Order.OrderParty.BuyerParty?.Name))
        {
            if (!string.IsNullOrWhiteSpace(xml.Order.OrderParty.BuyerParty?.Contact?.Person))
            {
                firmaNazwa = xml.Order.OrderParty.BuyerParty?.Contact?.Person;
            }
        }
        else
        {
            firmaNazwa = xml.Order.OrderParty.BuyerParty?.Name;
        }
        pre.Klient = new()
        {
            Nazwa = firmaNazwa,
            Symbol = firmaNazwa,
            AdresGlowny = new()
            {
                Nazwa = firmaNazwa,
                Kod = xml.Order.OrderParty.BuyerParty?.PostalCode,
                Miasto = xml.Order.OrderParty.BuyerParty?.City,
                Ulica = xml.Order.OrderParty.BuyerParty?.Street,
                Panstwo = xml.Order.OrderParty.BuyerParty?.Country,
            }
        };
        // Email and phone are copied only when they are not blank, leaving the PreKlient defaults
        // otherwise.
        if (!string.IsNullOrWhiteSpace(xml.Order.OrderParty.BuyerParty?.Contact?.Mail))
        {
            pre.Klient.Email = xml.Order.OrderParty.BuyerParty?.Contact?.Mail;
        }

        if (!string.IsNullOrWhiteSpace(xml.Order.OrderParty.BuyerParty?.Contact?.Tel))
        {
            pre.Klient.Telefon = xml.Order.OrderParty.BuyerParty?.Contact?.Tel;
        }

        foreach (var pozycja in xml.Order.OrderDetail.Item)
        {
            var towar = new PreTowar();
            // Symbol is the seller's item ID, falling back to the EAN when that ID is blank.
            towar.Symbol = string.IsNullOrWhiteSpace(pozycja.SellerItemID) ? pozycja.EAN : pozycja.SellerItemID;
            towar.Nazwa = pozycja.Name;
            towar.Opis = pozycja.Description;
            towar.JM = pozycja.UnitOfMeasure;

            towar.DodajCeneTowaru(pozycja.UnitDiscountedPriceValue, ERodzajCenyTowaru.Sprzedazy);
            towar.KodKreskowy = pozycja.EAN;

            // Order positions carry prices and quantity only, with no VAT and no line values.
            pre.Produkty.Add(new PrePozycja()
            {
                Towar = towar,
                CenaNettoPrzedRabatem = pozycja.UnitPriceValueField,
                CenaNettoPoRabacie = pozycja.UnitDiscountedPriceValueField,
                Ilosc = pozycja.QuantityValueField
            });
        }


        return pre;
    }
}
