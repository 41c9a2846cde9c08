// Biblioteka modeli producenta (erpLinker_EDI_XML) - napisana na podstawie wywołań w NexoHelper i NexoImporterFakturXML.
namespace erpLinker_EDI_XML
{
    /// <summary>
    /// Rodzaj dokumentu wymiany; nazwy tego samego dokumentu z kilku słowników mają tę samą wartość.
    /// </summary>
    public enum EDocumentType
    {
        /// <summary>
        /// The numbers are explicit and skip 14 and 17 to 20, so casting one of those integers
        /// gives a value with no name.
        /// </summary>
        Invoice = 1,
        PurchaseInvoice = 2,
        Order = 3,
        OrderToSupplier = 4,
        Receipt = 5,
        CI = 6,
        GRN = 7,
        Proforma = 8,
        SalesOrder = 9,
        OrderCustomerResponse = 10,
        IO = 11,
        II = 12,
        KSeFInvoice = 13,
        SimplifiedInvoice = 15,
        InvoiceMargin = 16,
        PurchaseInvoiceRR = 21,

        // nazwy bez własnego dokumentu w NexoHelperCore.UtworzDokument(EDocument, ...)
        CorrectiveInvoice = 30,
        ShippingNote,
        CreditNoteFZ,
        DemandWWU,
        DemandOR,
        DemandPZ,
        PurchaseZD,
        ReturnFZ,
        InventoryInWZ,
        DokSerScannerzyd,
        DokSerScannerzyo,
        DokSerSklep,
        DokSerSklepAnonim,
        DokSerSklepWE,
        DokSerSklepWeProformy,
        DokSerSklepWeProformyScan,
        Sprzedawca,
        CorrectionSalesInvoice,
        CorrectionPurchaseInvoice,
        Wydanie,
        Korekta,
        Magazynowy,
        WydanieZewnetrzne,
        FakturaPro_Forma,
        FakturaEksportowa,
        PrzyjęciaZewnętrznego,

        // ten sam dokument pod innymi nazwami
        PurchaseOrder = OrderToSupplier,
        DispatchNote = GRN,
        PZDocument = GRN,
        DocumentOPZ = CI,
        OPZ = CI,
        InternalIssueDocument = IO,
        RWDocument = IO,
        RW = IO,
        WithdrawalWZK = IO,
        IssueDocument = II,
        ProductionPW = II,
        FiscalReceipt = InvoiceMargin,
        VATMargin = InvoiceMargin,
        InvoiceFS = Invoice,
        SalesInvoice = Order,
        DemandWZ = Order,
        DemandZD = PurchaseInvoice,
        PurchasePZ = GRN,
        PurchaseZK = SalesOrder,
        Faktura = Order,
        Faktura_Więcej = PurchaseInvoice,
        Paragon_fiskalny = Receipt,
        FakturaSprzedaży = Order,
        FakturaZakupu = PurchaseInvoice,
        Zamówienia = SalesOrder,
        ZamówieniaDostawcy = OrderToSupplier,
        WydaniaZewnętrznego = CI,
        Przyjęcia = GRN,
        FakturaParagon = Receipt
    }

    /// <summary>
    /// Numbered from 0, so Towar is the default of a non-nullable value; Goods, titTovar and Towar
    /// are one value.
    /// </summary>
    public enum EDocumentItemType
    {
        Towar,
        Usluga,
        Komentarz,
        ShippingCosts,
        Komplet,

        Goods = Towar,
        titTovar = Towar,
        Services = Usluga,
        titService = Usluga,
        Set = Komplet
    }

    /// <summary>
    /// Numbered implicitly from 0 to 20 in declaration order, with Standard as 0, so reordering the
    /// names changes every value after the change.
    /// </summary>
    public enum EDocumentVatTransactionType
    {
        Standard,
        Export,
        ExportGoods,
        ExportServices,
        ReverseChargeDomesticService,
        ReverseChargeDomesticTaxPayer,
        UeSupply,
        UeSupplyOssIoss,
        UeSupplyOssOss,
        UeSupplyThreeCornered,
        Import,
        ImportServices,
        ImportGoods,
        NoTaxInvoice,
        NoTaxInvoiceService,
        NoTaxInvoiceReverseCharge,
        NoTaxInvoiceUeSupply,
        NoTaxInvoiceUeSupplyOssIoss,
        NoTaxInvoiceUeSupplyOssOss,
        NoTaxInvoiceUeThreeCornered,
        ServicesAndSaleOfGoodsViaOSS
    }

    /// <summary>
    /// Procedura marży; numeracja jak w zenrilor.PreEncjeERP.ERodzajProceduryMarzy (wartości są rzutowane)
    /// </summary>
    public enum EMarginProcedureType
    {
        /// <summary>
        /// Each position matches ERodzajProceduryMarzy (0 NoSelected with BrakProceduryMarzy up to
        /// 6 Travel with MarzaBiura), because values are cast between the two enums by number.
        /// Reordering either enum maps procedures to the wrong ones.
        /// </summary>
        NoSelected,
        GoodsOnly,
        UsedGoods,
        WorksOfArt,
        Collectables,
        Relics,
        Travel
    }
}
