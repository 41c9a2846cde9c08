/*
 * Builds an outgoing EDocument from one of three InsERT Moria document kinds (DokumentDS,
 * DokumentDZ or DokumentZK), and converts VAT transaction types in both directions between the
 * EDocumentVatTransactionType enum and the platform's default transactions. GetDocument picks one
 * branch by the document's exact runtime type. That branch fills the header, parties, payment data
 * and totals, and collects the document's positions. One shared loop then turns each collected
 * position into a DocumentItem. Both GetTransakcjaHandlowa overloads read the shared
 * transVatManager default set. GetDocument calls the overload that takes a TransakcjaHandlowa, and
 * its OSS check compares against the same default entry that the UeSupplyOssOss mapping returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using InsERT.Moria.ModelDanych;
using erpLinker_EDI_XML;
using InsERT.Moria.Dokumenty.Logistyka;

namespace NexoHelper
{
    public static partial class NexoHelperCore
    {
        /// <summary>
        /// Takes the document as object and tests it with GetType() ==, an exact type match, so a
        /// subclass of DokumentDS, DokumentDZ or DokumentZK matches no branch. A type can equal at
        /// most one of the three, so exactly one branch runs for a supported document. For any
        /// other type eDocument is still null when Items is assigned after the branches, and that
        /// line throws NullReferenceException. Callers must therefore pass one of these three
        /// types.
        /// </summary>
        public static EDocument GetDocument(object dok)
        {
            EDocument eDocument = null;
            // Starts as an empty list so the item loop always has something to walk; each branch
            // replaces it with its document's positions.
            List<PozycjaDokumentu> pozycje = new List<PozycjaDokumentu>();

            if(dok.GetType() == typeof(DokumentDS))
            {
                DokumentDS ds = dok as DokumentDS;
                // CreationDate comes from the entry date (DataWprowadzenia) and DeliveryDate from
                // the warehouse date. DateTime.ToString() formats both in the current culture.
                // This is the only branch that also fills CurrencyExchangeRate.
                eDocument = new EDocument
                {
                    CreationDate = ds.DataWprowadzenia.ToString(),
                    Currency = ds.Waluta?.Symbol,
                    DeliveryDate = ds.DataMagazynowa?.ToString(),
                    Description = ds.Uwagi,
                    Number = ds.NumerWewnetrzny.Numer,
                    NumberExternal = ds.NumerZewnetrzny,
                    NumberFull = ds.NumerWewnetrzny.PelnaSygnatura,
                    Type = EDocumentType.Invoice,
                    CashMethod = ds.MetodaKasowa,
                    SplitPayment = ds.WymagaPodzielonejPlatnosci,
                    VatTransactionType = GetTransakcjaHandlowa(ds.TransakcjaHandlowa),
                    Subtitle = ds.Podtytul,
                    Category = ds.KategoriaDokumentu?.Nazwa,
                    Warehouse = ds.Magazyn?.Symbol,
                    CurrencyExchangeRate = ds?.KursWalutyDokumentu?.Kurs
                };

                // The OSS fields are filled only when the document's transaction Id equals the
                // default intra-Community distance sale in the simplified procedure, the entry
                // GetTransakcjaHandlowa maps to UeSupplyOssOss. The countries and note are read
                // through null-conditionals, so a missing InformacjaTransakcjiWSTO leaves them
                // null while VAT_OSS is still set to true.
                if (ds.TransakcjaHandlowaId == transVatManager.DaneDomyslne.WewnatrzWspolnotowaSprzedazTowarowNaOdlegloscWProcedurzeUproszczonej.Id)
                {
                    eDocument.VAT_OSS = true;
                    eDocument.VAT_OSS_ShippingStartCountry = ds.InformacjaTransakcjiWSTO?.PanstwoRozpoczeciaWysylki?.Nazwa;
                    eDocument.VAT_OSS_ShippingDeliveryCountry = ds.InformacjaTransakcjiWSTO?.PanstwoKonsumenta?.Nazwa;
                    eDocument.VAT_OSS_AdditionalInformation = ds.InformacjaTransakcjiWSTO?.DodatkoweInformacje;
                }

                // Each party is converted inside its own try, so a failure for the buyer still
                // lets seller and payer be filled. A thrown exception is discarded and that party
                // is simply not assigned. The payer comes from Platnik's
                // PodmiotDlaKtoregoHistoria, and a null Platnik hands null to the converter.
                try { eDocument.Buyer = KonwertujAdresNaEDocument(ds.Podmiot); } catch (Exception ex) { }
                try { eDocument.Seller = KonwertujAdresNaEDocument(ds.PodmiotSprzedawca()); } catch (Exception ex) { }
                try { eDocument.Payer = KonwertujAdresNaEDocument(ds.Platnik?.PodmiotDlaKtoregoHistoria); } catch (Exception ex) { }

                // The due date is set only when the payment form has a term: sale date plus
                // TerminPlatnosci days. For example, a sale date of 10 March with a 14-day term
                // gives 24 March. Without a term, PaymentDueDate is left unset.
                if(ds.FormaPlatnosci?.TerminPlatnosci != null)
                eDocument.PaymentDueDate = ds.DataSprzedazy.AddDays((double)ds.FormaPlatnosci.TerminPlatnosci).ToString();

                eDocument.PaymentTypeName = ds.FormaPlatnosci?.Nazwa;
                // Totals are the whole document's after-discount net, VAT and gross values.
                eDocument.Summary.Subtotal = ds.Wartosc.NettoPoRabacie;
                eDocument.Summary.Tax = ds.Wartosc.VatPoRabacie;
                eDocument.Summary.TotalWithTax = ds.Wartosc.BruttoPoRabacie;

                // ToList copies the positions into the local list that the shared item loop reads
                // after this branch ends.
                pozycje = ds.Pozycje.ToList();

            }
            // A DZ document becomes a shipping note, with its creation date taken from
            // DataWydaniaWystawienia. This branch sets no OSS fields and no exchange rate.
            if (dok.GetType() == typeof(DokumentDZ))
            {
                DokumentDZ dz = dok as DokumentDZ;
                eDocument = new EDocument
                {
                    CreationDate = dz.DataWydaniaWystawienia.ToString(),
                    Currency = dz.Waluta?.Symbol,
                    DeliveryDate = dz.DataMagazynowa?.ToString(),
                    Description = dz.Uwagi,
                    Number = dz.NumerWewnetrzny.Numer,
                    NumberExternal = dz.NumerZewnetrzny,
                    NumberFull = dz.NumerWewnetrzny.PelnaSygnatura,
                    Type = EDocumentType.ShippingNote,
                    CashMethod = dz.MetodaKasowa,
                    SplitPayment = dz.WymagaPodzielonejPlatnosci,
                    VatTransactionType = GetTransakcjaHandlowa(dz.TransakcjaHandlowa),
                    Subtitle = dz.Podtytul,
                    Category = dz.KategoriaDokumentu?.Nazwa,
                    Warehouse = dz.Magazyn?.Symbol,
                };

                // The same per-party isolation as in the DS branch applies: each failing
                // conversion only leaves its own party unassigned.
                try { eDocument.Buyer = KonwertujAdresNaEDocument(dz.Podmiot); } catch (Exception ex) { }
                try { eDocument.Seller = KonwertujAdresNaEDocument(dz.PodmiotSprzedawca()); } catch (Exception ex) { }
                try { eDocument.Payer = KonwertujAdresNaEDocument(dz.Platnik?.PodmiotDlaKtoregoHistoria); } catch (Exception ex) { }

                // Same due-date rule as for DS: DataSprzedazy plus the term in days.
                if (dz.FormaPlatnosci?.TerminPlatnosci != null)
                    eDocument.PaymentDueDate = dz.DataSprzedazy.AddDays((double)dz.FormaPlatnosci.TerminPlatnosci).ToString();

                eDocument.PaymentTypeName = dz.FormaPlatnosci?.Nazwa;
                eDocument.Summary.Subtotal = dz.Wartosc.NettoPoRabacie;
                eDocument.Summary.Tax = dz.Wartosc.VatPoRabacie;
                eDocument.Summary.TotalWithTax = dz.Wartosc.BruttoPoRabacie;

                pozycje = dz.Pozycje.ToList();

            }
            // A ZK document becomes a purchase order, with DeliveryDate taken from the realization
            // deadline TerminRealizacji. CashMethod and the exchange rate are not set here.
            if (dok.GetType() == typeof(DokumentZK))
            {
                DokumentZK dzk = dok as DokumentZK;
                eDocument = new EDocument
                {
                    CreationDate = dzk.DataWprowadzenia.ToString(),
                    Currency = dzk.Waluta?.Symbol,
                    DeliveryDate = dzk.TerminRealizacji.ToString(),
                    Description = dzk.Uwagi,
                    Number = dzk.NumerWewnetrzny.Numer,
                    NumberExternal = dzk.NumerZewnetrzny,
                    NumberFull = dzk.NumerWewnetrzny.PelnaSygnatura,
                    Type = EDocumentType.PurchaseOrder,
                    SplitPayment = dzk.WymagaPodzielonejPlatnosci,
                    VatTransactionType = GetTransakcjaHandlowa(dzk.TransakcjaHandlowa),
                    Subtitle = dzk.Podtytul,
                    Category = dzk.KategoriaDokumentu?.Nazwa,
                    Warehouse = dzk.Magazyn?.Symbol,
                };

                // Same OSS detection as for DS, compared against the same default transaction Id.
                if (dzk.TransakcjaHandlowaId == transVatManager.DaneDomyslne.WewnatrzWspolnotowaSprzedazTowarowNaOdlegloscWProcedurzeUproszczonej.Id)
                {
                    eDocument.VAT_OSS = true;
                    eDocument.VAT_OSS_ShippingStartCountry = dzk.InformacjaTransakcjiWSTO?.PanstwoRozpoczeciaWysylki?.Nazwa;
                    eDocument.VAT_OSS_ShippingDeliveryCountry = dzk.InformacjaTransakcjiWSTO?.PanstwoKonsumenta?.Nazwa;
                    eDocument.VAT_OSS_AdditionalInformation = dzk.InformacjaTransakcjiWSTO?.DodatkoweInformacje;
                }

                try { eDocument.Buyer = KonwertujAdresNaEDocument(dzk.Podmiot); } catch (Exception ex) { }
                try { eDocument.Seller = KonwertujAdresNaEDocument(dzk.PodmiotSprzedawca()); } catch (Exception ex) { }
                try { eDocument.Payer = KonwertujAdresNaEDocument(dzk.Platnik?.PodmiotDlaKtoregoHistoria); } catch (Exception ex) { }

                // Unlike DS and DZ, the due date here counts from the entry date DataWprowadzenia.
                // For example, an entry on 1 June with a 30-day term gives 1 July.
                if (dzk.FormaPlatnosci?.TerminPlatnosci != null)
                    eDocument.PaymentDueDate = dzk.DataWprowadzenia.AddDays((double)dzk.FormaPlatnosci.TerminPlatnosci).ToString();

                eDocument.PaymentTypeName = dzk.FormaPlatnosci?.Nazwa;
                eDocument.Summary.Subtotal = dzk.Wartosc.NettoPoRabacie;
                eDocument.Summary.Tax = dzk.Wartosc.VatPoRabacie;
                eDocument.Summary.TotalWithTax = dzk.Wartosc.BruttoPoRabacie;

                pozycje = dzk.Pozycje.ToList();

            }

                // A fresh Items list is created on every call, so it holds only positions of the
                // branch that ran.
                eDocument.Items = new List<DocumentItem>();

            foreach (PozycjaDokumentu p in pozycje)
            {
                // The warehouse unit supplies the barcode, unit symbol, dimensions and mass. The
                // producer is looked up from the assortment, and Producer is read through
                // null-conditionals, so an article with no producer gives a null Producer.
                var jedn = p.JednostkaMagazynowa();
                var producent = p.AsortymentWybrany.Asortyment.Producent();

                // Amount and AmountWithTax are whole-line values after discount, while the four
                // UnitPrice fields come from the position's price before and after discount. Depth
                // is taken from the unit's length (RozmiarDlugosc). CodeGTU is looked up from the
                // assortment's JPK VAT group. The ! operators only silence nullable warnings and
                // add no runtime check.
                eDocument.Items.Add(new DocumentItem
                {
                    Type = PobierzTypAsortymentu(p.RodzajAsortymentu),
                    SKU = p.AsortymentWybrany!.Symbol,
                    EAN = jedn.PodstawowyKodKreskowy?.Kod,
                    Name = p.AsortymentWybrany!.Nazwa,
                    UnitOfMeasure = jedn.JednostkaMiary.Symbol,
                    Amount = p.Wartosc.NettoPoRabacie,
                    AmountWithTax = p.Wartosc.BruttoPoRabacie,
                    Description = p.Opis,
                    Quantity = p.Ilosc,
                    CodeCN = p.AsortymentWybrany!.KodCN,
                    UnitPrice = p.Cena.NettoPrzedRabatem,
                    UnitPriceAfterDiscount = p.Cena.NettoPoRabacie,
                    UnitPriceWithTax = p.Cena.BruttoPrzedRabatem,
                    UnitPriceWithTaxAfterDiscount = p.Cena.BruttoPoRabacie,
                    PKWiU = p.AsortymentWybrany.PKWiU,
                    TaxCode = p.StawkaVat.Symbol,
                    TaxRate = p.StawkaVat.Stawka,
                    Producer = producent?.Podmiot?.Sygnatura?.PelnaSygnatura,
                    Height = jedn.RozmiarWysokosc,
                    Width = jedn.RozmiarSzerokosc,
                    Depth = jedn.RozmiarDlugosc,
                    Weight = jedn.Masa,
                    CodeGTU = ZnajdzKodGTU(p.AsortymentWybrany.Asortyment.GrupaAsortymentuJpkVat)
                });
            }

            // Returns the filled document; the position order follows the source document's
            // Pozycje.
            return eDocument;
        }


/// <summary>
/// Maps an EDocument VAT transaction type to a default transaction by testing each enum value in
/// turn. Several enum values share one target: ReverseChargeDomesticService and
/// ReverseChargeDomesticTaxPayer both give OdwrotneObciazenieSprzedaz, and Import and ImportGoods
/// both give ImportTowarow. An enum value not listed here returns null.
/// </summary>
public static TransakcjaHandlowa? GetTransakcjaHandlowa(EDocumentVatTransactionType type)
{
    if (type == EDocumentVatTransactionType.Standard) return transVatManager.DaneDomyslne.SprzedazKrajowa;
    if (type == EDocumentVatTransactionType.Export) return transVatManager.DaneDomyslne.SwiadczenieUslugPozaTerytoriumKraju;
    if (type == EDocumentVatTransactionType.ExportGoods) return transVatManager.DaneDomyslne.EksportTowarow;
    if (type == EDocumentVatTransactionType.ExportServices) return transVatManager.DaneDomyslne.SwiadczenieUslugPozaTerytoriumKraju;
    if (type == EDocumentVatTransactionType.ReverseChargeDomesticService) return transVatManager.DaneDomyslne.OdwrotneObciazenieSprzedaz;
    if (type == EDocumentVatTransactionType.ReverseChargeDomesticTaxPayer) return transVatManager.DaneDomyslne.OdwrotneObciazenieSprzedaz;
    if (type == EDocumentVatTransactionType.UeSupply) return transVatManager.DaneDomyslne.WewnatrzwspolnotowaDostawaTowarow;
    if (type == EDocumentVatTransactionType.UeSupplyOssIoss) return transVatManager.DaneDomyslne.WewnatrzWspolnotowaSprzedazTowarowNaOdlegloscPonizejLimitu;
    if (type == EDocumentVatTransactionType.UeSupplyOssOss) return transVatManager.DaneDomyslne.WewnatrzWspolnotowaSprzedazTowarowNaOdlegloscWProcedurzeUproszczonej;
    if (type == EDocumentVatTransactionType.UeSupplyThreeCornered) return transVatManager.DaneDomyslne.TransakcjaTrojstronnaDostawa;
    if (type == EDocumentVatTransactionType.Import) return transVatManager.DaneDomyslne.ImportTowarow;
    if (type == EDocumentVatTransactionType.ImportServices) return transVatManager.DaneDomyslne.ImportUslugPodatnikiemUslugobiorca;
    if (type == EDocumentVatTransactionType.ImportGoods) return transVatManager.DaneDomyslne.ImportTowarow;
    if (type == EDocumentVatTransactionType.NoTaxInvoice) return transVatManager.DaneDomyslne.ZakupKrajowy;
    if (type == EDocumentVatTransactionType.NoTaxInvoiceService) return transVatManager.DaneDomyslne.OdwrotneObciazenieZakup;
    if (type == EDocumentVatTransactionType.NoTaxInvoiceReverseCharge) return transVatManager.DaneDomyslne.OdwrotneObciazenieZakup;
    if (type == EDocumentVatTransactionType.NoTaxInvoiceUeSupply) return transVatManager.DaneDomyslne.WewnatrzwspolnotoweNabycieTowarow;
    if (type == EDocumentVatTransactionType.NoTaxInvoiceUeSupplyOssIoss) return transVatManager.DaneDomyslne.WewnatrzwspolnotoweNabycieTowarow;
    if (type == EDocumentVatTransactionType.NoTaxInvoiceUeSupplyOssOss) return transVatManager.DaneDomyslne.WewnatrzwspolnotoweNabycieTowarow;
    if (type == EDocumentVatTransactionType.NoTaxInvoiceUeThreeCornered) return transVatManager.DaneDomyslne.TransakcjaTrojstronnaNabycie;

    return null;
}

/// <summary>
/// Reverse mapping that compares Ids rather than object references, so a transaction instance
/// obtained elsewhere still matches its default entry. The tests run top to bottom and the first
/// equal Id returns.
/// </summary>
public static EDocumentVatTransactionType? GetTransakcjaHandlowa(TransakcjaHandlowa type)
{
    // A document without a transaction yields null, which GetDocument stores as
    // VatTransactionType.
    if (type == null) return null;

    if (type.Id == transVatManager.DaneDomyslne.SprzedazKrajowa.Id) return EDocumentVatTransactionType.Standard;
    if (type.Id == transVatManager.DaneDomyslne.SwiadczenieUslugPozaTerytoriumKraju.Id) return EDocumentVatTransactionType.Export;
    if (type.Id == transVatManager.DaneDomyslne.EksportTowarow.Id) return EDocumentVatTransactionType.ExportGoods;
    if (type.Id == transVatManager.DaneDomyslne.SwiadczenieUslugPozaTerytoriumKraju.Id) return EDocumentVatTransactionType.ExportServices;
    if (type.Id == transVatManager.DaneDomyslne.OdwrotneObciazenieSprzedaz.Id) return EDocumentVatTransactionType.ReverseChargeDomesticService;
    if (type.Id == transVatManager.DaneDomyslne.OdwrotneObciazenieSprzedaz.Id) return EDocumentVatTransactionType.ReverseChargeDomesticTaxPayer;
    if (type.Id == transVatManager.DaneDomyslne.WewnatrzwspolnotowaDostawaTowarow.Id) return EDocumentVatTransactionType.UeSupply;
    if (type.Id == transVatManager.DaneDomyslne.WewnatrzWspolnotowaSprzedazTowarowNaOdlegloscPonizejLimitu.Id) return EDocumentVatTransactionType.UeSupplyOssIoss;
    if (type.Id == transVatManager.DaneDomyslne.WewnatrzWspolnotowaSprzedazTowarowNaOdlegloscWProcedurzeUproszczonej.Id) return EDocumentVatTransactionType.UeSupplyOssOss;
    if (type.Id == transVatManager.DaneDomyslne.TransakcjaTrojstronnaDostawa.Id) return EDocumentVatTransactionType.UeSupplyThreeCornered;
    if (type.Id == transVatManager.DaneDomyslne.ImportTowarow.Id) return EDocumentVatTransactionType.Import;
    if (type.Id == transVatManager.DaneDomyslne.ImportUslugPodatnikiemUslugobiorca.Id) return EDocumentVatTransactionType.ImportServices;
    if (type.Id == transVatManager.DaneDomyslne.ImportTowarow.Id) return EDocumentVatTransactionType.ImportGoods;
    if (type.Id == transVatManager.DaneDomyslne.ZakupKrajowy.Id) return EDocumentVatTransactionType.NoTaxInvoice;
    if (type.Id == transVatManager.DaneDomyslne.OdwrotneObciazenieZakup.Id) return EDocumentVatTransactionType.NoTaxInvoiceService;
    if (type.Id == transVatManager.DaneDomyslne.OdwrotneObciazenieZakup.Id) return EDocumentVatTransactionType.NoTaxInvoiceReverseCharge;
    if (type.Id == transVatManager.DaneDomyslne.WewnatrzwspolnotoweNabycieTowarow.Id) return EDocumentVatTransactionType.NoTaxInvoiceUeSupply;
    if (type.Id == transVatManager.DaneDomyslne.WewnatrzwspolnotoweNabycieTowarow.Id) return EDocumentVatTransactionType.NoTaxInvoiceUeSupplyOssIoss;
    if (type.Id == transVatManager.DaneDomyslne.WewnatrzwspolnotoweNabycieTowarow.Id) return EDocumentVatTransactionType.NoTaxInvoiceUeSupplyOssOss;
    if (type.Id == transVatManager.DaneDomyslne.TransakcjaTrojstronnaNabycie.Id) return EDocumentVatTransactionType.NoTaxInvoiceUeThreeCornered;

    // A transaction that matches no listed default also yields null.
    return null;
}
}
}
