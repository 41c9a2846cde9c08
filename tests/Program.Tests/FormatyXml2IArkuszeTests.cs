/*
 * Checks that invoice data in several XML layouts and two semicolon-separated CSV layouts becomes
 * the expected documents. Each test reads a data file from Dane/FormatyXml2IArkusze beside the
 * test assembly. XML files are deserialized with XmlSerializer into the layout's model, and CSV
 * files are loaded into a DataTable through GenericParserAdapter. The result goes to a
 * PreDokumentConverter method, and selected fields are compared. Depending on the overload, the
 * converter returns a PreDokument, a List<PreDokument> or an ErpLinkerDocuments holding EDocument
 * items. The constructor sets pl-PL as the current culture and Dispose puts the earlier one back,
 * so any culture-dependent parsing in the converters sees Polish settings.
 */
using System.Data;
using System.Globalization;
using System.Text;
using System.Xml.Serialization;
using erpLinker_EDI_XML;
using GenericParsing;
using NexoImporterFakturXML.XMLs;
using Xunit;
using zenrilor.PreEncjeERP;

namespace Program.Tests
{
    /// <summary>
    /// Formaty konwerterów PreDokumentConverter.3/.4 (XMLs), .2 (NexoImporterFakturXML/XMLs), szablon CSV (ConvertExcel), CSV "BRW" i Eurocash.
    /// Pliki są czytane tak jak w PobierzXML / PobierzXML2 / WczytajSzablonCsv (okna tu nie ma), liczby z plików w kulturze pl-PL, jak w programie.
    /// </summary>
    public class FormatyXml2IArkuszeTests : IDisposable
    {
        /// <summary>
        /// The field initializer runs before the constructor body changes the culture, so this
        /// holds the culture that was active before the test.
        /// </summary>
        private readonly CultureInfo kulturaPrzed = CultureInfo.CurrentCulture;

        /// <summary>
        /// xUnit builds a new instance for every test and disposes it afterwards, so each test
        /// starts under pl-PL and the change ends with that test.
        /// </summary>
        public FormatyXml2IArkuszeTests()
        {
            CultureInfo.CurrentCulture = new CultureInfo("pl-PL");
        }

        /// <summary>
        /// Without this restore, pl-PL would stay the current culture for code that runs after the
        /// test.
        /// </summary>
        public void Dispose()
        {
            CultureInfo.CurrentCulture = kulturaPrzed;
        }

        /// <summary>
        /// The path is resolved against AppContext.BaseDirectory rather than the working directory,
        /// so the data files must be present under Dane/FormatyXml2IArkusze in the output folder.
        /// </summary>
        private static string Plik(string nazwa)
        {
            return Path.Combine(AppContext.BaseDirectory, "Dane", "FormatyXml2IArkusze", nazwa);
        }

        /// <summary>Jak gałęzie PobierzXML / PobierzXML2: FileStream i XmlSerializer typu modelu</summary>
        private static T Wczytaj<T>(string nazwa)
        {
            // FileMode.Open throws if the data file is absent. The using block closes the stream
            // even when Deserialize throws, for example InvalidOperationException when the root
            // element does not match T.
            using (FileStream fs = new FileStream(Plik(nazwa), FileMode.Open))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(fs);
            }
        }

        /// <summary>Jak MainWindow.GetDataTableFromCsv (MainWindow.PobierzXML2IArkusze.cs), także z rejestracją stron kodowych</summary>
        private static DataTable TabelaZCsv(string nazwa, char kolumna, string kodowanie, bool naglowek)
        {
            // On .NET Core, Encoding.GetEncoding cannot return code-page encodings such as
            // Windows-1250 unless this provider is registered. The helper registers it on every
            // call.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            // The adapter is created with the path, and SetDataSource below passes the same path
            // again together with the encoding, so the file is decoded with the requested code
            // page.
            using (GenericParserAdapter gpa = new GenericParserAdapter(Plik(nazwa)))
            {
                gpa.MaxBufferSize = 198000;
                gpa.MaxRows = 0;
                gpa.SetDataSource(Plik(nazwa), Encoding.GetEncoding(kodowanie));
                gpa.ColumnDelimiter = kolumna;
                // A field wrapped in double quotes may contain the semicolon delimiter. The
                // template test depends on this for an item name that contains a semicolon.
                gpa.TextQualifier = '"';
                // With false, every line becomes a data row under generated column names, so the
                // CSV tests address cells by row and column index.
                gpa.FirstRowHasHeader = naglowek;
                // GetDataTable fills a DataTable with the parsed rows, so the table stays usable
                // after the adapter is disposed.
                return gpa.GetDataTable();
            }
        }

        [Fact]
        public void Azymut_DajeDokumentZPozycjami()
        {
            // The expected prices agree with each other. 39.90 less 30% is 27.93, and 3 × 27.93 =
            // 83.79 net. Adding 5%, matching VatSymbol 5, gives 87.9795, which rounds to the 87.98
            // gross line value. The description holds three values joined by semicolons.
            PreDokument dok = PreDokumentConverter.Convert(Wczytaj<NexoImporterFakturXML.XMLs.Azymut.Faktura>("azymut.xml"));

            Assert.Equal("AZ/2024/0001", dok.NumerZewnetrzny);
            Assert.Equal(new DateTime(2024, 3, 10), dok.DataUtworzenia);
            PrePozycja poz = Assert.Single(dok.Produkty);
            Assert.Equal("AZ123", poz.Towar.Symbol);
            Assert.Equal("9788300000011", poz.Towar.KodKreskowy);
            Assert.Equal("Pan Tadeusz;Adam Mickiewicz;Ossolineum", poz.Towar.Opis);
            Assert.Equal("5", poz.VatSymbol);
            Assert.Equal(39.90m, poz.CenaNettoPrzedRabatem);
            Assert.Equal(27.93m, poz.CenaNettoPoRabacie);
            Assert.Equal(3m, poz.Ilosc);
            Assert.Equal(87.98m, poz.WartoscCalejPozycjiBruttoZRabatem);
        }

        [Fact]
        public void EETurbo_CzytanyModelemEvmelin_DajeEDocument()
        {
            // This layout is deserialized with an Invoice model from another layout's namespace.
            // Quantity 2 × UnitPrice 100 = 200 matches Subtotal, and 200 × 1.23 = 246 matches both
            // TotalWithTax and the item's AmountWithTax.
            ErpLinkerDocuments wynik = PreDokumentConverter.Convert(Wczytaj<NexoImporterFakturXML.XMLs.Evmelin.Invoice>("eeturbo.xml"));

            EDocument dok = Assert.Single(wynik.Documents);
            Assert.Equal("FV 8/03/2024", dok.NumberExternal);
            Assert.Equal(new DateTime(2024, 3, 20), dok.PaymentDueDateField);
            Assert.Equal("EUR", dok.Currency);
            Assert.Equal(200m, dok.Summary.Subtotal);
            Assert.Equal(246m, dok.Summary.TotalWithTax);
            Assert.Equal("CZ12345678", dok.Seller.TaxID);
            Assert.Equal("1112223344", dok.Buyer.TaxID);
            Assert.Equal("ul. Polna 3", dok.Buyer.Street);
            DocumentItem poz = Assert.Single(dok.Items);
            Assert.Equal("Turbosprężarka", poz.Name);
            Assert.Equal(2m, poz.Quantity);
            Assert.Equal(100m, poz.UnitPrice);
            Assert.Equal(246m, poz.AmountWithTax);
        }

        [Fact]
        public void Wortmann_DajeDokumentZWalutaIAdresemDostawy()
        {
            // 2 × 450.50 = 901 gives the net value, and 901 × 1.23 = 1108.23 gives the gross
            // value, in line with the item's Vat of 23.
            PreDokument dok = PreDokumentConverter.Convert(Wczytaj<NexoImporterFakturXML.XMLs.WortmannInvoice.INVOICES>("wortmann.xml"));

            Assert.Equal("9100012345", dok.NumerZewnetrzny);
            Assert.Equal(new DateTime(2024, 3, 15), dok.DataUtworzenia);
            Assert.Equal(901m, dok.WartoscPoRabacieNetto);
            Assert.Equal(1108.23m, dok.WartoscPoRabacieBrutto);
            Assert.Equal("EUR", dok.Waluta);
            Assert.Equal("WORTMANN", dok.Klient.Symbol);
            Assert.Equal("Poznań", dok.AdresDostawy.Miasto);
            PrePozycja poz = Assert.Single(dok.Produkty);
            Assert.Equal("szt.", poz.Towar.JM);
            Assert.Equal(450.50m, poz.CenaNettoPoRabacie);
            Assert.Equal(23m, poz.Vat);
            Assert.Equal(2m, poz.Ilosc);
        }

        [Fact]
        public void Streamsoft_NabywcaZDanymiKontaktowymi_DajeEDocument()
        {
            EDocument dok = Assert.Single(PreDokumentConverter.Convert(Wczytaj<NexoImporterFakturXML.XMLs.Streamsoft.Faktura>("streamsoft.xml")).Documents);

            Assert.Equal("FV/5/2026", dok.NumberExternal);
            Assert.Equal("1234567890", dok.Buyer.TaxID);
            Assert.Equal("7960001122", dok.Seller.TaxID);
            DocumentItem poz = Assert.Single(dok.Items);
            Assert.Equal("szt.", poz.UnitOfMeasure);
            Assert.Equal(4m, poz.Quantity);
            Assert.Equal(24.60m, dok.Summary.TotalWithTax);
        }

        [Fact]
        public void Streamsoft_PozycjeWKilkuStawkach_NettoZeWszystkichStawek()
        {
            var xml = Wczytaj<NexoImporterFakturXML.XMLs.Streamsoft.Faktura>("streamsoft.xml");
            // A second row is appended to the deserialized model before conversion. Its decimals
            // use dots even though the culture is pl-PL.
            xml.Fa.FaWiersz.Add(new NexoImporterFakturXML.XMLs.Streamsoft.FaWiersz { P_7 = "Podkładka", P_8B = "10", P_9A = "1.00", P_11 = "10.00", P_12 = "8" });

            // Subtotal must be 30.00, which is the file's own row plus the added row's 10.00. This
            // shows that rows at different rates are all summed.
            Assert.Equal(30.00m, Assert.Single(PreDokumentConverter.Convert(xml).Documents).Summary.Subtotal);
        }

        [Fact]
        public void Stalco_DajeEDocumentZTerminemIStronami()
        {
            // 19.50 × 1.23 = 23.985, which rounds to the 23.99 expected for the unit price with
            // tax after discount.
            ErpLinkerDocuments wynik = PreDokumentConverter.Convert(Wczytaj<NexoImporterFakturXML.XMLs.Stalco.DOKUMENT_WZ>("stalco.xml"));

            EDocument dok = Assert.Single(wynik.Documents);
            Assert.Equal("FS/100/2024", dok.NumberExternal);
            Assert.Equal(new DateTime(2024, 3, 20), dok.CreationDateField);
            Assert.Equal(new DateTime(2024, 4, 3), dok.PaymentDueDateField);
            Assert.Equal("przelew", dok.PaymentTypeName);
            Assert.Equal("7960001122", dok.Seller.TaxID);
            Assert.Equal("Hurtownia Narzędzi", dok.Buyer.CompanyName);
            Assert.Equal("1234567890", dok.Buyer.TaxID);
            DocumentItem poz = Assert.Single(dok.Items);
            Assert.Equal("S-MLT-500", poz.SKU);
            Assert.Equal("szt.", poz.UnitOfMeasure);
            Assert.Equal(10m, poz.Quantity);
            Assert.Equal(19.50m, poz.UnitPriceAfterDiscount);
            Assert.Equal(23.99m, poz.UnitPriceWithTaxAfterDiscount);
        }

        [Fact]
        public void Brw_CsvWindows1250_RozpoznanyIPrzeliczony()
        {
            // The table is read without a header row, so Rows[3][0] is the first cell of the
            // fourth line. In this layout that cell is the seller label, and the other CSV test
            // below checks the same cell to tell its layout apart.
            DataTable tab = TabelaZCsv("brw.csv", ';', "Windows-1250", false);
            Assert.Equal("sprzedawca", tab.Rows[3][0].ToString().ToLower());

            PreDokument dok = PreDokumentConverter.ConvertBrw(tab);

            Assert.Equal("FV/BRW/0042/2024", dok.NumerZewnetrzny);
            Assert.Equal(new DateTime(2024, 3, 1), dok.DataUtworzenia);
            Assert.Equal("Kredyt kupiecki", dok.RodzajPlatnosci);
            Assert.Equal("5260250995", dok.Klient.NIP);
            PrePozycja poz = Assert.Single(dok.Produkty);
            Assert.Equal("KRZ-01", poz.Towar.Symbol);
            // The name is compared after Trim, so padding around it in the cell is not checked.
            Assert.Equal("Krzesło dębowe", poz.Towar.Nazwa.Trim());
            Assert.Equal("szt.", poz.Towar.JM);
            Assert.Equal("5900000000031", poz.Towar.KodKreskowy);
            Assert.Equal(149.50m, poz.CenaNettoPoRabacie);
            Assert.Equal(4m, poz.Ilosc);
            Assert.Equal(23m, poz.Vat);
        }

        [Fact]
        public void Eurocash_CsvRozpoznanyPoWierszuFP()
        {
            // The CSV reading is the same as in the previous test. Here the fourth line starts
            // with FP instead of the seller label, which is the input for ConvertFromEurocash.
            DataTable tab = TabelaZCsv("eurocash.csv", ';', "Windows-1250", false);
            Assert.NotEqual("sprzedawca", tab.Rows[3][0].ToString().ToLower());
            Assert.Equal("FP", tab.Rows[3][0].ToString());

            PreDokument dok = PreDokumentConverter.ConvertFromEurocash(tab);

            Assert.Equal("FV/E/77/2024", dok.NumerZewnetrzny);
            Assert.Equal(new DateTime(2024, 4, 2), dok.DataUtworzenia);
            Assert.Equal("przelew", dok.RodzajPlatnosci);
            Assert.Equal("7791011327", dok.Klient.NIP);
            Assert.Equal("ul. Wiśniowa 11", dok.Klient.AdresGlowny.Ulica);
            // Products follow the order of the item rows: index 0 holds the 12 × 1.29 line, and
            // index 1 holds the second line.
            Assert.Equal(2, dok.Produkty.Count);
            Assert.Equal("Sok jabłkowy 1l", dok.Produkty[1].Towar.Nazwa);
            Assert.Equal(12m, dok.Produkty[0].Ilosc);
            Assert.Equal(1.29m, dok.Produkty[0].CenaNettoPoRabacie);
            Assert.Equal("5900000000017", dok.Produkty[0].Towar.KodKreskowy);
        }

        [Fact]
        public void AB_DajeListeDokumentowZKontrahentemIAdresemDostawy()
        {
            // This model converts to a List<PreDokument>. The single item gives 2 × 1000 = 2000
            // net, and 2000 × 1.23 = 2460 gross.
            List<PreDokument> lista = PreDokumentConverter.Convert(Wczytaj<NexoImporterFakturXML.XMLs.AB.Root>("ab.xml"));

            PreDokument dok = Assert.Single(lista);
            Assert.Equal("FV/AB/2024/555", dok.NumerZewnetrzny);
            Assert.Equal(new DateTime(2024, 4, 24), dok.TerminPlatnosci);
            Assert.Equal("Kredyt kupiecki", dok.RodzajPlatnosci);
            Assert.Equal("EUR", dok.Waluta);
            Assert.Equal(2460m, dok.WartoscPoRabacieBrutto);
            Assert.Equal("8951628183", dok.Klient.NIP);
            Assert.Equal("Wrocław", dok.Klient.AdresGlowny.Miasto);
            Assert.Equal("Sklep Komputerowy", dok.AdresDostawy.Nazwa);
            PrePozycja poz = Assert.Single(dok.Produkty);
            Assert.Equal("NB-15-X", poz.Towar.Symbol);
            Assert.Equal(1000m, poz.CenaNettoPrzedRabatem);
            Assert.Equal(2m, poz.Ilosc);
            Assert.Equal(2000m, poz.WartoscCalejPozycjiNettoZRabatem);
        }

        [Fact]
        public void Evmelin_DajeEDocumentZKredytemKupieckim()
        {
            // UnitPrice 10 is the price before discount and 9 the price after it. 2 × 9 = 18, and
            // 18 × 1.23 = 22.14 with tax.
            ErpLinkerDocuments wynik = PreDokumentConverter.Convert(Wczytaj<NexoImporterFakturXML.XMLs.Evmelin.Invoices>("evmelin.xml"));

            EDocument dok = Assert.Single(wynik.Documents);
            Assert.Equal("FV 7/03/2024", dok.NumberExternal);
            Assert.Equal(new DateTime(2024, 3, 5), dok.DeliveryDateField);
            Assert.Equal("Kredyt kupiecki", dok.PaymentTypeName);
            Assert.Equal("5260001122", dok.Seller.TaxID);
            Assert.Equal("PL1112223344", dok.Buyer.TaxID);
            DocumentItem poz = Assert.Single(dok.Items);
            Assert.Equal("555", poz.SKU);
            Assert.Equal(2m, poz.Quantity);
            Assert.Equal(10m, poz.UnitPrice);
            Assert.Equal(9m, poz.UnitPriceAfterDiscount);
            Assert.Equal(22.14m, poz.AmountWithTax);
        }

        [Fact]
        public void Carrefour_PasujacyKorzenZNieczytelnaData_RzucaWyjatek()
        {
            // Deserialization succeeds because the root element matches and the order number is
            // read, so the expected failure comes from the conversion step.
            var xml = Wczytaj<NexoImporterFakturXML.XMLs.Carrefour.DocumentOrder>("carrefour_zla_data.xml");

            Assert.Equal("ZAM/1/2024", xml.OrderHeader.OrderNumber);
            // ThrowsAny accepts any exception type, including derived ones, so the test does not
            // pin which exception the date raises.
            Assert.ThrowsAny<Exception>(() => PreDokumentConverter.Convert(xml));
        }

        [Fact]
        public void SzablonCsv_CzytanyGenericParserAdapter_ConvertExcelDajeDokument()
        {
            // The template is read as UTF-8 with a header row. Every column name must be a key of
            // the dictionary from SlownikNazwKolumn.Pobierz, and a failure message shows the
            // offending column name.
            DataTable tab = TabelaZCsv("szablon.csv", ';', "utf-8", true);
            Dictionary<string, string> slownik = new NexoImporterFakturXML.SlownikNazwKolumn().Pobierz();
            Assert.All(tab.Columns.Cast<DataColumn>(), kolumna => Assert.True(slownik.ContainsKey(kolumna.ColumnName), kolumna.ColumnName));

            // Only the first converted document is checked, and First throws if none is produced.
            EDocument dok = PreDokumentConverter.ConvertExcel(tab).Documents.First();

            Assert.Equal(EDocumentType.Invoice, dok.Type);
            Assert.Equal("FS 12/2024", dok.NumberFull);
            Assert.Equal(new DateTime(2024, 3, 15), dok.PaymentDueDateField);
            Assert.Equal("Przelew", dok.PaymentTypeName);
            Assert.Equal("Firma Łódź", dok.Buyer.CompanyName);
            Assert.Equal("7250001122", dok.Buyer.TaxID);
            Assert.Equal("Nasza firma", dok.Seller.CompanyName);
            Assert.Null(dok.Payer);
            Assert.Equal(2, dok.Items.Count);
            // The name contains the column delimiter, which survives only because the field is
            // quoted in the CSV.
            Assert.Equal("Śruba; M6", dok.Items[0].Name);
            Assert.Equal(100m, dok.Items[0].Quantity);
            Assert.Equal(0.25m, dok.Items[0].UnitPrice);
            Assert.Equal("23", dok.Items[0].TaxCode);
            // The two rows map to different item types: the first to Goods and the second to
            // Services.
            Assert.Equal(EDocumentItemType.Goods, dok.Items[0].Type);
            Assert.Equal(EDocumentItemType.Services, dok.Items[1].Type);
        }
    }
}
