/*
 * Turns an incoming EDocument into a new InsERT Moria document by choosing a document kind from
 * eDocument.Type, creating it through the single-argument UtworzDokument overload and filling its
 * header fields. Each branch copies the counterparty (seller, buyer or plain Podmiot, by
 * direction), the optional payer, the creation date, the delivery date when one is present and the
 * external number built by PodajNumerEDocument. The document status is read from the shared
 * Ustawienia settings: StatusDokumentuZak for the purchase invoice and dispatch note branches,
 * StatusDokumentuZk for customer orders and StatusDokumentuSp for sales and warehouse issues. The
 * result is returned as object, so the caller must know which Moria interface matches
 * eDocument.Type.
 */
using System;
using InsERT.Moria.ModelDanych;
using InsERT.Moria.Sfera;
using InsERT.Mox.ObiektyBiznesowe;
using InsERT.Moria.Dokumenty.Logistyka;
using erpLinker_EDI_XML;
using zenrilor.PreEncjeERP;

namespace NexoHelper
{
    public static partial class NexoHelperCore
    {

        /// <summary>
        /// Returns the new document typed as object; the interface it implements depends on the
        /// branch, e.g. Invoice and PurchaseInvoice give IDokumentZakupu, DispatchNote gives
        /// IPrzyjecieZewnetrzne and Order gives IDokumentSprzedazy. podmiot is placed as seller,
        /// buyer or plain Podmiot according to the direction of the document. platnik may be null,
        /// in which case no payer is written. The KSeFInvoice branch uses neither podmiot nor
        /// platnik and takes the buyer's TaxID from eDocument instead.
        /// </summary>
        private static object UtworzDokument(EDocument eDocument, Podmiot podmiot, Podmiot platnik)
        {
            // Each case of the switch assigns obj before its break and the default case throws, so
            // obj is definitely assigned at the return without an initializer.
            object obj;
            switch (eDocument.Type)
            {
                // Purchase invoice branch: the same header as PurchaseInvoice plus the optional
                // KSeF number and the date the KSeF system assigned to it.
                case EDocumentType.Invoice:
                    // Both this as-cast and the one below rely on the overload returning an
                    // IDokumentZakupu for HM_FakturaZakupu, because fZ is dereferenced with no
                    // null check.
                    obj = UtworzDokument(ETypDokumentu_HandloMag.HM_FakturaZakupu) as IDokumentZakupu;
                    IDokumentZakupu fZ = obj as IDokumentZakupu;
                    fZ.Dane.PodmiotSprzedawca(podmiot);
                    // Issue, entry and sale dates all start from the creation date; the sale date
                    // may be replaced by the delivery date just below.
                    fZ.Dane.DataWydaniaWystawienia = eDocument.CreationDateField;
                    fZ.Dane.DataWprowadzenia = eDocument.CreationDateField;
                    fZ.Dane.DataSprzedazy = eDocument.CreationDateField;
                    // DeliveryDateField is cast to DateTime only after the null check. Example:
                    // creation date on the 10th and delivery on the 8th give an issue date of the
                    // 10th but sale and warehouse dates of the 8th. Without a delivery date,
                    // DataMagazynowa is not written here.
                    if (eDocument.DeliveryDateField != null)
                    {
                        fZ.Dane.DataSprzedazy = (DateTime)eDocument.DeliveryDateField;
                        fZ.Dane.DataMagazynowa = (DateTime)eDocument.DeliveryDateField;
                    }
                    // The external number ties the Moria document back to the number carried by
                    // the incoming document.
                    fZ.Dane.NumerZewnetrzny = PodajNumerEDocument(eDocument);
                    // The KSeF number is set only for a non-blank KSeF_ID, and the KSeF date is
                    // considered only inside this block, so a date without a number is ignored.
                    if (!String.IsNullOrWhiteSpace(eDocument.KSeF_ID))
                    {
                        try
                        {
                            // Goes through ObslugaImportuEFaktur rather than a plain Dane
                            // property. Any failure is wrapped below, so the caller can tell which
                            // step failed.
                            fZ.ObslugaImportuEFaktur.UstawNumerKsefRecznie(eDocument.KSeF_ID);
                        }
                        catch (Exception ex)
                        {
                            // Rethrown as a plain Exception whose message is the original message
                            // after a Polish description of the step; only the message text is
                            // carried over.
                            throw new Exception($"Błąd podczas ustawiania numeru KSeF: {ex.Message}");
                        }
                        // Checked separately because a KSeF number can arrive without its
                        // assignment date.
                        if (eDocument.KSeF_DateTitem != null)
                        {
                            try
                            {
                                // Same wrapping as for the number, with its own description, so a
                                // failing date and a failing number produce different messages.
                                fZ.Dane.DataWystawieniaNadanaPrzezKSEF = (DateTime)eDocument.KSeF_DateTitem;
                            }
                            catch (Exception ex)
                            {
                                throw new Exception($"Błąd podczas ustawiania daty nadania przez KSeF: {ex.Message}");
                            }
                        }
                    }
                    // Purchase-side status mapping: P_Przyjety, O_Odlozony and B_Blokada each
                    // select one purchase status. Any other setting value assigns nothing, and the
                    // document keeps the status it was created with.
                    if (Ustawienia.StatusDokumentuZak == EStatusDokumentuZak.P_Przyjety)
                    {
                        fZ.Dane.StatusDokumentu = statusyDD.Zakup_PrzyjetoOdebrano;
                    }
                    else if (Ustawienia.StatusDokumentuZak == EStatusDokumentuZak.O_Odlozony)
                    {
                        fZ.Dane.StatusDokumentu = statusyDD.Zakup_OdlozoneOdebranie;
                    }
                    else if (Ustawienia.StatusDokumentuZak == EStatusDokumentuZak.B_Blokada)
                    {
                        fZ.Dane.StatusDokumentu = statusyDD.Zakup_BezPrzyjecia;
                    }
                    break;
                // Purchase invoice without KSeF handling: the dates, seller, external number and
                // status mapping are the same as in the Invoice branch above.
                case EDocumentType.PurchaseInvoice:
                    obj = UtworzDokument(ETypDokumentu_HandloMag.HM_FakturaZakupu) as IDokumentZakupu;
                    IDokumentZakupu fZW = obj as IDokumentZakupu;
                    fZW.Dane.PodmiotSprzedawca(podmiot);
                    fZW.Dane.DataWydaniaWystawienia = eDocument.CreationDateField;
                    fZW.Dane.DataWprowadzenia = eDocument.CreationDateField;
                    fZW.Dane.DataSprzedazy = eDocument.CreationDateField;
                    // The delivery date overrides the sale date and also sets the warehouse date,
                    // as in the Invoice branch.
                    if (eDocument.DeliveryDateField != null)
                    {
                        fZW.Dane.DataSprzedazy = (DateTime)eDocument.DeliveryDateField;
                        fZW.Dane.DataMagazynowa = (DateTime)eDocument.DeliveryDateField;
                    }
                    fZW.Dane.NumerZewnetrzny = PodajNumerEDocument(eDocument);
                    // Same StatusDokumentuZak mapping as for Invoice, so one setting controls both
                    // purchase invoice kinds.
                    if (Ustawienia.StatusDokumentuZak == EStatusDokumentuZak.P_Przyjety)
                    {
                        fZW.Dane.StatusDokumentu = statusyDD.Zakup_PrzyjetoOdebrano;
                    }
                    else if (Ustawienia.StatusDokumentuZak == EStatusDokumentuZak.O_Odlozony)
                    {
                        fZW.Dane.StatusDokumentu = statusyDD.Zakup_OdlozoneOdebranie;
                    }
                    else if (Ustawienia.StatusDokumentuZak == EStatusDokumentuZak.B_Blokada)
                    {
                        fZW.Dane.StatusDokumentu = statusyDD.Zakup_BezPrzyjecia;
                    }
                    break;
                // External receipt branch. Here the delivery date replaces the issue date instead
                // of the sale date, and no warehouse date is written.
                case EDocumentType.DispatchNote:
                    obj = UtworzDokument(ETypDokumentu_HandloMag.HM_PrzyjecieZewnetrzne) as IPrzyjecieZewnetrzne;
                    (obj as IPrzyjecieZewnetrzne).Dane.PodmiotSprzedawca(podmiot);
                    (obj as IPrzyjecieZewnetrzne).Dane.DataWydaniaWystawienia = eDocument.CreationDateField;
                    (obj as IPrzyjecieZewnetrzne).Dane.DataWprowadzenia = eDocument.CreationDateField;
                    // Example: created on the 10th and delivered on the 8th gives an issue date of
                    // the 8th and an entry date of the 10th.
                    if (eDocument.DeliveryDateField != null)
                        (obj as IPrzyjecieZewnetrzne).Dane.DataWydaniaWystawienia = (DateTime)eDocument.DeliveryDateField;
                    (obj as IPrzyjecieZewnetrzne).Dane.NumerZewnetrzny = PodajNumerEDocument(eDocument);
                    // Maps the same purchase setting onto receipt statuses: P_Przyjety gives
                    // Przychod_PrzyjetyTowar, O_Odlozony gives Przychod_Odlozony and B_Blokada
                    // gives Przychod_Uniewazniony.
                    if (Ustawienia.StatusDokumentuZak == EStatusDokumentuZak.P_Przyjety)
                        (obj as IPrzyjecieZewnetrzne).Dane.StatusDokumentu = statusyDD.Przychod_PrzyjetyTowar;
                    else if (Ustawienia.StatusDokumentuZak == EStatusDokumentuZak.O_Odlozony)
                        (obj as IPrzyjecieZewnetrzne).Dane.StatusDokumentu = statusyDD.Przychod_Odlozony;
                    else if (Ustawienia.StatusDokumentuZak == EStatusDokumentuZak.B_Blokada)
                        (obj as IPrzyjecieZewnetrzne).Dane.StatusDokumentu = statusyDD.Przychod_Uniewazniony;
                    break;
                // Order to a supplier: the counterparty goes into Dane.Podmiot directly, and no
                // status is assigned in this branch.
                case EDocumentType.PurchaseOrder:
                    obj = UtworzDokument(ETypDokumentu_HandloMag.HM_ZamowienieDoDostawcy) as IZamowienieDoDostawcy;
                    IZamowienieDoDostawcy zZD = obj as IZamowienieDoDostawcy;
                    zZD.Dane.Podmiot = podmiot;
                    // The payer is written only when one was passed and the document reports
                    // through CzyPosiadaPlatnika that it has a payer; the Aktualny form of the
                    // payer is stored.
                    if (platnik != null && zZD.Dane.CzyPosiadaPlatnika())
                        zZD.Dane.Platnik = platnik.Aktualny;
                    zZD.Dane.DataWydaniaWystawienia = eDocument.CreationDateField;
                    zZD.Dane.DataWprowadzenia = eDocument.CreationDateField;
                    // As with the dispatch note, the delivery date overrides the issue date, not a
                    // sale date.
                    if (eDocument.DeliveryDateField != null)
                        zZD.Dane.DataWydaniaWystawienia = (DateTime)eDocument.DeliveryDateField;
                    zZD.Dane.NumerZewnetrzny = PodajNumerEDocument(eDocument);
                    break;
                // Both receipt kinds share one branch; FiscalReceipt picks the margin variant of
                // the sales bill and Receipt picks the ordinary one.
                case EDocumentType.Receipt:
                case EDocumentType.FiscalReceipt:
                    // marza drives three later choices: the document kind, the skipping of the
                    // fiscalization flag and the setting of the margin procedure.
                    bool marza = eDocument.Type == EDocumentType.FiscalReceipt;
                    obj = UtworzDokument(marza ? ETypDokumentu_HandloMag.FM_RachunekSprzedazyMarza : ETypDokumentu_HandloMag.HM_RachunekSprzedazy) as IDokumentSprzedazy;
                    IDokumentSprzedazy fS = obj as IDokumentSprzedazy;
                    // Buyer side of a sale: podmiot is the buyer, and the payer is written only
                    // when platnik is not null.
                    fS.Dane.PodmiotNabywca(podmiot);
                    if (platnik != null)
                        fS.Dane.Platnik = platnik.Aktualny;
                    // Only entry, sale and warehouse dates are written in this branch; the issue
                    // date and the external number are not set here.
                    fS.Dane.DataWprowadzenia = eDocument.CreationDateField;
                    fS.Dane.DataSprzedazy = eDocument.CreationDateField;
                    if (eDocument.DeliveryDateField != null){
                        fS.Dane.DataSprzedazy = (DateTime)eDocument.DeliveryDateField;
                        fS.Dane.DataMagazynowa = (DateTime)eDocument.DeliveryDateField;
                    }
                    // A margin document is never given the fiscalization value. When the option is
                    // on, a warning is reported instead; with Worker null, the ?. operator skips
                    // the report silently.
                    if (Ustawienia.OznaczJakoZafiskalizowane && marza)
                    {
                        Worker?.ReportProgress(0, new WiadomoscLoga("Faktura VAT marża nie może być oznaczona jako zafiskalizowana - opcja pominięta", ERodzajInfo.Ostrzezenie));
                    }
                    else if (Ustawienia.OznaczJakoZafiskalizowane)
                    {
                        // Writes 0x1 into StatusFiskalizacji only for the non-margin receipt, when
                        // OznaczJakoZafiskalizowane is on.
                        fS.Dane.StatusFiskalizacji = 0x1;
                    }
                    if (marza)
                    {
                        // MarginProcedureType from the incoming document is first converted into
                        // the Moria procedure kind, then applied to the sales document.
                        UstawRodzajProceduryMarzy(fS as IDokumentSprzedazy, KonwertujRodzajProceduryMarzy(eDocument.MarginProcedureType));
                    }
                    // Sales status mapping: each of the five StatusDokumentuSp values selects one
                    // Sprzedaz_ status; any other value leaves the status unchanged.
                    if (Ustawienia.StatusDokumentuSp == EStatusDokumentuSp.W_Wydany)
                    {
                        fS.Dane.StatusDokumentu = statusyDD.Sprzedaz_WydanoWykonano;
                    }
                    else if (Ustawienia.StatusDokumentuSp == EStatusDokumentuSp.R_PelnaRezerwacjaDostaw)
                    {
                        fS.Dane.StatusDokumentu = statusyDD.Sprzedaz_RezerwowaneDostawy;
                    }
                    else if (Ustawienia.StatusDokumentuSp == EStatusDokumentuSp.C_CzesciowaRezerwacjaDostaw)
                    {
                        fS.Dane.StatusDokumentu = statusyDD.Sprzedaz_CzesciowaRezerwacjaDostawy;
                    }
                    else if (Ustawienia.StatusDokumentuSp == EStatusDokumentuSp.O_Odlozony)
                    {
                        fS.Dane.StatusDokumentu = statusyDD.Sprzedaz_OdlozoneWykonanie;
                    }
                    else if (Ustawienia.StatusDokumentuSp == EStatusDokumentuSp.B_Blokada)
                    {
                        fS.Dane.StatusDokumentu = statusyDD.Sprzedaz_BezWydania;
                    }                    
                    break;
                // Order from a customer. The delivery date overrides the issue date, while the
                // sale date stays on the creation date.
                case EDocumentType.OrderCustomerResponse:
                    obj = UtworzDokument(ETypDokumentu_HandloMag.HM_ZamowienieOdKlienta) as IZamowienieOdKlienta;
                    (obj as IZamowienieOdKlienta).Dane.PodmiotNabywca(podmiot);
                    if (platnik != null)
                        (obj as IZamowienieOdKlienta).Dane.Platnik = platnik.Aktualny;
                    (obj as IZamowienieOdKlienta).Dane.DataWydaniaWystawienia = eDocument.CreationDateField;
                    (obj as IZamowienieOdKlienta).Dane.DataWprowadzenia = eDocument.CreationDateField;
                    (obj as IZamowienieOdKlienta).Dane.DataSprzedazy = eDocument.CreationDateField;
                    if (eDocument.DeliveryDateField != null)
                        (obj as IZamowienieOdKlienta).Dane.DataWydaniaWystawienia = (DateTime)eDocument.DeliveryDateField;
                    (obj as IZamowienieOdKlienta).Dane.NumerZewnetrzny = PodajNumerEDocument(eDocument);
                    // Customer-order status mapping from StatusDokumentuZk: six values, with
                    // Z_Zrealizowane mapped to ZamowienieOdKlienta_Zamkniete and A_Anulowane to
                    // ZamowienieOdKlienta_Anulowane. Unmatched values leave the default status.
                    if (Ustawienia.StatusDokumentuZk == EStatusDokumentuZk.B_BezRezerwacji)
                    {
                        (obj as IZamowienieOdKlienta).Dane.StatusDokumentu = statusyDD.ZamowienieOdKlienta_BezRezerwacji;
                    }
                    else if (Ustawienia.StatusDokumentuZk == EStatusDokumentuZk.R_PelnaRezerwacjaDostaw)
                    {
                        (obj as IZamowienieOdKlienta).Dane.StatusDokumentu = statusyDD.ZamowienieOdKlienta_RezerwacjaDostawy;
                    }
                    else if (Ustawienia.StatusDokumentuZk == EStatusDokumentuZk.C_CzesciowaRezerwacjaDostaw)
                    {
                        (obj as IZamowienieOdKlienta).Dane.StatusDokumentu = statusyDD.ZamowienieOdKlienta_CzesciowaRezerwacjaDostawy;
                    }
                    else if (Ustawienia.StatusDokumentuZk == EStatusDokumentuZk.S_RezerwacjaStanu)
                    {
                        (obj as IZamowienieOdKlienta).Dane.StatusDokumentu = statusyDD.ZamowienieOdKlienta_RezerwacjaStanu;
                    }
                    else if (Ustawienia.StatusDokumentuZk == EStatusDokumentuZk.Z_Zrealizowane)
                    {
                        (obj as IZamowienieOdKlienta).Dane.StatusDokumentu = statusyDD.ZamowienieOdKlienta_Zamkniete;
                    }
                    else if (Ustawienia.StatusDokumentuZk == EStatusDokumentuZk.A_Anulowane)
                    {
                        (obj as IZamowienieOdKlienta).Dane.StatusDokumentu = statusyDD.ZamowienieOdKlienta_Anulowane;
                    }                    
                    break;
                // Order branch: the presence of a Buyer decides the document kind, a sales invoice
                // with buyer and payer or a paragon with no counterparty.
                case EDocumentType.Order:
                    // Only the presence of eDocument.Buyer is tested; the buyer written to the
                    // invoice is the podmiot argument, not a value read from Buyer.
                    if (eDocument.Buyer != null)
                    {
                        obj = UtworzDokument(ETypDokumentu_HandloMag.HM_FakturaSprzedazy) as IDokumentSprzedazy;
                        (obj as IDokumentSprzedazy).Dane.PodmiotNabywca(podmiot);
                        if (platnik != null)
                            (obj as IDokumentSprzedazy).Dane.Platnik = platnik.Aktualny;
                        (obj as IDokumentSprzedazy).Dane.DataWydaniaWystawienia = eDocument.CreationDateField;
                        (obj as IDokumentSprzedazy).Dane.DataWprowadzenia = eDocument.CreationDateField;
                        (obj as IDokumentSprzedazy).Dane.DataSprzedazy = eDocument.CreationDateField;
                    }
                    else
                    {
                        // The paragon path never uses podmiot or platnik, so both may be null for
                        // an order without a Buyer.
                        obj = UtworzDokument(ETypDokumentu_HandloMag.HM_Paragon) as IDokumentSprzedazy;
                        (obj as IDokumentSprzedazy).Dane.DataWydaniaWystawienia = eDocument.CreationDateField;
                        (obj as IDokumentSprzedazy).Dane.DataWprowadzenia = eDocument.CreationDateField;
                        (obj as IDokumentSprzedazy).Dane.DataSprzedazy = eDocument.CreationDateField;
                    }
                    // Shared by both paths: a delivery date replaces the sale date and sets the
                    // warehouse date.
                    if (eDocument.DeliveryDateField != null)
                    {
                        (obj as IDokumentSprzedazy).Dane.DataSprzedazy = (DateTime)eDocument.DeliveryDateField;
                        (obj as IDokumentSprzedazy).Dane.DataMagazynowa = (DateTime)eDocument.DeliveryDateField;
                    }
                    // No margin check here, so the fiscalization value is written for both the
                    // invoice and the paragon whenever the option is on.
                    if (Ustawienia.OznaczJakoZafiskalizowane)
                    {
                        (obj as IDokumentSprzedazy).Dane.StatusFiskalizacji = 0x1;
                    }
                    // Same StatusDokumentuSp to Sprzedaz_ mapping as the receipt branch.
                    if (Ustawienia.StatusDokumentuSp == EStatusDokumentuSp.W_Wydany)
                    {
                        (obj as IDokumentSprzedazy).Dane.StatusDokumentu = statusyDD.Sprzedaz_WydanoWykonano;
                    }
                    else if (Ustawienia.StatusDokumentuSp == EStatusDokumentuSp.R_PelnaRezerwacjaDostaw)
                    {
                        (obj as IDokumentSprzedazy).Dane.StatusDokumentu = statusyDD.Sprzedaz_RezerwowaneDostawy;
                    }
                    else if (Ustawienia.StatusDokumentuSp == EStatusDokumentuSp.C_CzesciowaRezerwacjaDostaw)
                    {
                        (obj as IDokumentSprzedazy).Dane.StatusDokumentu = statusyDD.Sprzedaz_CzesciowaRezerwacjaDostawy;
                    }
                    else if (Ustawienia.StatusDokumentuSp == EStatusDokumentuSp.O_Odlozony)
                    {
                        (obj as IDokumentSprzedazy).Dane.StatusDokumentu = statusyDD.Sprzedaz_OdlozoneWykonanie;
                    }
                    else if (Ustawienia.StatusDokumentuSp == EStatusDokumentuSp.B_Blokada)
                    {
                        (obj as IDokumentSprzedazy).Dane.StatusDokumentu = statusyDD.Sprzedaz_BezWydania;
                    }                    
                    break;
                // Sales order: created as HM_ZamowienieSprzedazy but handled through
                // IZamowienieOdKlienta, so that kind must implement the customer-order interface.
                case EDocumentType.SalesOrder:
                    obj = UtworzDokument(ETypDokumentu_HandloMag.HM_ZamowienieSprzedazy) as IZamowienieOdKlienta;
                    (obj as IZamowienieOdKlienta).Dane.PodmiotNabywca(podmiot);
                    if (platnik != null)
                        (obj as IZamowienieOdKlienta).Dane.Platnik = platnik.Aktualny;
                    (obj as IZamowienieOdKlienta).Dane.DataWydaniaWystawienia = eDocument.CreationDateField;
                    (obj as IZamowienieOdKlienta).Dane.DataWprowadzenia = eDocument.CreationDateField;
                    (obj as IZamowienieOdKlienta).Dane.DataSprzedazy = eDocument.CreationDateField;
                    // Here the delivery date goes to TerminRealizacji, and the issue and sale
                    // dates keep the creation date.
                    if (eDocument.DeliveryDateField != null)
                        (obj as IZamowienieOdKlienta).Dane.TerminRealizacji = (DateTime)eDocument.DeliveryDateField;
                    (obj as IZamowienieOdKlienta).Dane.NumerZewnetrzny = PodajNumerEDocument(eDocument);
                    // Same StatusDokumentuZk mapping as the customer-order branch above.
                    if (Ustawienia.StatusDokumentuZk == EStatusDokumentuZk.B_BezRezerwacji)
                    {
                        (obj as IZamowienieOdKlienta).Dane.StatusDokumentu = statusyDD.ZamowienieOdKlienta_BezRezerwacji;
                    }
                    else if (Ustawienia.StatusDokumentuZk == EStatusDokumentuZk.R_PelnaRezerwacjaDostaw)
                    {
                        (obj as IZamowienieOdKlienta).Dane.StatusDokumentu = statusyDD.ZamowienieOdKlienta_RezerwacjaDostawy;
                    }
                    else if (Ustawienia.StatusDokumentuZk == EStatusDokumentuZk.C_CzesciowaRezerwacjaDostaw)
                    {
                        (obj as IZamowienieOdKlienta).Dane.StatusDokumentu = statusyDD.ZamowienieOdKlienta_CzesciowaRezerwacjaDostawy;
                    }
                    else if (Ustawienia.StatusDokumentuZk == EStatusDokumentuZk.S_RezerwacjaStanu)
                    {
                        (obj as IZamowienieOdKlienta).Dane.StatusDokumentu = statusyDD.ZamowienieOdKlienta_RezerwacjaStanu;
                    }
                    else if (Ustawienia.StatusDokumentuZk == EStatusDokumentuZk.Z_Zrealizowane)
                    {
                        (obj as IZamowienieOdKlienta).Dane.StatusDokumentu = statusyDD.ZamowienieOdKlienta_Zamkniete;
                    }
                    else if (Ustawienia.StatusDokumentuZk == EStatusDokumentuZk.A_Anulowane)
                    {
                        (obj as IZamowienieOdKlienta).Dane.StatusDokumentu = statusyDD.ZamowienieOdKlienta_Anulowane;
                    }
                    break;
                // External issue (warehouse release to the buyer). The delivery date overrides the
                // issue date, as in the other warehouse branches.
                case EDocumentType.DocumentOPZ:
                    obj = UtworzDokument(ETypDokumentu_HandloMag.HM_WydanieZewnetrzne) as IWydanieZewnetrzne;
                    (obj as IWydanieZewnetrzne).Dane.PodmiotNabywca(podmiot);
                    if (platnik != null)
                        (obj as IWydanieZewnetrzne).Dane.Platnik = platnik.Aktualny;
                    (obj as IWydanieZewnetrzne).Dane.DataWydaniaWystawienia = eDocument.CreationDateField;
                    (obj as IWydanieZewnetrzne).Dane.DataWprowadzenia = eDocument.CreationDateField;
                    if (eDocument.DeliveryDateField != null)
                        (obj as IWydanieZewnetrzne).Dane.DataWydaniaWystawienia = (DateTime)eDocument.DeliveryDateField;
                    (obj as IWydanieZewnetrzne).Dane.NumerZewnetrzny = PodajNumerEDocument(eDocument);
                    // Sales setting mapped onto issue statuses: W_Wydany gives
                    // Rozchod_WydanyTowar, and B_Blokada gives Rozchod_Uniewazniony.
                    if (Ustawienia.StatusDokumentuSp == EStatusDokumentuSp.W_Wydany)
                    {
                        (obj as IWydanieZewnetrzne).Dane.StatusDokumentu = statusyDD.Rozchod_WydanyTowar;
                    }
                    else if (Ustawienia.StatusDokumentuSp == EStatusDokumentuSp.R_PelnaRezerwacjaDostaw)
                    {
                        (obj as IWydanieZewnetrzne).Dane.StatusDokumentu = statusyDD.Rozchod_RezerwowaneDostawy;
                    }
                    else if (Ustawienia.StatusDokumentuSp == EStatusDokumentuSp.C_CzesciowaRezerwacjaDostaw)
                    {
                        (obj as IWydanieZewnetrzne).Dane.StatusDokumentu = statusyDD.Rozchod_CzesciowaRezerwacjaDostawy;
                    }
                    else if (Ustawienia.StatusDokumentuSp == EStatusDokumentuSp.O_Odlozony)
                    {
                        (obj as IWydanieZewnetrzne).Dane.StatusDokumentu = statusyDD.Rozchod_Odlozony;
                    }
                    else if (Ustawienia.StatusDokumentuSp == EStatusDokumentuSp.B_Blokada)
                    {
                        (obj as IWydanieZewnetrzne).Dane.StatusDokumentu = statusyDD.Rozchod_Uniewazniony;
                    }
                    break;
                // Internal receipt: created as HM_PrzyjecieWewnetrzne and handled through
                // IPrzychodWewnetrzny. Only the entry date is copied, and no delivery date is
                // used.
                case EDocumentType.IssueDocument:
                    obj = UtworzDokument(ETypDokumentu_HandloMag.HM_PrzyjecieWewnetrzne) as IPrzychodWewnetrzny;
                    (obj as IPrzychodWewnetrzny).Dane.Podmiot = podmiot;
                    (obj as IPrzychodWewnetrzny).Dane.DataWprowadzenia = eDocument.CreationDateField;
                    (obj as IPrzychodWewnetrzny).Dane.NumerZewnetrzny = PodajNumerEDocument(eDocument);
                    // Although this is a receipt, the status comes from the sales setting
                    // StatusDokumentuSp. W_Wydany, R_PelnaRezerwacjaDostaw and
                    // C_CzesciowaRezerwacjaDostaw all give Przychod_PrzyjetyTowar, while
                    // O_Odlozony and B_Blokada both give Przychod_Odlozony.
                    if (Ustawienia.StatusDokumentuSp == EStatusDokumentuSp.W_Wydany)
                    {
                        (obj as IPrzychodWewnetrzny).Dane.StatusDokumentu = statusyDD.Przychod_PrzyjetyTowar;
                    }
                    else if (Ustawienia.StatusDokumentuSp == EStatusDokumentuSp.R_PelnaRezerwacjaDostaw)
                    {
                        (obj as IPrzychodWewnetrzny).Dane.StatusDokumentu = statusyDD.Przychod_PrzyjetyTowar;
                    }
                    else if (Ustawienia.StatusDokumentuSp == EStatusDokumentuSp.C_CzesciowaRezerwacjaDostaw)
                    {
                        (obj as IPrzychodWewnetrzny).Dane.StatusDokumentu = statusyDD.Przychod_PrzyjetyTowar;
                    }
                    else if (Ustawienia.StatusDokumentuSp == EStatusDokumentuSp.O_Odlozony)
                    {
                        (obj as IPrzychodWewnetrzny).Dane.StatusDokumentu = statusyDD.Przychod_Odlozony;
                    }
                    else if (Ustawienia.StatusDokumentuSp == EStatusDokumentuSp.B_Blokada)
                    {
                        (obj as IPrzychodWewnetrzny).Dane.StatusDokumentu = statusyDD.Przychod_Odlozony;
                    }
                    break;
                // Internal issue: same shape as the internal receipt, with only the entry date
                // copied and the counterparty set through Dane.Podmiot.
                case EDocumentType.InternalIssueDocument:
                    obj = UtworzDokument(ETypDokumentu_HandloMag.HM_RozchodWewnetrzny) as IRozchodWewnetrzny;
                    (obj as IRozchodWewnetrzny).Dane.Podmiot = podmiot;
                    (obj as IRozchodWewnetrzny).Dane.DataWprowadzenia = eDocument.CreationDateField;
                    (obj as IRozchodWewnetrzny).Dane.NumerZewnetrzny = PodajNumerEDocument(eDocument);
                    // Mapped like DocumentOPZ except that B_Blokada gives Rozchod_Odlozony here
                    // rather than Rozchod_Uniewazniony.
                    if (Ustawienia.StatusDokumentuSp == EStatusDokumentuSp.W_Wydany)
                    {
                        (obj as IRozchodWewnetrzny).Dane.StatusDokumentu = statusyDD.Rozchod_WydanyTowar;
                    }
                    else if (Ustawienia.StatusDokumentuSp == EStatusDokumentuSp.R_PelnaRezerwacjaDostaw)
                    {
                        (obj as IRozchodWewnetrzny).Dane.StatusDokumentu = statusyDD.Rozchod_RezerwowaneDostawy;
                    }
                    else if (Ustawienia.StatusDokumentuSp == EStatusDokumentuSp.C_CzesciowaRezerwacjaDostaw)
                    {
                        (obj as IRozchodWewnetrzny).Dane.StatusDokumentu = statusyDD.Rozchod_CzesciowaRezerwacjaDostawy;
                    }
                    else if (Ustawienia.StatusDokumentuSp == EStatusDokumentuSp.O_Odlozony)
                    {
                        (obj as IRozchodWewnetrzny).Dane.StatusDokumentu = statusyDD.Rozchod_Odlozony;
                    }
                    else if (Ustawienia.StatusDokumentuSp == EStatusDokumentuSp.B_Blokada)
                    {
                        (obj as IRozchodWewnetrzny).Dane.StatusDokumentu = statusyDD.Rozchod_Odlozony;
                    }
                    break;
                // KSeF sales invoice: no Podmiot is assigned. The counterparty is identified only
                // by the buyer's tax ID, and only the entry date is copied.
                case EDocumentType.KSeFInvoice:
                    obj = UtworzDokument(ETypDokumentu_HandloMag.HM_FakturaSprzedazyKSeF) as IDokumentSprzedazy;
                    IDokumentSprzedazy fS_KSeF = obj as IDokumentSprzedazy;
                    // With no Buyer, the ?. operator yields null and IdentyfikatorKontrahenta is
                    // set to null.
                    fS_KSeF.Dane.IdentyfikatorKontrahenta = eDocument.Buyer?.TaxID;
                    fS_KSeF.Dane.DataWprowadzenia = eDocument.CreationDateField;
                    fS_KSeF.Dane.NumerZewnetrzny = PodajNumerEDocument(eDocument);
                    // As in the Order branch, the fiscalization value is written whenever the
                    // option is on, with no margin check.
                    if (Ustawienia.OznaczJakoZafiskalizowane)
                    {
                        fS_KSeF.Dane.StatusFiskalizacji = 0x1;
                    }
                    // Same StatusDokumentuSp to Sprzedaz_ mapping as the other sales branches.
                    if (Ustawienia.StatusDokumentuSp == EStatusDokumentuSp.W_Wydany)
                    {
                        fS_KSeF.Dane.StatusDokumentu = statusyDD.Sprzedaz_WydanoWykonano;
                    }
                    else if (Ustawienia.StatusDokumentuSp == EStatusDokumentuSp.R_PelnaRezerwacjaDostaw)
                    {
                        fS_KSeF.Dane.StatusDokumentu = statusyDD.Sprzedaz_RezerwowaneDostawy;
                    }
                    else if (Ustawienia.StatusDokumentuSp == EStatusDokumentuSp.C_CzesciowaRezerwacjaDostaw)
                    {
                        fS_KSeF.Dane.StatusDokumentu = statusyDD.Sprzedaz_CzesciowaRezerwacjaDostawy;
                    }
                    else if (Ustawienia.StatusDokumentuSp == EStatusDokumentuSp.O_Odlozony)
                    {
                        fS_KSeF.Dane.StatusDokumentu = statusyDD.Sprzedaz_OdlozoneWykonanie;
                    }
                    else if (Ustawienia.StatusDokumentuSp == EStatusDokumentuSp.B_Blokada)
                    {
                        fS_KSeF.Dane.StatusDokumentu = statusyDD.Sprzedaz_BezWydania;
                    }
                    break;
                // Any EDocumentType without a case above ends here, so the method returns only for
                // the listed types.
                default:
                    throw new Exception($"Nieobsługiwany typ dokumentu");
            }
            // The caller receives the document as object and must cast it to the interface used by
            // the branch that built it.
            return obj;
        }
    }
}
