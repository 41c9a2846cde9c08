/*
 * Converts several deserialized supplier invoice XML models into the importer's two document
 * shapes. The first three overloads fill a PreDokument with PreTowar/PrePozycja pairs, and the
 * rest build an ErpLinkerDocuments of EDocument objects: one per call, or one per invoice for the
 * DATA overload. Every overload first rejects a null root or a missing key element with the same
 * generic exception. It then copies header fields and walks the line collection, adding one item
 * per XML line in document order. Numeric and date text goes through PobierzDecimal,
 * Funkcje.PobierzDecimal, PobierzDateStamp or Funkcje.PobierzDate. Where tax IDs are read, hyphens
 * and spaces are removed. The methods are static and share no state, so calls are independent.
 */
using zenrilor.PreEncjeERP;
using erpLinker_EDI_XML;
using NexoImporterFakturXML.XMLs.Agromix;
using NexoImporterFakturXML.XMLs.Alice;
using NexoImporterFakturXML.XMLs.Aluprof;
using NexoImporterFakturXML.XMLs.Azymut;
using NexoImporterFakturXML.XMLs.DokPozycjaBezKh;
using EETurbo = NexoImporterFakturXML.XMLs.Evmelin;
using NexoImporterFakturXML.XMLs.Hasta;
using NexoImporterFakturXML.XMLs.PdmSuw;
using NexoImporterFakturXML.XMLs.Streamsoft;
using System;
using System.Collections.Generic;
using System.Linq;

namespace NexoImporterFakturXML.XMLs
{
    public static partial class PreDokumentConverter
    {
        /// <summary>
        /// Builds a PreDokument from the flat POZYCJA list. The header supplies only the invoice
        /// number and a date stamp, so totals, due date and payment type keep PreDokument's
        /// defaults. The .Value access requires PobierzDateStamp to return a value.
        /// </summary>
        public static PreDokument Convert(DOK xml)
        {
            // A document without a POZYCJA collection is rejected outright instead of being
            // produced with no lines.
            if (xml == null || xml?.POZYCJA == null)
            {
                throw new Exception("Błędny plik XML");
            }

            var wynik = new PreDokument();

            wynik.NumerZewnetrzny = xml.Faktura;
            wynik.DataUtworzenia = PobierzDateStamp(xml.Data).Value;

            foreach (var p in xml.POZYCJA)
            {
                // Each XML line yields its own PreTowar and PrePozycja pair, and nothing merges
                // lines with the same KOD, so repeated codes become separate positions. NAZWA
                // fills both Nazwa and Opis.
                var towar = new PreTowar();
                towar.Symbol = p.KOD;
                towar.KodKreskowy = p.EAN;
                towar.Nazwa = p.NAZWA;
                towar.Opis = p.NAZWA;
                towar.JM = p.JM;
                towar.PKWiU = p.PKWIU;
                // CENAN is passed to DodajCeneTowaru as the Dystrybucyjna price of the goods item.
                // The position's own prices below come from CENANField and CENABField instead.
                towar.DodajCeneTowaru(p.CENAN, ERodzajCenyTowaru.Dystrybucyjna);

                var pozycja = new PrePozycja();

                // A blank VAT leaves both the goods VAT and the position VatSymbol unset rather
                // than storing an empty symbol.
                if (!string.IsNullOrWhiteSpace(p.VAT))
                {
                    towar.Vat = p.VAT;
                    pozycja.VatSymbol = p.VAT;
                }

                pozycja.Towar = towar;
                // Before-discount and after-discount prices receive the same value for both net
                // and gross, so no discount is represented for these lines.
                pozycja.CenaNettoPrzedRabatem = p.CENANField;
                pozycja.CenaNettoPoRabacie = p.CENANField;

                pozycja.CenaBruttoPrzedRabatem = p.CENABField;
                pozycja.CenaBruttoPoRabacie = p.CENABField;

                pozycja.Ilosc = p.ILField;
                wynik.Produkty.Add(pozycja);
            }

            return wynik;
        }

        /// <summary>
        /// Unlike the first overload, positions here carry explicit net and gross line totals. The
        /// before-discount price is filled only when CenaDet is present.
        /// </summary>
        public static PreDokument Convert(Azymut.Faktura xml)
        {
            if (xml == null || xml?.Linie == null)
            {
                throw new Exception("Błędny plik XML");
            }

            var wynik = new PreDokument();

            wynik.NumerZewnetrzny = xml.NrAzymut;
            wynik.DataUtworzenia = PobierzDateStamp(xml.Data_dok).Value;

            foreach (var p in xml.Linie.LiniaF)
            {
                var towar = new PreTowar();
                towar.Symbol = p.Indeks;
                towar.KodKreskowy = p.Ean;
                towar.Nazwa = p.Tytul;
                try
                {
                    // Opis joins title, author and publisher with semicolons, and one Replace pass
                    // collapses a doubled separator. For example, "T", empty Autor and "W" give
                    // "T;;W", which becomes "T;W". An empty last part still leaves a trailing
                    // semicolon ("T;A;"). Any exception leaves Opis unset.
                    towar.Opis = (p.Tytul + ";" + p.Autor + ";" + p.Wydawca)?.Replace(";;", ";"); ;
                }
                catch (Exception)
                {
                }
                towar.Vat = p.Vat;

                var pozycja = new PrePozycja();
                pozycja.VatSymbol = p.Vat;
                pozycja.Towar = towar;

                try
                {
                    // When CenaDet is empty, the goods item gets no Dystrybucyjna price and
                    // CenaNettoPrzedRabatem keeps its default. An exception inside this block is
                    // swallowed. A price already added by DodajCeneTowaru before the exception
                    // stays on the goods item.
                    if (!string.IsNullOrEmpty(p.CenaDet))
                    {
                        towar.DodajCeneTowaru(p.CenaDet, ERodzajCenyTowaru.Dystrybucyjna);
                        pozycja.CenaNettoPrzedRabatem = PobierzDecimal(p.CenaDet);
                    }
                }
                catch (Exception)
                {
                }
                // The after-discount price, quantity and both line totals are read outside any
                // catch, so an exception from PobierzDecimal here propagates out of Convert.
                pozycja.CenaNettoPoRabacie = PobierzDecimal(p.Cena);
                pozycja.Ilosc = PobierzDecimal(p.IloscZreal);

                pozycja.WartoscCalejPozycjiNettoZRabatem = PobierzDecimal(p.WartoscNetto);
                pozycja.WartoscCalejPozycjiBruttoZRabatem = PobierzDecimal(p.WartoscBrutto);

                wynik.Produkty.Add(pozycja);
            }

            return wynik;
        }

        /// <summary>
        /// Reads header Nag and lines Poz into one PreDokument and derives the payment type from
        /// the pair of header dates.
        /// </summary>
        public static PreDokument Convert(DocumentElement xml)
        {
            if (xml == null || xml?.Nag == null)
            {
                throw new Exception("Błędny plik XML");
            }

            var wynik = new PreDokument();

            wynik.NumerZewnetrzny = xml.Nag.Nr;
            // Both dates use .Value, so a null result from Funkcje.PobierzDate for Dat_w or Dat_pl
            // throws InvalidOperationException.
            wynik.DataUtworzenia = Funkcje.PobierzDate(xml.Nag.Dat_w).Value;
            wynik.TerminPlatnosci = Funkcje.PobierzDate(xml.Nag.Dat_pl).Value;

            // The net total is overwritten only when War_n has text; otherwise PreDokument's
            // default stays.
            if (!string.IsNullOrWhiteSpace(xml.Nag.War_n))
            {
                wynik.WartoscPoRabacieNetto = PobierzDecimal(xml.Nag.War_n);
            }

            // A due date after the issue date marks deferred payment: issue day D with due day
            // D+14 sets "Kredyt kupiecki". A due date on or before D is pulled forward to D and
            // the payment type is left as is, so TerminPlatnosci ends no earlier than
            // DataUtworzenia.
            if (wynik.DataUtworzenia < wynik.TerminPlatnosci)
            {
                wynik.RodzajPlatnosci = "Kredyt kupiecki";
            }
            else
            {
                wynik.TerminPlatnosci = wynik.DataUtworzenia;
            }

            foreach (var p in xml.Poz)
            {
                var towar = new PreTowar();
                towar.Symbol = p.Indeks;
                towar.Nazwa = p.Nazwa;
                towar.Opis = p.Nazwa;
                towar.KodCN = p.Cn;
                towar.KodGTU = p.Gtu;

                towar.Vat = p.Vat;
                // Cenadet is used twice: as the goods item's Dystrybucyjna price and as the
                // position's CenaNettoPrzedRabatem. Cena gives the after-discount price, and no
                // gross values are set.
                towar.DodajCeneTowaru(p.Cenadet, ERodzajCenyTowaru.Dystrybucyjna);

                var pozycja = new PrePozycja();
                pozycja.Towar = towar;
                pozycja.CenaNettoPrzedRabatem = PobierzDecimal(p.Cenadet);
                pozycja.CenaNettoPoRabacie = PobierzDecimal(p.Cena);
                pozycja.Ilosc = PobierzDecimal(p.Ilosc);

                wynik.Produkty.Add(pozycja);
            }

            return wynik;
        }

        /// <summary>
        /// Wraps exactly one EDocument built from a single invoice's header, seller, buyer and
        /// Positions lines.
        /// </summary>
        public static ErpLinkerDocuments Convert(EETurbo.Invoice xml)
        {
            if (xml == null || xml?.Positions == null)
            {
                throw new Exception("Błędny plik XML");
            }

            var wynik = new ErpLinkerDocuments();
            wynik.Documents = new List<EDocument>();

            var dokument = new EDocument();
            dokument.NumberExternal = xml.Number;
            // Selldate fills both creation and delivery date, so the credit check below compares
            // the due date with the sale date.
            dokument.CreationDate = xml.Selldate;
            dokument.DeliveryDate = xml.Selldate;
            dokument.PaymentDueDate = xml.Paymentto.Text;
            // Header totals and every line amount are read from the Text of wrapper elements
            // before parsing.
            dokument.Summary.TotalWithTax = PobierzDecimal(xml.Pricegross.Text);
            dokument.Summary.Subtotal = PobierzDecimal(xml.Pricenet.Text);

            // Currency is set only when non-blank, so a missing element keeps whatever EDocument
            // holds by default.
            if (!string.IsNullOrWhiteSpace(xml.Currency))
            {
                dokument.Currency = xml.Currency;
            }

            // The comparison uses DeliveryDateField and PaymentDueDateField. When the due date is
            // later, PaymentTypeName becomes "Kredyt kupiecki"; otherwise it is not touched.
            if (dokument.DeliveryDateField < dokument.PaymentDueDateField)
            {
                dokument.PaymentTypeName = "Kredyt kupiecki";
            }

            // Tax IDs are normalised by deleting hyphens and spaces, so "123-456-78 90" becomes
            // "1234567890". A null tax ID stays null through the ?. chain.
            dokument.Seller = new AddressData
            {
                City = xml.Sellercity,
                CompanyName = xml.Sellername,
                Country = xml.Sellercountry,
                Email = xml.Selleremail,
                Phone = xml.Sellerphone,
                PostCode = xml.Sellerpostcode,
                Street = xml.Sellerstreet,
                TaxID = xml.Sellertaxno?.Replace("-", "")?.Replace(" ", "")
            };

            dokument.Buyer = new AddressData
            {
                City = xml.Buyercity,
                CompanyName = xml.Buyername,
                Country = xml.Buyercountry,
                Email = xml.Buyeremail,
                Phone = xml.Buyerphone,
                PostCode = xml.Buyerpostcode,
                Street = xml.Buyerstreet,
                TaxID = xml.Buyertaxno?.Replace("-", "")?.Replace(" ", "")
            };

            dokument.Items = new List<DocumentItem>();

            foreach (var p in xml.Positions.Position)
            {
                // SKU is filled with the line Name, and UnitPrice and UnitPriceAfterDiscount both
                // take Pricenet, so the item carries no discount.
                var pozycjaDokumentu = new DocumentItem
                {
                    Amount = PobierzDecimal(p.Totalpricenet.Text),
                    AmountWithTax = PobierzDecimal(p.Totalpricegross.Text),

                    Name = p.Name,
                    Quantity = PobierzDecimal(p.Quantity.Text),
                    SKU = p.Name,
                    TaxCode = p.Tax,
                    UnitOfMeasure = p.Quantityunit,
                    UnitPrice = PobierzDecimal(p.Pricenet.Text),
                    UnitPriceAfterDiscount = PobierzDecimal(p.Pricenet.Text),
                };

                dokument.Items.Add(pozycjaDokumentu);
            }

            wynik.Documents.Add(dokument);

            return wynik;
        }

        /// <summary>
        /// Maps the flat FAKTURA_* header and FAKTURAS_* lines into one EDocument. Issue, sale and
        /// due dates are kept separate, and the parties include street numbers.
        /// </summary>
        public static ErpLinkerDocuments Convert(FAKTURA xml)
        {
            if (xml == null || xml?.POZYCJE == null)
            {
                throw new Exception("Błędny plik XML");
            }

            var wynik = new ErpLinkerDocuments();
            wynik.Documents = new List<EDocument>();

            var dokument = new EDocument();
            dokument.NumberExternal = xml.FAKTURA_NR;
            dokument.CreationDate = xml.FAKTURA_DATAWYSTAWIENIA;
            dokument.DeliveryDate = xml.FAKTURA_DATASPRZEDAZY;
            dokument.PaymentDueDate = xml.FAKTURA_TERMINPLATNOSCI;
            dokument.Summary.TotalWithTax = PobierzDecimal(xml.FAKTURA_WARTOSCBRUTTO);
            dokument.Summary.Subtotal = PobierzDecimal(xml.FAKTURA_WARTOSCNETTO);

            if (dokument.DeliveryDateField < dokument.PaymentDueDateField)
            {
                dokument.PaymentTypeName = "Kredyt kupiecki";
            }

            dokument.Seller = new AddressData
            {
                City = xml.FAKTURA_SPRZEDAWCA_MIASTO,
                CompanyName = xml.FAKTURA_SPRZEDAWCA_NAZWA,
                PostCode = xml.FAKTURA_SPRZEDAWCA_KOD,
                Street = xml.FAKTURA_SPRZEDAWCA_ULICA,
                StreetNumber = xml.FAKTURA_SPRZEDAWCA_NRBUDYNKU,
                TaxID = xml.FAKTURA_SPRZEDAWCA_NIP?.Replace("-", "")?.Replace(" ", "")
            };

            dokument.Buyer = new AddressData
            {
                City = xml.FAKTURA_ODBIORCA_MIASTO,
                CompanyName = xml.FAKTURA_ODBIORCA_NAZWA,
                PostCode = xml.FAKTURA_ODBIORCA_KOD,
                Street = xml.FAKTURA_ODBIORCA_ULICA,
                StreetNumber = xml.FAKTURA_ODBIORCA_NRBUDYNKU,
                TaxID = xml.FAKTURA_ODBIORCA_NIP?.Replace("-", "")?.Replace(" ", "")
            };

            dokument.Items = new List<DocumentItem>();

            foreach (var p in xml.POZYCJE.POZYCJA)
            {
                // Both unit prices come from FAKTURAS_CENANETTO, so no discount is represented.
                // EAN and PKWiU are passed through as text.
                var pozycjaDokumentu = new DocumentItem
                {
                    Amount = PobierzDecimal(p.FAKTURAS_WARTOSCNETTO),
                    AmountWithTax = PobierzDecimal(p.FAKTURAS_WARTOSCBRUTTO),
                    
                    Name = p.FAKTURAS_NAZWA,
                    Quantity = PobierzDecimal(p.FAKTURAS_ILOSC),
                    SKU = p.FAKTURAS_KOD,
                    TaxCode = p.FAKTURAS_VAT,
                    UnitOfMeasure = p.FAKTURAS_JM,
                    UnitPrice = PobierzDecimal(p.FAKTURAS_CENANETTO),
                    UnitPriceAfterDiscount = PobierzDecimal(p.FAKTURAS_CENANETTO),

                    EAN = p.FAKTURAS_EAN,
                    PKWiU = p.FAKTURAS_SWWPKWIU
                };

                dokument.Items.Add(pozycjaDokumentu);
            }

            wynik.Documents.Add(dokument);

            return wynik;
        }

        /// <summary>
        /// Only names and tax IDs are carried for the parties. The ?. chains let a missing
        /// Sprzedawca or Nabywca produce an AddressData with null fields instead of throwing.
        /// </summary>
        public static ErpLinkerDocuments Convert(Dokument xml)
        {
            if (xml == null || xml?.Pozycje == null)
            {
                throw new Exception("Błędny plik XML");
            }

            var wynik = new ErpLinkerDocuments();
            wynik.Documents = new List<EDocument>();

            var dokument = new EDocument();
            dokument.NumberExternal = xml.NrDokumentu;
            dokument.CreationDate = xml.DataWystawienia;
            dokument.DeliveryDate = xml.DataSprzedazy;
            dokument.PaymentDueDate = xml.TerminPlatnosci;
            dokument.Summary.TotalWithTax = PobierzDecimal(xml.Brutto);
            dokument.Summary.Subtotal = PobierzDecimal(xml.Netto);

            if (dokument.DeliveryDateField < dokument.PaymentDueDateField)
            {
                dokument.PaymentTypeName = "Kredyt kupiecki";
            }

            dokument.Seller = new AddressData
            {
                CompanyName = xml.Sprzedawca?.Nazwa,
                TaxID = xml.Sprzedawca?.Nip?.Replace("-", "")?.Replace(" ", "")
            };

            dokument.Buyer = new AddressData
            {
                CompanyName = xml.Nabywca?.Nazwa,
                TaxID = xml.Nabywca?.Nip?.Replace("-", "")?.Replace(" ", "")
            };

            dokument.Items = new List<DocumentItem>();

            foreach (var p in xml.Pozycje.Linia)
            {
                // Lines carry only a net Amount, and AmountWithTax is not set. VatProc goes
                // straight into TaxCode.
                var pozycjaDokumentu = new DocumentItem
                {
                    Amount = PobierzDecimal(p.Netto),
                    
                    Name = p.NazwaIndeksu,
                    Quantity = PobierzDecimal(p.Ilosc),
                    SKU = p.KodIndeksu,
                    TaxCode = p.VatProc,
                    UnitOfMeasure = p.JednostkaMiary,
                    UnitPrice = PobierzDecimal(p.Cena),
                    UnitPriceAfterDiscount = PobierzDecimal(p.Cena)
                };

                dokument.Items.Add(pozycjaDokumentu);
            }

            wynik.Documents.Add(dokument);

            return wynik;
        }

        /// <summary>
        /// This overload emits one EDocument per entry of Invoices.Invoice, in document order. The
        /// guard reads the first invoice only to prove the collection exists. A null anywhere in
        /// the chain gives the generic exception, while an empty collection makes First throw
        /// InvalidOperationException.
        /// </summary>
        public static ErpLinkerDocuments Convert(DATA xmlFull)
        {
            var xml = xmlFull?.Invoices?.Invoice?.First();
            if (xml == null)
            {
                throw new Exception("Błędny plik XML");
            }

            var wynik = new ErpLinkerDocuments();
            wynik.Documents = new List<EDocument>();

            foreach (var item in xmlFull.Invoices.Invoice)
            {
                var dokument = new EDocument();
                dokument.NumberExternal = item.InvoiceName;
                dokument.CreationDate = item.CreateDate;
                dokument.DeliveryDate = item.SaleDate;

                // The due date is computed rather than read: CreateDate plus PayDayTerm days. For
                // example, term "14" on creation day D gives D+14, formatted by DateTime.ToString
                // in the current culture. If either parse fails, PaymentDueDate is not assigned.
                if (int.TryParse(item.PayDayTerm, out int packDays) &&
                    DateTime.TryParse(item.CreateDate, out DateTime dt))
                {
                    dokument.PaymentDueDate = dt.AddDays(packDays).ToString();
                };

                dokument.Summary.TotalWithTax = PobierzDecimal(item.TotalGrosValue);
                dokument.Summary.Subtotal = PobierzDecimal(item.TotalNetValue);

                if (dokument.DeliveryDateField < dokument.PaymentDueDateField)
                {
                    dokument.PaymentTypeName = "Kredyt kupiecki";
                }

                // Only the buyer is populated for this format; Seller is not assigned. The
                // customer's bank account goes into BankAccount_Number.
                dokument.Buyer = new AddressData
                {
                    CompanyName = item.Customer?.Name,
                    TaxID = item.Customer?.TaxNumber?.Replace("-", "")?.Replace(" ", ""),
                    City = item.Customer?.Address?.City,
                    Street = item.Customer?.Address?.Street,
                    StreetNumber = item.Customer?.Address?.Number,
                    BankAccount_Number = item.Customer?.BankAccount,
                };

                dokument.Items = new List<DocumentItem>();

                foreach (var p in item.InvoiceItems.InvoiceItem)
                {
                    var pozycjaDokumentu = new DocumentItem
                    {
                        Amount = PobierzDecimal(p.NetValue),
                        AmountWithTax = PobierzDecimal(p.GrosValue),

                        Name = p.Name,
                        Description=p.Name,
                        Quantity = PobierzDecimal(p.Quantity),
                        TaxCode = p.Tax,
                        UnitOfMeasure = p.UnitType?.Replace("pc.", "szt"),
                        UnitPrice = PobierzDecimal(p.NetPrice),
                        UnitPriceAfterDiscount = PobierzDecimal(p.NetPrice)
                    };

                    dokument.Items.Add(pozycjaDokumentu);
                }

                wynik.Documents.Add(dokument);
            }

            return wynik;
        }

        /// <summary>
        /// Builds one EDocument from InvoiceHeader and InvoiceLine. Only the gross total is read at
        /// header level, and Subtotal is not set.
        /// </summary>
        public static ErpLinkerDocuments Convert(Aluprof.Invoice xml)
        {
            if (xml == null || xml?.InvoiceHeader == null)
            {
                throw new Exception("Błędny plik XML");
            }

            var wynik = new ErpLinkerDocuments();
            wynik.Documents = new List<EDocument>();

            var dokument = new EDocument();
            // Spaces in DisplayID become slashes, so "FV 12 A" becomes "FV/12/A".
            dokument.NumberExternal = xml.InvoiceHeader.DisplayID?.Replace(" ", "/");
            dokument.CreationDate = xml.InvoiceHeader.DocumentDateTime;
            // DocumentDateTime fills both creation and delivery date, so the credit check compares
            // the payment term's DueDateTime with the document date.
            dokument.DeliveryDate = xml.InvoiceHeader.DocumentDateTime;
            dokument.PaymentDueDate = xml.InvoiceHeader.PaymentTerm?.Term?.DueDateTime;

            dokument.Summary.TotalWithTax = PobierzDecimal(xml.InvoiceHeader.TotalAmount.Text);

            if (dokument.DeliveryDateField < dokument.PaymentDueDateField)
            {
                dokument.PaymentTypeName = "Kredyt kupiecki";
            }

            dokument.Seller = new AddressData
            {
                CompanyName = xml.InvoiceHeader.SupplierParty?.Name,
                TaxID = xml.InvoiceHeader.SupplierParty?.PartyIDs?.TaxID?.Replace("-", "")?.Replace(" ", "")
            };

            dokument.Buyer = new AddressData
            {
                CompanyName = xml.InvoiceHeader.CustomerParty?.Name,
                TaxID = xml.InvoiceHeader.CustomerParty?.PartyIDs?.TaxID?.Replace("-", "")?.Replace(" ", "")
            };

            dokument.Items = new List<DocumentItem>();

            foreach (var p in xml.InvoiceLine)
            {
                // Name, after-discount price, PKWiU and net weight are looked up by name among
                // UserArea properties ("ItemText", "NettoPrice", "PKWIUCode", "NettoWeight"). A
                // missing one makes FirstOrDefault return null, so that field gets null or
                // PobierzDecimal(null). Description serves as SKU, and the base amount serves as
                // the pre-discount price.
                var pozycjaDokumentu = new DocumentItem
                {
                    Name = p.UserArea?.Property?.FirstOrDefault(x => x.NameValue.Name == "ItemText")?.NameValue?.Text,
                    Quantity = PobierzDecimal(p.Quantity.Text),
                    SKU = p.Description,
                    TaxCode = p.Tax.Calculation.RateNumeric,
                    UnitOfMeasure = p.Quantity.UnitCode,
                    UnitPrice = PobierzDecimal(p.UnitPrice.BaseAmount.Text),
                    UnitPriceAfterDiscount = PobierzDecimal(p.UserArea?.Property?.FirstOrDefault(x => x.NameValue.Name == "NettoPrice")?.NameValue?.Text),

                    PKWiU = p.UserArea?.Property?.FirstOrDefault(x => x.NameValue.Name == "PKWIUCode")?.NameValue?.Text,
                    Weight = PobierzDecimal(p.UserArea?.Property?.FirstOrDefault(x => x.NameValue.Name == "NettoWeight")?.NameValue?.Text),
                    AmountWithTax = PobierzDecimal(p.TotalAmount.Text)
                };

                dokument.Items.Add(pozycjaDokumentu);
            }

            wynik.Documents.Add(dokument);

            return wynik;
        }

        /// <summary>
        /// Reads Naglowek, Podmiot1 as seller, Podmiot2 as buyer and the Fa section. Unlike most
        /// overloads, the payment type is taken from the document instead of being derived from
        /// dates.
        /// </summary>
        public static ErpLinkerDocuments Convert(Streamsoft.Faktura xml)
        {
            if (xml == null || xml?.Naglowek == null)
            {
                throw new Exception("Błędny plik XML");
            }

            var wynik = new ErpLinkerDocuments();
            wynik.Documents = new List<EDocument>();

            var dokument = new EDocument();
            // P_2 is the external number, and DataWytworzeniaFa serves as both creation and
            // delivery date.
            dokument.NumberExternal = xml.Fa.P_2;
            dokument.CreationDate = xml.Naglowek.DataWytworzeniaFa;
            dokument.DeliveryDate = xml.Naglowek.DataWytworzeniaFa;
            dokument.Buyer = new AddressData
            {
                CompanyName = xml.Podmiot2.DaneIdentyfikacyjne.Nazwa,
                TaxID = xml.Podmiot2.DaneIdentyfikacyjne.NIP?.Replace("-", "")?.Replace(" ", "")
            };
            dokument.Seller = new AddressData
            {
                CompanyName = xml.Podmiot1.DaneIdentyfikacyjne.Nazwa,
                TaxID = xml.Podmiot1.DaneIdentyfikacyjne.NIP?.Replace("-", "")?.Replace(" ", "")
            };

            dokument.Items = new List<DocumentItem>();

            foreach (var p in xml.Fa.FaWiersz)
            {
                // P_8B, P_9A and P_11 go through Funkcje.PobierzDecimal(...).Value, so a line
                // where any of them yields no value throws InvalidOperationException and stops the
                // conversion. Units "PCE" and "pce" become "szt.", while other casings such as
                // "Pce" stay as they are.
                var pozycjaDokumentu = new DocumentItem
                {
                    Name = p.P_7,
                    Quantity = Funkcje.PobierzDecimal(p.P_8B).Value,
                    SKU = p.Indeks,
                    EAN = p.GTIN,
                    CodeCN = p.CN,
                    TaxCode = p.P_12,
                    UnitOfMeasure = p.P_8A?.Replace("PCE", "szt.")?.Replace("pce", "szt."),
                    UnitPriceAfterDiscount = Funkcje.PobierzDecimal(p.P_9A).Value,
                    Amount = Funkcje.PobierzDecimal(p.P_11).Value
                };

                dokument.Items.Add(pozycjaDokumentu);
            }
            // Subtotal is the sum of the line amounts rather than a header field: lines of 10.00
            // and 5.50 give 15.50, and no lines give 0. Each Amount was set from a non-null .Value
            // above.
            dokument.Summary.Subtotal = dokument.Items.Sum(x => x.Amount.Value);
            dokument.Summary.TotalWithTax = Funkcje.PobierzDecimal(xml.Fa.P_15).Value;

            // Payment description and due date are copied from Platnosc, and no "Kredyt kupiecki"
            // check is applied in this overload.
            dokument.PaymentTypeName = xml.Fa.Platnosc.OpisPlatnosci;
            dokument.PaymentDueDate = xml.Fa.Platnosc.TerminPlatnosci.Termin;

            wynik.Documents.Add(dokument);

            return wynik;
        }
    }
}
