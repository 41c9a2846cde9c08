/*
 * Runs the import and export paths of NexoHelperCore end to end. Each test opens a Sfera session
 * on its own database, logs in an operator, resets the static settings and attaches a
 * BackgroundWorker whose progress messages are collected in a list. Two factories build the input
 * documents: a PreDokument for ImportujFakture and an EDocument for ImportujDokument. Saved
 * documents are then looked up by internal number across the sales, purchase and order lists. The
 * assertions cover numbering, contractor matching by NIP, created goods, prices and VAT totals,
 * duplicate and rejection messages, the position limit, operator login errors and GetDocuments
 * export.
 */
using System.ComponentModel;
using erpLinker_EDI_XML;
using InsERT.Moria.Asortymenty;
using InsERT.Moria.Dokumenty.Logistyka;
using InsERT.Moria.ModelDanych;
using NexoHelper;
using Xunit;
using zenrilor.PreEncjeERP;

// NexoHelperCore i Ustawienia są statyczne: testy nie mogą iść równolegle
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Program.Tests
{
    /// <summary>
    /// Import do Subiekta przez NexoHelperCore tak, jak woła go importer (sesja Sfery, operator, Ustawienia, Worker, import),
    /// na zastępniku Sfery: każdy test na własnej, nowej bazie firmy. Licencji nie ma, więc import idzie jak w programie
    /// bez licencji - z demo = true (dokumenty do 3 pozycji wchodzą w całości)
    /// </summary>
    public class NexoHelperTests
    {
        /// <summary>
        /// Collects what the importer reports through the worker's ProgressChanged event. An entry
        /// is null when UserState is not a WiadomoscLoga, so readers of the list must allow for
        /// nulls.
        /// </summary>
        private readonly List<WiadomoscLoga> log = new List<WiadomoscLoga>();

        /// <summary>
        /// The order matters: the Sfera session is started before the operator logs in. Every
        /// setting is then assigned again, so values left by an earlier test in the static
        /// Ustawienia cannot carry over into this one.
        /// </summary>
        private void Polacz(string baza)
        {
            // Each test passes a different database name, which is why expected numbers such as
            // "FS 1/2026" can assume an empty document register.
            NexoHelperCore.UruchomSfere("(local)\\INSERTNEXO", baza);
            NexoHelperCore.ZalogujOperatoraSfery("Szef", "");
            Ustawienia.DomyslnyTypDokumentu = ETypDokumentu_HandloMag.Faktura;
            Ustawienia.RozpoznajKontrahentaWg = ERozpoznajKontrahentaWg.NIP;
            Ustawienia.RozpoznajTowaryWg = ERozpoznajTowaryWg.Symbol;
            Ustawienia.RodzajAsor = ERodzajAsor.Towar;
            Ustawienia.MagazynSymbol = "MAG";
            Ustawienia.OddzialSymbol = "";
            Ustawienia.UstawiajPodmiotOSymbolu = null;
            var worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            worker.ProgressChanged += (s, e) => log.Add(e.UserState as WiadomoscLoga);
            NexoHelperCore.Worker = worker;
        }

        /// <summary>
        /// Always produces at least two positions: T1 and T2 are fixed. Each further index up to
        /// pozycji adds a 23% line at 10 net. For example, pozycji = 5 adds T3, T4 and T5, and any
        /// value below 3 leaves two positions.
        /// </summary>
        private static PreDokument PreFaktura(ETypDokumentu_HandloMag typ, int pozycji = 2)
        {
            var dok = new PreDokument
            {
                TypDokumentu = typ,
                NumerZewnetrzny = "FV/7/2026",
                DataUtworzenia = new DateTime(2026, 3, 2),
                Klient = new PreKlient { Nazwa = "Hurtownia Test", NIP = "526-000-12-46", AdresGlowny = new PreAdres { Ulica = "Prosta 1", Miasto = "Warszawa", Kod = "00-001" } }
            };
            dok.Produkty.Add(new PrePozycja { Towar = new PreTowar { Symbol = "T1", Nazwa = "Towar 1", JM = "szt.", Vat = "23" }, Ilosc = 2, VatSymbol = "23", CenaNettoPrzedRabatem = 100m, CenaNettoPoRabacie = 90m });
            // T2 has no after-discount price. The tests expect 50 to be used as its after-discount
            // price.
            dok.Produkty.Add(new PrePozycja { Towar = new PreTowar { Symbol = "T2", Nazwa = "Towar 2", JM = "szt.", Vat = "8" }, Ilosc = 1, VatSymbol = "8", CenaNettoPrzedRabatem = 50m });
            for (int i = 3; i <= pozycji; i++)
            {
                dok.Produkty.Add(new PrePozycja { Towar = new PreTowar { Symbol = "T" + i, Nazwa = "Towar " + i, JM = "szt.", Vat = "23" }, Ilosc = 1, VatSymbol = "23", CenaNettoPrzedRabatem = 10m });
            }
            return dok;
        }

        /// <summary>
        /// E1 sets only UnitPrice, and the tests expect it to be saved as the after-discount price
        /// of 10. E2 carries a separate discounted price of 18.
        /// </summary>
        private static EDocument EDokument(EDocumentType typ)
        {
            var dok = new EDocument
            {
                Type = typ,
                NumberExternal = "ZAM/15",
                CreationDateField = new DateTime(2026, 3, 2),
                PaymentTypeName = "Przelew",
                Buyer = new AddressData { CompanyName = "Sklep Test S.A.", TaxID = "7770001122", Street = "Długa", StreetNumber = "5", PostCode = "60-001", City = "Poznań" }
            };
            dok.Items.Add(new DocumentItem { SKU = "E1", Name = "Produkt E1", UnitOfMeasure = "szt.", TaxCode = "23", Quantity = 3, UnitPrice = 10m });
            dok.Items.Add(new DocumentItem { SKU = "E2", Name = "Produkt E2", UnitOfMeasure = "szt.", TaxCode = "5", Quantity = 2, UnitPrice = 20m, UnitPriceAfterDiscount = 18m });
            return dok;
        }

        /// <summary>
        /// The first list is cast to Dokument so that all four lists can be concatenated. Single
        /// throws if no document, or more than one, has the given full signature, so a wrong or
        /// repeated number fails the test here.
        /// </summary>
        private static Dokument Zapisany(string numer)
        {
            return NexoHelperCore.sfera.PodajObiektTypu<IDokumentySprzedazy>().Dane.Wszystkie().Cast<Dokument>()
                .Concat(NexoHelperCore.sfera.PodajObiektTypu<IDokumentyZakupu>().Dane.Wszystkie())
                .Concat(NexoHelperCore.sfera.PodajObiektTypu<IZamowieniaOdKlientow>().Dane.Wszystkie())
                .Concat(NexoHelperCore.sfera.PodajObiektTypu<IZamowieniaDoDostawcow>().Dane.Wszystkie())
                .Single(d => d.NumerWewnetrzny.PelnaSygnatura == numer);
        }

        /// <summary>
        /// Counts every assortment entry in the database. On a fresh database this equals the
        /// number of goods the import created.
        /// </summary>
        private static int LiczbaTowarow()
        {
            return NexoHelperCore.sfera.PodajObiektTypu<IAsortymenty>().Dane.Wszystkie().Count();
        }

        [Fact]
        public void ImportujFakture_FakturaSprzedazyDlaNowegoKontrahentaZNowymiTowarami()
        {
            Polacz("NexoHelperTests_PreFS");

            // The second argument is the demo flag.
            string numer = NexoHelperCore.ImportujFakture(PreFaktura(ETypDokumentu_HandloMag.FS), true);

            Assert.Equal("FS 1/2026", numer);
            Dokument fs = Zapisany(numer);
            Assert.IsType<DokumentDS>(fs);
            Assert.Equal("FV/7/2026", fs.NumerZewnetrzny);
            // The client was given with dashes but is found by digits only, and Assert.Same
            // requires the lookup to return the very instance attached to the invoice.
            Assert.Same(fs.Podmiot, NexoHelperCore.ZnajdzPodmiot("5260001246", ERozpoznajKontrahentaWg.NIP));
            Assert.Equal("Hurtownia Test", fs.Podmiot.NazwaSkrocona);
            Assert.Equal(2, LiczbaTowarow());
            var pozycje = fs.Pozycje.ToList();
            Assert.Equal(new[] { "T1", "T2" }, pozycje.Select(p => p.AsortymentWybrany.Symbol));
            Assert.Equal(new[] { 2m, 1m }, pozycje.Select(p => p.Ilosc));
            Assert.Equal(new[] { "23", "8" }, pozycje.Select(p => p.StawkaVat.Symbol));
            Assert.Equal(new[] { 100m, 50m }, pozycje.Select(p => p.Cena.NettoPrzedRabatem));
            Assert.Equal(new[] { 90m, 50m }, pozycje.Select(p => p.Cena.NettoPoRabacie));
            // T1: 2 × 90 = 180 net, plus 23% gives 221.40. T2: 1 × 50 = 50 net, plus 8% gives
            // 54.00. Totals: 230 net and 275.40 to pay.
            Assert.Equal(new[] { 221.40m, 54.00m }, pozycje.Select(p => p.Wartosc.BruttoPoRabacie));
            Assert.Equal(230m, fs.Wartosc.NettoPoRabacie);
            Assert.Equal(275.40m, fs.KwotaDoZaplaty);

            PreDokument zNieznanaStawka = PreFaktura(ETypDokumentu_HandloMag.FS);
            // A new external number keeps this import from being rejected as a duplicate, so the
            // failure can only come from the VAT rate.
            zNieznanaStawka.NumerZewnetrzny = "FV/8/2026";
            zNieznanaStawka.Produkty[0].VatSymbol = "17";
            zNieznanaStawka.Produkty[0].Vat = 17m;
            // A 17% rate is unknown to the database, so the import must throw with a message
            // mentioning "stawki VAT".
            Assert.Contains("stawki VAT", Assert.ThrowsAny<Exception>(() => NexoHelperCore.ImportujFakture(zNieznanaStawka, true)).Message);
        }

        [Fact]
        public void ImportujDokument_FakturaSprzedazyEDocumentDlaNowegoKontrahentaZNowymiTowarami()
        {
            Polacz("NexoHelperTests_EFS");

            string numer = NexoHelperCore.ImportujDokument(EDokument(EDocumentType.SalesInvoice), true);

            Assert.Equal("FS 1/2026", numer);
            Dokument fs = Zapisany(numer);
            Assert.Equal("ZAM/15", fs.NumerZewnetrzny);
            Assert.Same(fs.Podmiot, NexoHelperCore.ZnajdzPodmiot("7770001122", ERozpoznajKontrahentaWg.NIP));
            Assert.Equal("Sklep Test S.A.", fs.Podmiot.NazwaSkrocona);
            Assert.Equal(2, LiczbaTowarow());
            var pozycje = fs.Pozycje.ToList();
            Assert.Equal(new[] { "E1", "E2" }, pozycje.Select(p => p.AsortymentWybrany.Symbol));
            Assert.Equal(new[] { "23", "5" }, pozycje.Select(p => p.StawkaVat.Symbol));
            Assert.Equal(new[] { 10m, 18m }, pozycje.Select(p => p.Cena.NettoPoRabacie));
            // E1: 3 × 10 = 30 net, plus 23% gives 36.90. E2: 2 × 18 = 36 net, plus 5% gives 37.80.
            // Together they make 74.70.
            Assert.Equal(new[] { 36.90m, 37.80m }, pozycje.Select(p => p.Wartosc.BruttoPoRabacie));
            Assert.Equal(74.70m, fs.KwotaDoZaplaty);

            EDocument zNipemPL = EDokument(EDocumentType.SalesInvoice);
            zNipemPL.NumberExternal = "ZAM/16";
            zNipemPL.Buyer = new AddressData { CompanyName = "Firma PL", TaxID = "PL5260001246", City = "Kraków" };
            // The expected NIP has the "PL" country prefix removed from the imported TaxID.
            Assert.Equal("5260001246", Zapisany(NexoHelperCore.ImportujDokument(zNipemPL, true)).Podmiot.NIP);

            EDocument zNieznanaStawka = EDokument(EDocumentType.SalesInvoice);
            zNieznanaStawka.NumberExternal = "ZAM/17";
            // With TaxCode null, only TaxRate 17 remains to choose the VAT rate, and that rate is
            // unknown, so the import must fail.
            zNieznanaStawka.Items[0].TaxCode = null;
            zNieznanaStawka.Items[0].TaxRate = 17m;
            Assert.Contains("stawki VAT", Assert.ThrowsAny<Exception>(() => NexoHelperCore.ImportujDokument(zNieznanaStawka, true)).Message);
        }

        /// <summary>Zakup i zamówienia: każda gałąź obu routerów rodzaju dokumentu trafia do swojego dokumentu w Subiekcie</summary>
        [Theory]
        [InlineData(ETypDokumentu_HandloMag.FZ, null, "FZ 1/2026")]
        [InlineData(ETypDokumentu_HandloMag.ZK, null, "ZK 1/2026")]
        [InlineData(null, EDocumentType.PurchaseInvoice, "FZ 1/2026")]
        [InlineData(null, EDocumentType.SalesOrder, "ZK 1/2026")]
        [InlineData(null, EDocumentType.PurchaseOrder, "ZD 1/2026")]
        public void Import_ZakupIZamowienia(ETypDokumentu_HandloMag? typPre, EDocumentType? typE, string oczekiwanyNumer)
        {
            // Each case gets its own database, for example "NexoHelperTests_PreFZ 1/2026" or
            // "NexoHelperTests_EZD 1/2026".
            Polacz("NexoHelperTests_" + (typPre != null ? "Pre" : "E") + oczekiwanyNumer);

            string numer = typPre != null
                ? NexoHelperCore.ImportujFakture(PreFaktura(typPre.Value), true)
                : NexoHelperCore.ImportujDokument(EDokument(typE.Value), true);

            Assert.Equal(oczekiwanyNumer, numer);
            Dokument dok = Zapisany(numer);
            // Without a Seller, even purchase documents from EDocument take the Buyer as the
            // contractor.
            Assert.Equal(typPre != null ? "5260001246" : "7770001122", dok.Podmiot.NIP);
            Assert.Equal(2, dok.Pozycje.Count());
        }

        [Fact]
        public void ImportujDokument_FakturaZakupuZeSprzedawca_KontrahentemSprzedawcaNieNabywca()
        {
            Polacz("NexoHelperTests_EFZSprzedawca");
            var dok = EDokument(EDocumentType.PurchaseInvoice);
            dok.Seller = new AddressData { CompanyName = "Hurtownia Śrubka", TaxID = "583-111-22-33", Street = "Krótka", StreetNumber = "1", PostCode = "80-001", City = "Gdańsk" };

            string numer = NexoHelperCore.ImportujDokument(dok, true);

            // Dashes are removed before comparing, so the check passes whether or not the stored
            // NIP keeps the formatting of the input.
            Assert.Equal("5831112233", Zapisany(numer).Podmiot.NIP.Replace("-", ""));
            // Once a Seller is present, the Buyer must not be created as a contractor at all.
            Assert.Null(NexoHelperCore.ZnajdzPodmiot("7770001122", ERozpoznajKontrahentaWg.NIP));
        }

        [Fact]
        public void Import_TenSamDokumentDwaRazy_DrugiOdrzucony()
        {
            Polacz("NexoHelperTests_Duplikat");
            // The two imports have different external numbers, so they become FS 1/2026 and FS
            // 2/2026.
            NexoHelperCore.ImportujFakture(PreFaktura(ETypDokumentu_HandloMag.FS), true);
            NexoHelperCore.ImportujDokument(EDokument(EDocumentType.SalesInvoice), true);

            // Importing each one again must fail, and the message must name the internal number of
            // the existing document. The count check below confirms that nothing further was
            // saved.
            var blad = Assert.Throws<Exception>(() => NexoHelperCore.ImportujFakture(PreFaktura(ETypDokumentu_HandloMag.FS), true));
            Assert.Contains("Istnieje już dokument", blad.Message);
            Assert.Contains("FS 1/2026", blad.Message);
            blad = Assert.Throws<Exception>(() => NexoHelperCore.ImportujDokument(EDokument(EDocumentType.SalesInvoice), true));
            Assert.Contains("FS 2/2026", blad.Message);
            Assert.Equal(2, NexoHelperCore.sfera.PodajObiektTypu<IDokumentySprzedazy>().Dane.Wszystkie().Count());
        }

        [Fact]
        public void ImportujFakture_DokumentOdrzuconyPrzyZapisie_BledySubiektaWKomunikacie()
        {
            Polacz("NexoHelperTests_BezPozycji");
            var dok = PreFaktura(ETypDokumentu_HandloMag.FS);
            // With no positions, the document passes the import steps but Subiekt refuses it on
            // save.
            dok.Produkty.Clear();

            var blad = Assert.Throws<Exception>(() => NexoHelperCore.ImportujFakture(dok, true));

            // The message starts with the external number, and the errors reported by Subiekt
            // follow.
            Assert.StartsWith("Błąd zapisu dokumentu FV/7/2026: ", blad.Message);
            Assert.Contains("co najmniej jedną pozycję", blad.Message);
            // The rejected document must leave no sales document behind.
            Assert.Empty(NexoHelperCore.sfera.PodajObiektTypu<IDokumentySprzedazy>().Dane.Wszystkie());
        }

        [Fact]
        public void ImportujFakture_Demo_TylkoTrzyPierwszePozycje()
        {
            Polacz("NexoHelperTests_Demo");

            // Five positions with the demo flag set: only T1 to T3 are saved. The goods count of 3
            // shows that T4 and T5 were never created.
            string numer = NexoHelperCore.ImportujFakture(PreFaktura(ETypDokumentu_HandloMag.FS, 5), true);

            Assert.Equal(new[] { "T1", "T2", "T3" }, Zapisany(numer).Pozycje.Select(p => p.AsortymentWybrany.Symbol));
            Assert.Equal(3, LiczbaTowarow());
            // The null checks skip log entries that are not WiadomoscLoga.
            Assert.Contains(log, w => w?.Wiadomosc?.StartsWith("Wersja testowa") == true);
        }

        [Fact]
        public void ZalogujOperatoraSfery_ZleHaslo_Odmowa()
        {
            // Only the session is started here, with no settings or worker, because the test
            // checks the login alone.
            NexoHelperCore.UruchomSfere("(local)\\INSERTNEXO", "NexoHelperTests_Haslo");

            // A wrong password and an unknown operator must both raise ArgumentException.
            Assert.Throws<ArgumentException>(() => NexoHelperCore.ZalogujOperatoraSfery("Szef", "zle"));
            Assert.Throws<ArgumentException>(() => NexoHelperCore.ZalogujOperatoraSfery("Nieznany", ""));
        }

        [Fact]
        public void GetDocuments_EksportujeZapisaneDokumenty()
        {
            Polacz("NexoHelperTests_Eksport");
            NexoHelperCore.ImportujFakture(PreFaktura(ETypDokumentu_HandloMag.FS), true);
            NexoHelperCore.ImportujDokument(EDokument(EDocumentType.SalesOrder), true);

            var dokumenty = NexoHelperCore.GetDocuments().Documents;

            Assert.Equal(2, dokumenty.Count);
            EDocument fs = dokumenty[0];
            // The FS is exported with type Invoice and keeps the buyer NIP in its dashed input
            // form.
            Assert.Equal(EDocumentType.Invoice, fs.Type);
            Assert.Equal("FS 1/2026", fs.NumberFull);
            Assert.Equal("FV/7/2026", fs.NumberExternal);
            Assert.Equal("526-000-12-46", fs.Buyer.TaxID);
            Assert.Equal("1111111111", fs.Seller.TaxID.Replace("-", ""));
            Assert.Equal(new[] { "T1", "T2" }, fs.Items.Select(i => i.SKU));
            // The after-discount prices carry over into the export, including T2's value of 50,
            // which came from its before-discount price.
            Assert.Equal(new[] { 90m, 50m }, fs.Items.Select(i => i.UnitPriceAfterDiscount.Value));
            Assert.Equal(275.40m, fs.Summary.TotalWithTax);
            Assert.Equal(EDocumentType.PurchaseOrder, dokumenty[1].Type);
            Assert.Equal("ZK 1/2026", dokumenty[1].NumberFull);
            Assert.Equal(new[] { "E1", "E2" }, dokumenty[1].Items.Select(i => i.SKU));

            PreDokument paragon = PreFaktura(ETypDokumentu_HandloMag.Paragon);
            paragon.Klient = null;
            NexoHelperCore.ImportujFakture(paragon, true);
            // After the receipt is imported, the test reads it at index 0 of a fresh export.
            EDocument bezNabywcy = NexoHelperCore.GetDocuments().Documents[0];
            // A receipt imported without a client exports with a null Buyer and the Invoice type.
            Assert.Null(bezNabywcy.Buyer);
            Assert.Equal(EDocumentType.Invoice, bezNabywcy.Type);
        }
    }
}
