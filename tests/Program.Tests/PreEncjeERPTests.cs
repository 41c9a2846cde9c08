/*
 * Checks the text parsing helpers in Funkcje and that two sample XML files deserialize through
 * XmlSerializer into PreDokument and ErpLinkerDocuments. The parsing tests call the static helpers
 * directly. The file tests open samples under Dane/PreEncjeERP relative to the working directory,
 * so those files must be copied next to the test output.
 */
using System.Xml.Serialization;
using erpLinker_EDI_XML;
using Xunit;
using zenrilor.PreEncjeERP;

namespace Program.Tests
{
    /// <summary>
    /// Modele pośrednie: reguły odczytu liczb i dat z plików oraz pliki PreDokument i ErpLinkerDocuments czytane tak jak w PobierzXML/PobierzXML2
    /// </summary>
    public class PreEncjeERPTests
    {
        [Fact]
        public void PobierzDecimal_CzytaPrzecinekKropkeITysiace_AZlyTekstToNull()
        {
            // Comma and dot are both read as the decimal separator.
            Assert.Equal(12.5m, Funkcje.PobierzDecimal("12,5"));
            Assert.Equal(12.5m, Funkcje.PobierzDecimal("12.5"));
            // When a comma is the decimal separator, a space or dot before it counts as a
            // thousands separator, so "1.234,56" gives 1234.56.
            Assert.Equal(1234.56m, Funkcje.PobierzDecimal("1 234,56"));
            Assert.Equal(1234.56m, Funkcje.PobierzDecimal("1.234,56"));
            // Empty, null and non-numeric text give null, while the NotNull variant turns bad text
            // into 0.
            Assert.Null(Funkcje.PobierzDecimal(""));
            Assert.Null(Funkcje.PobierzDecimal(null));
            Assert.Null(Funkcje.PobierzDecimal("abc"));
            Assert.Equal(0m, Funkcje.PobierzDecimal_NotNull("abc"));
            Assert.Equal(7, Funkcje.PobierzInt("7"));
            // PobierzInt accepts only whole numbers, so "7,5" gives null rather than 7.
            Assert.Null(Funkcje.PobierzInt("7,5"));
        }

        [Fact]
        public void PobierzDate_CzytaFormatyKonwerterow_AZlyTekstToNull()
        {
            var data = new DateTime(2026, 3, 1);
            // PobierzDate is also an extension method. An ISO date, an ISO date with time,
            // day.month.year and eight digits in year-month-day order all give the same day.
            Assert.Equal(data, "2026-03-01".PobierzDate());
            Assert.Equal(data.AddHours(10), Funkcje.PobierzDate("2026-03-01T10:00:00"));
            Assert.Equal(data, Funkcje.PobierzDate("01.03.2026"));
            Assert.Equal(data, Funkcje.PobierzDate("20260301"));
            // Whitespace and unparseable text give null.
            Assert.Null(Funkcje.PobierzDate(" "));
            Assert.Null(Funkcje.PobierzDate("nie data"));
        }

        [Fact]
        public void LiczProcentINumerDokumentu()
        {
            // 1 of 4 is 25 percent, and a zero total gives 0 instead of dividing by zero.
            Assert.Equal(25, Funkcje.LiczProcent(1, 4));
            Assert.Equal(0, Funkcje.LiczProcent(3, 0));
            // A blank first number falls back to the second; a non-blank one is kept.
            Assert.Equal("Z/1", Funkcje.PobierzNumerDokumentu(" ", "Z/1"));
            Assert.Equal("FV 1", Funkcje.PobierzNumerDokumentu("FV 1", "Z/1"));
        }

        [Fact]
        public void PlikPreDokument_CzytanyJakWPobierzXML()
        {
            PreDokument dok;
            using (var fs = File.OpenRead(Path.Combine("Dane", "PreEncjeERP", "PreDokument.xml")))
            {
                // Deserializes the same way as PobierzXML.
                dok = (PreDokument)new XmlSerializer(typeof(PreDokument)).Deserialize(fs);
            }

            Assert.Equal(ETypDokumentu_HandloMag.FS, dok.TypDokumentu);
            Assert.Equal("FV 12/2026", dok.PodajNumer);
            Assert.Equal(new DateTime(2026, 3, 1), dok.DataUtworzenia);
            // NipCzysty returns the NIP as digits only.
            Assert.Equal("5250000000", dok.Klient.NipCzysty);
            Assert.Equal("Warszawa", dok.Klient.AdresGlowny.Miasto);
            var poz = Assert.Single(dok.Produkty);
            Assert.Equal("T-1", poz.Towar.Symbol);
            Assert.Equal(2m, poz.Ilosc);
            Assert.Equal(100m, poz.CenaNettoPoRabacie);
        }

        [Fact]
        public void PlikErpLinkerDocuments_CzytanyJakWPobierzXML2()
        {
            ErpLinkerDocuments pliki;
            using (var fs = File.OpenRead(Path.Combine("Dane", "PreEncjeERP", "ErpLinkerDocuments.xml")))
            {
                pliki = (ErpLinkerDocuments)new XmlSerializer(typeof(ErpLinkerDocuments)).Deserialize(fs);
            }

            var dok = Assert.Single(pliki.Documents);
            Assert.Equal(EDocumentType.PurchaseInvoice, dok.Type);
            Assert.Equal(new DateTime(2026, 3, 2), dok.CreationDateField);
            Assert.Equal(new DateTime(2026, 3, 16), dok.PaymentDueDateField);
            // Dates absent from the file stay null, as does the missing Buyer.
            Assert.Null(dok.DeliveryDateField);
            Assert.Equal("5250000000", dok.Seller.TaxID);
            Assert.Null(dok.Buyer);
            var poz = Assert.Single(dok.Items);
            Assert.Equal(3m, poz.Quantity);
            Assert.Equal(10.5m, poz.UnitPrice);
            // Subtotal matches 3 × 10.5.
            Assert.Equal(31.5m, dok.Summary.Subtotal);
        }
    }
}
