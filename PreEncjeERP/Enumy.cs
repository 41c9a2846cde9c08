// Biblioteka modeli producenta (zenrilor.PreEncjeERP) - napisana na podstawie wywołań w NexoHelper i NexoImporterFakturXML.
namespace zenrilor.PreEncjeERP
{
    /// <summary>
    /// Rodzaj dokumentu handlowo-magazynowego. Nazwy z kilku słowników programu; nazwy tego samego dokumentu
    /// mają tę samą wartość (oprócz tych, które stoją obok siebie w jednym switch-u).
    /// </summary>
    public enum ETypDokumentu_HandloMag
    {
        // dokumenty, które tworzy NexoHelperCore.UtworzDokument(ETypDokumentu_HandloMag)
        FA = 1,
        /// <summary>
        /// Members without an initializer take the previous value plus one, so this block runs from
        /// FA = 1 to PZ_BezFakturyIFZ = 18. Inserting a member here shifts every later value and
        /// every alias that points at those values.
        /// </summary>
        FA_VAT_MARZA,
        FA_VAT_UPR,
        PA,
        PTK,
        ERS_FA_ZAL,
        PZ,
        ERS_FZ_RR,
        ZK,
        FA_KOREKTA,
        ZD,
        PRZYJECIEZEWNETRZNE,
        PRZYJECIEZEWNETRZNEZVAT,
        WYDANIEZEWNETRZNE,
        WYDANIEZEWNETRZNE_ZVAT,
        PRZYJECIEWEWNETRZNE,
        WYDANIEWEWNETRZNE,
        PZ_BezFakturyIFZ,

        // nazwy bez własnego dokumentu w fabryce
        KorektaRW,
        KorektaPZ,
        FakturaKorektaSprzedazy,
        FakturaKorektaZakupu,
        DokumentVatDz,
        RachunekDz,
        FakturaDzAwizo,
        KorektaDZ,
        KorektaDS,
        PzZewnetrzne,
        PrzesunieciaMiedzymagazynowe,
        ParagonZbiorczyDS,
        RwWewnetrzne,
        PrzyjecieMiedzymagazynowe,
        PrzyjecieKaucyjne,
        FakturaWewnetrzna,
        RozchodKaucyjny,
        OfertaSprzedazy,
        ZamowienieOdKlienta,
        Wydanie_WZ,
        ZamowienieOdDostawcy,
        Przyjecie_WD,
        WydanieNaZwroty_WKZ,
        WydanieMiedzyMagazynowe_WWU,
        PrzyjecieZzewnatrz_PZ,
        PrzyjenieNaStan_PWP,
        ZuzyciaTowarowNaProdukcji,
        WyprodukowaneWyroby_RP,
        Faktura_FS,
        KorektaFaktury_FK,
        PaletyKP,

        // dokumenty routera PreDokument (NexoHelperCore.UtworzDokument(PreDokument, ...))
        FVZ = FA,
        FVZ_Paragon = FA_VAT_MARZA,
        FVZ_Bezp = FA_VAT_UPR,
        WZ_Paragon = PA,
        FVZ_Anonim = PTK,
        PZ_Paragon = PRZYJECIEZEWNETRZNE,
        PZ_Szybki = PRZYJECIEZEWNETRZNEZVAT,
        ZK_BezEPozycji = FA_KOREKTA,
        WZ = WYDANIEZEWNETRZNE,
        WZ_Szybki = WYDANIEZEWNETRZNE_ZVAT,

        // lista rodzajów w programie (Slowniki/TypDokumentu.cs) i rodzaj domyślny
        Faktura = FA,
        FS = FA,
        FM = FA_VAT_MARZA,
        FU = FA_VAT_UPR,
        FSzal = ERS_FA_ZAL,
        PAi = PA,
        FP = FA_KOREKTA,
        FZ = PZ_BezFakturyIFZ,
        RR = ERS_FZ_RR,
        PZv = PRZYJECIEZEWNETRZNEZVAT,
        WZv = WYDANIEZEWNETRZNE_ZVAT,

        // dokumenty routera EDocument (NexoHelperCore.UtworzDokument(EDocument, ...))
        HM_FakturaSprzedazy = FA,
        HM_FakturaSprzedazyKSeF = FA,
        FM_RachunekSprzedazyMarza = FA_VAT_MARZA,
        HM_RachunekSprzedazy = PA,
        HM_Paragon = PTK,
        HM_FakturaZakupu = PZ,
        HM_ZamowienieOdKlienta = ZK,
        HM_ZamowienieSprzedazy = ZK,
        HM_ZamowienieDoDostawcy = ZD,
        HM_PrzyjecieZewnetrzne = PRZYJECIEZEWNETRZNE,
        HM_WydanieZewnetrzne = WYDANIEZEWNETRZNE,
        HM_PrzyjecieWewnetrzne = PRZYJECIEWEWNETRZNE,
        HM_RozchodWewnetrzny = WYDANIEWEWNETRZNE,

        // rodzaje zamieniane na EDocumentType (KonwertujTypPreDokumentNaEDocument)
        FakturaVat = FA,
        FakturaVatMarza = FA_VAT_MARZA,
        Paragon = PTK,
        ParagonImienny = PA,
        FakturaZakupu = PZ_BezFakturyIFZ,
        Zamowienie = ZD,
        RW = WYDANIEWEWNETRZNE,

        // rodzaje sprzedaży z listy, których nie ma w PreDokumentConverter.CzyTypDokSprzedazowy pod ich nazwą
        FV = FS,
        WE = FU,
        FW = FP,
        OF = WZv,
        PX = FSzal,
        PD = FM,

        // sprawdzanie duplikatów, wymagany podmiot, kody dostaw i marża
        FakturaDs = FA,
        DokumentDs = FA,
        FakturaVatDs = FA,
        FakturaSprzedazy = FA,
        FakturaDetaliczna = PTK,
        FakturaMarza = FA_VAT_MARZA,
        PrzesuniecieMagazynowe = FA_VAT_MARZA,
        DokumentDz = PZ,
        ZamowienieKlienta = ZK,
        ZamowienieKlientaVAT = FA_KOREKTA,
        ZamowienieDostawcy = ZD,
        PzZewnatrzAwizo = PRZYJECIEZEWNETRZNE,
        PzZewnętrzne = PRZYJECIEZEWNETRZNEZVAT,
        PrzyjecieZewnetrzne = PRZYJECIEZEWNETRZNE,
        PrzyjecieWewnetrzne = PRZYJECIEWEWNETRZNE,
        WydanieZewnetrzne = WYDANIEZEWNETRZNE,
        /// <summary>
        /// Every alias has an explicit initializer. A member added after this one without an
        /// initializer would get WYDANIEWEWNETRZNE + 1 = 18 and silently equal PZ_BezFakturyIFZ.
        /// </summary>
        RozchodWewnetrzny = WYDANIEWEWNETRZNE
    }

    /// <summary>
    /// Rodzaj wiadomości dziennika
    /// </summary>
    public enum ERodzajInfo
    {
        /// <summary>
        /// Informacja is 0, the default value, and the kind set by the one-argument and progress
        /// constructors of WiadomoscLoga.
        /// </summary>
        Informacja,
        Blad,
        Ostrzezenie,
        Uwaga,
        Sukces,
        Debug,
        Naglowek,
        Nexo,
        Wazne,
        Optymalizacja,
        LOG_DETALE,
        KomunikatDlaProgramisty,
        OstrzezenieIZapis,
        Albo_Jedno_Albo_Drugie,
        LogiSystemStart,
        LogiSystemInformacja,
        LogiSystemOstrzezenie,
        LogiSystemBlad,

        /// <summary>
        /// Aliases share the value of the name they point at, so Error, eError and błąd are all
        /// Blad.
        /// </summary>
        Info = Informacja,
        Error = Blad,
        eError = Blad,
        błąd = Blad,
        Warning = Ostrzezenie,
        ok = Sukces,
        eOK = Sukces
    }

    /// <summary>
    /// Rodzaj ceny towaru podanej w pliku
    /// </summary>
    public enum ERodzajCenyTowaru
    {
        /// <summary>
        /// Nexo is 0 and the default kind in PreTowar.DodajCeneTowaru, which stores it as a net
        /// price.
        /// </summary>
        Nexo,
        PO_RABACIE,
        Sprzedazy,
        DetalicznaBrutto,
        Dystrybucyjna,
        DomyslnaSprzedaz,
        Netto,
        Brutto,
        Podawana
    }

    /// <summary>
    /// Rodzaj transakcji VAT dokumentu
    /// </summary>
    public enum ERodzajTransakcjiVAT
    {
        Krajowa,
        Usługowa,
        Eksport,
        WSTK,
        SprzedażWSTK,
        WSTKOZ,
        WSTKZalaczniki,
        WNT,
        MałaSprzedażWNT,
        OSSWNT,
        WNTZalacznik,
        WNTZalaczniki,
        WNTZwolnienie,
        WNTZalacznikiZwolnienie,
        TransakcjaTrójstronna,
        TransakcjaTrójstronnaZakup,
        ImportU,
        Import,
        ImportWarunkowy,
        Zakup,

        /// <summary>
        /// Same value as Krajowa, which is 0.
        /// </summary>
        KrajowaStandardowa = Krajowa
    }

    /// <summary>
    /// Procedura marży; numeracja jak w erpLinker_EDI_XML.EMarginProcedureType (wartości są rzutowane)
    /// </summary>
    public enum ERodzajProceduryMarzy
    {
        /// <summary>
        /// Values are cast straight to EMarginProcedureType, so the order and count must stay the
        /// same in both enums. BrakProceduryMarzy is 0, the value an unset
        /// PreDokument.RodzajProceduryMarzy holds.
        /// </summary>
        BrakProceduryMarzy,
        MarzaOgolna,
        MarzaRozniceCen,
        MarzaDziela,
        MarzaKolekcje,
        MarzaZabytki,
        MarzaBiura
    }

    public enum EPreKlientTyp
    {
        /// <summary>
        /// Firma is 0, the default for PreKlient.Typ.
        /// </summary>
        Firma,
        Osoba
    }

    public enum ERodzajTowaru
    {
        /// <summary>
        /// Normalny is 0, the default for PreTowar.Rodzaj.
        /// </summary>
        Normalny,
        UslugaTransportu
    }
}
