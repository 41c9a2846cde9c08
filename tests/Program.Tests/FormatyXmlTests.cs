/*
 * Checks one XML layout per test. A file from Dane/FormatyXml is deserialized into that layout's
 * model and passed to the matching PreDokumentConverter.Convert overload, and the result is
 * compared field by field. The overloads return different shapes: a PreDokument, a
 * List<PreDokument> for files that hold several invoices, or a wrapper whose Documents list holds
 * EDocument items. The constructor forces pl-PL and Dispose restores the saved culture. A test
 * that changes the culture or the static default document type must leave that state as it found
 * it. The last test pins the exception types that two failing conversions raise.
 */
using System.Globalization;
using System.Text;
using System.Xml.Serialization;
using erpLinker_EDI_XML;
using NexoImporterFakturXML.XMLs;
using Xunit;
using zenrilor.PreEncjeERP;
using XMLs = NexoImporterFakturXML.XMLs;

namespace Program.Tests
{
    /// <summary>
    /// Formaty plików XML: plik czytany przez XmlSerializer tak jak w PobierzXML/PobierzXML2 i zamieniony przez PreDokumentConverter.Convert
    /// </summary>
    public class FormatyXmlTests : IDisposable
    {
        /// <summary>
        /// The field initializer runs before the constructor body, so this keeps the culture from
        /// before the switch to pl-PL.
        /// </summary>
        private readonly CultureInfo kulturaPrzedTestem = CultureInfo.CurrentCulture;

        /// <summary>
        /// Program działa na polskim Windows: modele i konwertery czytają liczby przez decimal.TryParse z przecinkiem
        /// </summary>
        public FormatyXmlTests()
        {
            CultureInfo.CurrentCulture = new CultureInfo("pl-PL");
        }

        /// <summary>
        /// The culture is restored here even when a test switched it to en-US partway through.
        /// </summary>
        public void Dispose()
        {
            CultureInfo.CurrentCulture = kulturaPrzedTestem;
        }

        /// <summary>
        /// This is a relative path, so it resolves against the process working directory, unlike
        /// the BaseDirectory-based path in the other test class.
        /// </summary>
        private static string Sciezka(string plik)
        {
            return Path.Combine("Dane", "FormatyXml", plik);
        }

        private static T Wczytaj<T>(string plik)
        {
            // FileMode.Open throws if the file is absent. The using block closes the stream even
            // when Deserialize throws, for example InvalidOperationException on a root-element
            // mismatch.
            using (FileStream fs = new FileStream(Sciezka(plik), FileMode.Open))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(fs);
            }
        }

        [Fact]
        public void Platon_NaglowekKontrahentIPozycja()
        {
            // 3 × 9.5 = 28.5 net, and 28.5 × 1.23 = 35.055, which rounds to 35.06. The same value
            // is expected as the line's gross value and as the document's gross total.
            PreDokument dok = PreDokumentConverter.Convert(Wczytaj<XMLs.Platon.DocumentInvoice>("Platon.xml"));

            Assert.Equal("PL/10/2026", dok.NumerZewnetrzny);
            Assert.Equal(new DateTime(2026, 3, 2), dok.DataUtworzenia);
            Assert.Equal(new DateTime(2026, 3, 1), dok.DataDostawy);
            Assert.Equal(new DateTime(2026, 3, 16), dok.TerminPlatnosci);
            Assert.Equal("Kredyt kupiecki", dok.RodzajPlatnosci);
            Assert.Equal("EUR", dok.Waluta);
            Assert.Equal(35.06m, dok.WartoscPoRabacieBrutto);
            Assert.Equal("6750000000", dok.Klient.NIP);
            Assert.Equal("Kraków", dok.Klient.AdresGlowny.Miasto);
            var poz = Assert.Single(dok.Produkty);
            Assert.Equal("P-1", poz.Towar.Symbol);
            Assert.Equal("5900000000017", poz.Towar.KodKreskowy);
            Assert.Equal("szt.", poz.JM);
            Assert.Equal(3m, poz.Ilosc);
            Assert.Equal(23m, poz.Vat);
            Assert.Equal(10m, poz.CenaNettoPrzedRabatem);
            Assert.Equal(9.5m, poz.CenaNettoPoRabacie);
            Assert.Equal(35.06m, poz.WartoscCalejPozycjiBruttoZRabatem);
        }

        [Fact]
        public void InvoiceHydro_NaglowekKontrahentIPozycja()
        {
            // The product's CenaNetto and the discounted price are both 50. 2 × 50 = 100 gives the
            // line's net value, and 123 is the document's gross value.
            PreDokument dok = PreDokumentConverter.Convert(Wczytaj<XMLs.InvoiceHydro.Invoice>("InvoiceHydro.xml"));

            Assert.Equal("HY/5/2026", dok.NumerZewnetrzny);
            Assert.Equal(new DateTime(2026, 3, 2), dok.DataUtworzenia);
            Assert.Equal(new DateTime(2026, 4, 1), dok.TerminPlatnosci);
            Assert.Equal("Kredyt kupiecki", dok.RodzajPlatnosci);
            Assert.Equal(123m, dok.WartoscPoRabacieBrutto);
            Assert.Equal("1130000000", dok.Klient.NIP);
            Assert.Equal("Wodna 2", dok.Klient.AdresGlowny.Ulica);
            var poz = Assert.Single(dok.Produkty);
            Assert.Equal("H-7", poz.Towar.Symbol);
            Assert.Equal(50m, poz.Towar.CenaNetto);
            Assert.Equal(2m, poz.Ilosc);
            Assert.Equal(23m, poz.Vat);
            Assert.Equal(50m, poz.CenaNettoPoRabacie);
            Assert.Equal(100m, poz.WartoscCalejPozycjiNettoZRabatem);
        }

        [Fact]
        public void SymfoniaEFaktura_JakWPobierzXML2_FakturaZakupuZeStronamiIPozycja()
        {
            // The result is typed as a purchase invoice. 2 × 100 = 200, and at TaxCode 23 that
            // gives 246 as AmountWithTax.
            EDocument dok = Assert.Single(PreDokumentConverter.Convert(Wczytaj<XMLs.SymfoniaEFaktura.FormatXML>("SymfoniaEFaktura.xml")).Documents);

            Assert.Equal(EDocumentType.PurchaseInvoice, dok.Type);
            Assert.Equal("FVZ 4/2026", dok.NumberExternal);
            Assert.Equal(new DateTime(2026, 3, 31), dok.PaymentDueDateField);
            Assert.Equal("Kredyt kupiecki", dok.PaymentTypeName);
            Assert.Equal("7780000000", dok.Seller.TaxID);
            Assert.Equal("4 2", dok.Seller.StreetNumber);
            Assert.Equal("Odbiorca Symfonia", dok.Buyer.CompanyName);
            var poz = Assert.Single(dok.Items);
            Assert.Equal("S-1", poz.SKU);
            Assert.Equal("Krzesło", poz.Name);
            Assert.Equal("szt.", poz.UnitOfMeasure);
            Assert.Equal(2m, poz.Quantity);
            Assert.Equal(100m, poz.UnitPrice);
            Assert.Equal(246m, poz.AmountWithTax);
            Assert.Equal("23", poz.TaxCode);
        }

        [Fact]
        public void Also_NaglowekKontrahentIPozycjaWedlugAtrybutowType()
        {
            // The single line gives 2 × 20 = 40 as WartoscCalejPozycjiNetto, and 40 × 1.23 = 49.2
            // is the document's gross value.
            PreDokument dok = PreDokumentConverter.Convert(Wczytaj<XMLs.Also.Invoice>("Also.xml"));

            Assert.Equal("AL/1/2026", dok.NumerZewnetrzny);
            Assert.Equal(new DateTime(2026, 3, 2), dok.DataUtworzenia);
            Assert.Equal(new DateTime(2026, 4, 1), dok.TerminPlatnosci);
            Assert.Equal("Kredyt kupiecki", dok.RodzajPlatnosci);
            Assert.Equal(49.2m, dok.WartoscPoRabacieBrutto);
            Assert.Equal("5270000000", dok.Klient.NIP);
            Assert.Equal("Warszawa", dok.Klient.AdresGlowny.Miasto);
            var poz = Assert.Single(dok.Produkty);
            Assert.Equal("MN-1", poz.Towar.Symbol);
            Assert.Equal("Mysz USB", poz.Towar.Nazwa);
            Assert.Equal("5900000000024", poz.Towar.KodKreskowy);
            Assert.Equal("szt.", poz.Towar.JM);
            Assert.Equal(2m, poz.Ilosc);
            Assert.Equal(20m, poz.CenaNettoPoRabacie);
            Assert.Equal(40m, poz.WartoscCalejPozycjiNetto);
            Assert.Equal(23m, poz.Vat);
        }

        [Fact]
        public void ComarchOptima_KontrahentWgRodzajuDokumentu_SprzedazOdbiorcaZakupSprzedawca()
        {
            // The same deserialized model is converted twice under different values of
            // NexoHelper.Ustawienia.DomyslnyTypDokumentu. FS and FZ must yield different client
            // tax IDs.
            var xml = Wczytaj<ComarchOptima>("ComarchOptima.xml");
            ETypDokumentu_HandloMag typPrzedTestem = NexoHelper.Ustawienia.DomyslnyTypDokumentu;
            try
            {
                NexoHelper.Ustawienia.DomyslnyTypDokumentu = ETypDokumentu_HandloMag.FS;
                Assert.Equal("5250000000", PreDokumentConverter.Convert(xml).Klient.NIP);
                NexoHelper.Ustawienia.DomyslnyTypDokumentu = ETypDokumentu_HandloMag.FZ;
                Assert.Equal("7740000000", PreDokumentConverter.Convert(xml).Klient.NIP);
            }
            finally
            {
                // DomyslnyTypDokumentu is static shared state, so the earlier value is restored in
                // finally even when an assertion fails.
                NexoHelper.Ustawienia.DomyslnyTypDokumentu = typPrzedTestem;
            }
        }

        [Fact]
        public void ComarchOptimaBezNameSpace_NaglowekKontrahentIPozycja()
        {
            // The price is 12 before discount and 10 after it, and the product's CenaNetto takes
            // the discounted 10. 4 × 10 = 40 net, and 40 × 1.23 = 49.2 gross. The product's Vat is
            // the string "23", while the line's Vat is the decimal 23.
            PreDokument dok = PreDokumentConverter.Convert(Wczytaj<XMLs.ComarchOptimaBezNameSpace.ComarchOptimaBezNameSpace>("ComarchOptimaBezNameSpace.xml"));

            Assert.Equal("FA 3/2026", dok.NumerZewnetrzny);
            Assert.Equal(new DateTime(2026, 3, 2), dok.DataUtworzenia);
            Assert.Equal(new DateTime(2026, 3, 1), dok.DataDostawy);
            Assert.Equal(new DateTime(2026, 3, 16), dok.TerminPlatnosci);
            Assert.Equal("Kredyt kupiecki", dok.RodzajPlatnosci);
            Assert.Equal(49.2m, dok.WartoscPoRabacieBrutto);
            Assert.Equal("7740000000", dok.Klient.NIP);
            Assert.Equal("Kraków", dok.Klient.AdresGlowny.Miasto);
            var poz = Assert.Single(dok.Produkty);
            Assert.Equal("OPT-1", poz.Towar.Symbol);
            Assert.Equal("szt", poz.Towar.JM);
            Assert.Equal("23", poz.Towar.Vat);
            Assert.Equal(10m, poz.Towar.CenaNetto);
            Assert.Equal(4m, poz.Ilosc);
            Assert.Equal(23m, poz.Vat);
            Assert.Equal(12m, poz.CenaNettoPrzedRabatem);
            Assert.Equal(10m, poz.CenaNettoPoRabacie);
        }

        [Fact]
        public void Mistral_ConvertPrzyjmujeMistralFaktura()
        {
            // 2 × 55.5 = 111 gives the document's net value, and 111 × 1.23 = 136.53 gives its
            // gross value. 60 is the unit price before discount.
            PreDokument dok = PreDokumentConverter.Convert(Wczytaj<XMLs.Mistral.Faktura>("Mistral.xml"));

            Assert.Equal("MI/8/2026", dok.NumerZewnetrzny);
            Assert.Equal(new DateTime(2026, 3, 2), dok.DataUtworzenia);
            Assert.Equal(new DateTime(2026, 3, 23), dok.TerminPlatnosci);
            Assert.Equal("Kredyt kupiecki", dok.RodzajPlatnosci);
            Assert.Equal(111m, dok.WartoscPoRabacieNetto);
            Assert.Equal(136.53m, dok.WartoscPoRabacieBrutto);
            Assert.Equal("9510000000", dok.Klient.NIP);
            Assert.Equal("80-001", dok.Klient.AdresGlowny.Kod);
            var poz = Assert.Single(dok.Produkty);
            Assert.Equal("FB-10", poz.Towar.Symbol);
            Assert.Equal("Farba biała 10 l", poz.Towar.Nazwa);
            Assert.Equal("23", poz.VatSymbol);
            Assert.Equal(2m, poz.Ilosc);
            Assert.Equal(60m, poz.CenaNettoPrzedRabatem);
            Assert.Equal(55.5m, poz.CenaNettoPoRabacie);
        }

        [Fact]
        public void Baselinker_JakWPobierzXML2_FakturaZNabywcaIPozycja()
        {
            // 2 × 24.6 = 49.2 equals AmountWithTax, so UnitPriceAfterDiscount matches a price with
            // tax. Subtotal 40 equals 49.2 / 1.23.
            EDocument dok = Assert.Single(PreDokumentConverter.Convert(Wczytaj<XMLs.Baselinker.Invoices>("Baselinker.xml")).Documents);

            Assert.Equal(EDocumentType.Invoice, dok.Type);
            Assert.Equal("BL/7/2026", dok.NumberExternal);
            Assert.Equal(new DateTime(2026, 3, 2), dok.CreationDateField);
            Assert.Equal("Przelew", dok.PaymentTypeName);
            Assert.Equal("Jan Kowalski", dok.Buyer.CompanyName);
            Assert.Equal("5250000000", dok.Buyer.TaxID);
            Assert.Equal("Warszawa", dok.Buyer.City);
            Assert.Equal(40m, dok.Summary.Subtotal);
            Assert.Equal(49.2m, dok.Summary.TotalWithTax);
            var poz = Assert.Single(dok.Items);
            Assert.Equal("K-1", poz.SKU);
            Assert.Equal(2m, poz.Quantity);
            Assert.Equal(24.6m, poz.UnitPriceAfterDiscount);
            Assert.Equal(49.2m, poz.AmountWithTax);
            Assert.Equal("23", poz.TaxCode);

            // Under en-US the decimal separator is a dot. Converting the same file again must give
            // the same Subtotal and unit price, so these values do not depend on the current
            // culture. Dispose restores the culture afterwards.
            CultureInfo.CurrentCulture = new CultureInfo("en-US");
            EDocument wKulturzeZKropka = Assert.Single(PreDokumentConverter.Convert(Wczytaj<XMLs.Baselinker.Invoices>("Baselinker.xml")).Documents);
            Assert.Equal(40m, wKulturzeZKropka.Summary.Subtotal);
            Assert.Equal(24.6m, Assert.Single(wKulturzeZKropka.Items).UnitPriceAfterDiscount);
        }

        [Fact]
        public void PreDokumentStr_PlikZPolskimiDatamiILiczbami_CzytanyTekstem()
        {
            // The same file cannot be deserialized straight into the PreDokument entity and fails
            // with InvalidOperationException. The model from the PreDokumentStr namespace reads
            // it.
            Assert.Throws<InvalidOperationException>(() => Wczytaj<PreDokument>("PreDokumentStr.xml"));

            // The conversion must produce typed values: the FZ enum, the integer 12, a fractional
            // quantity of 1.5, and a null Odbiorca next to a separate delivery address.
            PreDokument dok = PreDokumentConverter.Convert(Wczytaj<XMLs.PreDokumentStr.PreDokument>("PreDokumentStr.xml"));

            Assert.Equal(ETypDokumentu_HandloMag.FZ, dok.TypDokumentu);
            Assert.Equal(12, dok.Numer);
            Assert.Equal("ZEW/12/2026", dok.NumerZewnetrzny);
            Assert.Equal(new DateTime(2026, 3, 2), dok.DataUtworzenia);
            Assert.Equal(new DateTime(2026, 3, 16), dok.TerminPlatnosci);
            Assert.True(dok.LiczonyOdNetto);
            Assert.Equal(123m, dok.WartoscBrutto);
            Assert.Equal(ERodzajTransakcjiVAT.WNT, dok.RodzajTransakcjiVAT);
            Assert.Equal(EPreKlientTyp.Osoba, dok.Klient.Typ);
            Assert.Equal("Łódź", dok.Klient.AdresGlowny.Miasto);
            Assert.Null(dok.Odbiorca);
            Assert.Equal("Magazynowa 1", dok.AdresDostawy.Ulica);
            var poz = Assert.Single(dok.Produkty);
            Assert.Equal("TR-1", poz.Towar.Symbol);
            Assert.Equal(ERodzajTowaru.UslugaTransportu, poz.Towar.Rodzaj);
            Assert.Equal(1.5m, poz.Ilosc);
            Assert.Equal(10.5m, poz.CenaNettoPoRabacie);
            Assert.Equal(23m, poz.Vat);
        }

        [Fact]
        public void Proman_JakWPobierzXML2_FakturaZeStronamiIPozycja()
        {
            XMLs.Proman.DocumentInvoice xml;
            // The file is read through a StreamReader with Encoding.Default instead of a
            // FileStream. The serializer therefore receives text already decoded by that reader,
            // not bytes whose encoding it would take from the XML declaration.
            using (StreamReader sw = new StreamReader(Sciezka("Proman.xml"), Encoding.Default))
            {
                xml = (XMLs.Proman.DocumentInvoice)new XmlSerializer(typeof(XMLs.Proman.DocumentInvoice)).Deserialize(sw);
            }
            // 2 × 150 = 300 is both the item's Amount and the document's Subtotal, and 300 × 1.23
            // = 369 is TotalWithTax.
            EDocument dok = Assert.Single(PreDokumentConverter.Convert(xml).Documents);

            Assert.Equal("PR/3/2026", dok.NumberExternal);
            Assert.Equal(new DateTime(2026, 3, 2), dok.CreationDateField);
            Assert.Equal("Kredyt kupiecki", dok.PaymentTypeName);
            Assert.Equal("1130000000", dok.Seller.TaxID);
            Assert.Equal("5250000000", dok.Buyer.TaxID);
            Assert.Equal(300m, dok.Summary.Subtotal);
            Assert.Equal(369m, dok.Summary.TotalWithTax);
            var poz = Assert.Single(dok.Items);
            Assert.Equal("PR-1", poz.SKU);
            Assert.Equal("szt", poz.UnitOfMeasure);
            Assert.Equal(2m, poz.Quantity);
            Assert.Equal(150m, poz.UnitPrice);
            Assert.Equal(300m, poz.Amount);
            Assert.Equal("31.01.12.0", poz.PKWiU);
        }

        [Fact]
        public void Kamsoft_PlikZDwiemaFakturami_DajeDwaDokumenty()
        {
            // One file holding two invoices gives two PreDokument objects in file order. Gross
            // values of 21.60 and 10.80 with quantities 2 and 1 both come to 10.80 per unit.
            List<PreDokument> dokumenty = PreDokumentConverter.Convert(Wczytaj<XMLs.Kamsoft.Kamsoft>("Kamsoft.xml"));

            Assert.Equal(new[] { "FV/1/2026", "FV/2/2026" }, dokumenty.Select(d => d.NumerZewnetrzny));
            Assert.Equal(new[] { 21.60m, 10.80m }, dokumenty.Select(d => d.WartoscPoRabacieBrutto));
            Assert.Equal(new[] { 2m, 1m }, dokumenty.Select(d => Assert.Single(d.Produkty).Ilosc));
            Assert.Equal("5260001246", dokumenty[1].Klient.NIP);
        }

        [Fact]
        public void XmlOne_PlikZDwiemaFakturami_DajeDwaDokumenty()
        {
            // The order of the invoices in the file is kept, and each resulting document has
            // exactly one item.
            List<PreDokument> dokumenty = PreDokumentConverter.Convert(Wczytaj<XMLs.XmlOne>("XmlOne.xml"));

            Assert.Equal(new[] { "INV/1", "INV/2" }, dokumenty.Select(d => d.NumerZewnetrzny));
            Assert.Equal(new[] { 24.60m, 12.30m }, dokumenty.Select(d => d.WartoscPoRabacieBrutto));
            Assert.Equal(new[] { "A1", "A2" }, dokumenty.Select(d => Assert.Single(d.Produkty).Towar.Symbol));
        }

        /// <summary>
        /// PobierzXML przerywa rozpoznawanie tylko na BladDanychPliku; każdy inny wyjątek konwertera przechodzi do następnego formatu
        /// </summary>
        [Fact]
        public void ZlaTresc_PreDokumentStrZatrzymujeRozpoznawanie_APlatonPrzechodziDalej()
        {
            // Assert.Throws requires the exact type, not a subclass. The first file must raise
            // BladDanychPliku itself, and the second must raise a plain InvalidOperationException.
            Assert.Throws<BladDanychPliku>(() => PreDokumentConverter.Convert(Wczytaj<XMLs.PreDokumentStr.PreDokument>("PreDokumentStr_zla_marza.xml")));
            Assert.Throws<InvalidOperationException>(() => PreDokumentConverter.Convert(Wczytaj<XMLs.Platon.DocumentInvoice>("Platon_bez_daty.xml")));
        }
    }
}
