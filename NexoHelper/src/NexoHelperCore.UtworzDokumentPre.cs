/*
 * Builds a new, unsaved ERP document from an imported PreDokument and fills its counterparty,
 * payer, dates, external number and status. The kind of document depends on
 * preDokument.TypDokumentu. Each case asks the UtworzDokument overload that takes only a type for
 * an empty document, casts it to the interface for that kind (purchase, receipt, order to
 * supplier, sale, customer order or issue) and copies values onto its Dane. Statuses come from the
 * shared Ustawienia settings and map onto statusyDD values, with separate settings for purchases,
 * sales and customer orders. The result is returned as object, so callers must cast it back to the
 * matching interface, and a type with no case throws.
 */
using zenrilor.PreEncjeERP;
using InsERT.Moria.API;
using InsERT.Moria.ModelDanych;
using InsERT.Moria.Sfera;
using Microsoft.Data.SqlClient;
using InsERT.Moria.Dokumenty;
using InsERT.Moria.Dokumenty.Logistyka;
using InsERT.Mox.Core;
using InsERT.Mox.ObiektyBiznesowe;

namespace NexoHelper
{
    public static partial class NexoHelperCore
    {
        /// <summary>
        /// podmiot becomes the seller or buyer, depending on the kind. platnik goes to
        /// UstawPlatnika for FVZ, FVZ_Paragon, FSzal, FVZ_Bezp, ZK, ZK_BezEPozycji, WZ and
        /// WZ_Szybki, and for ZD only when the document has a payer. The PZ-family cases,
        /// WZ_Paragon and FVZ_Anonim ignore platnik, and FVZ_Anonim ignores podmiot too.
        /// </summary>
        private static object UtworzDokument(PreDokument preDokument, Podmiot podmiot, Podmiot platnik)
        {
            // Every case assigns _d before its break and the default throws, so _d is definitely
            // assigned when it reaches the return at the end.
            object _d;
            // TypDokumentu is nullable. A null value matches no case label, so it falls to the
            // default branch and throws the same exception as an unknown type.
            switch (preDokument.TypDokumentu)
            {
                // RR and PZ_BezFakturyIFZ share one branch, and it is the only branch that also
                // copies KSeF data onto the document.
                case ETypDokumentu_HandloMag.PZ_BezFakturyIFZ:
                case ETypDokumentu_HandloMag.RR:
                    {
                        // The overload gets the matched type. The as cast gives null if the
                        // returned object does not implement IDokumentZakupu, and in that case the
                        // first use of d.Dane throws NullReferenceException.
                        var d = UtworzDokument(
                           preDokument.TypDokumentu ?? ETypDokumentu_HandloMag.PZ) as IDokumentZakupu;

                        // For purchases the counterparty is set as the seller through
                        // PodmiotSprzedawca, not by assigning Dane.Podmiot directly.
                        d.Dane.PodmiotSprzedawca(podmiot);
                        d.Dane.DataWydaniaWystawienia = preDokument.DataUtworzenia;
                        // The entry date prefers the date the document was received, and falls
                        // back to the creation date when DataOtrzymania is null.
                        d.Dane.DataWprowadzenia = preDokument.DataOtrzymania ?? preDokument.DataUtworzenia;
                        // The sale date starts as the creation date and is replaced just below
                        // when a delivery date exists.
                        d.Dane.DataSprzedazy = preDokument.DataUtworzenia;
                        // With DataUtworzenia on day 3 and DataDostawy on day 5, the issue date
                        // stays day 3 while the sale and warehouse dates both become day 5. With
                        // no DataDostawy, DataMagazynowa is not assigned here at all.
                        if (preDokument.DataDostawy != null)
                        {
                            d.Dane.DataSprzedazy = preDokument.DataDostawy.Value;
                            d.Dane.DataMagazynowa = preDokument.DataDostawy.Value;
                        }
                        // PodajNumer from the pre-document becomes the document's external number,
                        // kept apart from the number the ERP assigns.
                        d.Dane.NumerZewnetrzny = preDokument.PodajNumer;
                        // Set KSeF ID if available
                        if (!string.IsNullOrWhiteSpace(preDokument.KSeF_ID))
                        {
                            // A null, empty or whitespace-only KSeF_ID skips both the KSeF number
                            // and the KSeF date.
                            try
                            {
                                // The KSeF number goes through the document's e-invoice import
                                // service rather than a plain field on Dane.
                                d.ObslugaImportuEFaktur.UstawNumerKsefRecznie(preDokument.KSeF_ID);
                            }
                            catch (Exception ex)
                            {
                                // Any failure is rethrown as a plain Exception with a Polish
                                // prefix. Only the original message is kept, not its type, stack
                                // trace or inner exception.
                                throw new Exception($"Błąd podczas ustawiania numeru KSeF: {ex.Message}");
                            }

                            // The KSeF-assigned issue date is considered only inside the KSeF_ID
                            // branch, so a date without an ID is ignored.
                            if (preDokument.KSeF_Data != null)
                            {
                                try
                                {
                                    // A failure setting this date is rewrapped the same way as a
                                    // failure setting the number, so callers see one exception
                                    // type for both.
                                    d.Dane.DataWystawieniaNadanaPrzezKSEF = preDokument.KSeF_Data.Value;
                                }
                                catch (Exception ex)
                                {
                                    throw new Exception($"Błąd podczas ustawiania daty nadania przez KSeF: {ex.Message}");
                                }
                            }
                        }

                        // Maps the purchase status setting onto purchase status values: P gives
                        // received, O gives deferred receipt, B gives no receipt. Any other
                        // setting value leaves StatusDokumentu at whatever the new document
                        // started with.
                        switch (Ustawienia.StatusDokumentuZak)
                        {
                            case EStatusDokumentuZak.P_Przyjety:
                                d.Dane.StatusDokumentu = statusyDD.Zakup_PrzyjetoOdebrano;
                                break;
                            case EStatusDokumentuZak.O_Odlozony:
                                d.Dane.StatusDokumentu = statusyDD.Zakup_OdlozoneOdebranie;
                                break;
                            case EStatusDokumentuZak.B_Blokada:
                                d.Dane.StatusDokumentu = statusyDD.Zakup_BezPrzyjecia;
                                break;
                        }

                        _d = d;
                        break;
                    }
                // Plain PZ runs the same steps as the RR branch above, minus the KSeF handling, so
                // KSeF fields on the pre-document are ignored here.
                case ETypDokumentu_HandloMag.PZ:
                    {
                        var d = UtworzDokument(
                            preDokument.TypDokumentu ?? ETypDokumentu_HandloMag.PZ) as IDokumentZakupu;

                        d.Dane.PodmiotSprzedawca(podmiot);
                        d.Dane.DataWydaniaWystawienia = preDokument.DataUtworzenia;

                        d.Dane.DataWprowadzenia = preDokument.DataOtrzymania ?? preDokument.DataUtworzenia;
                        d.Dane.DataSprzedazy = preDokument.DataUtworzenia;
                        if (preDokument.DataDostawy != null)
                        {
                            d.Dane.DataSprzedazy = preDokument.DataDostawy.Value;
                            d.Dane.DataMagazynowa = preDokument.DataDostawy.Value;
                        }
                        d.Dane.NumerZewnetrzny = preDokument.PodajNumer;

                        switch (Ustawienia.StatusDokumentuZak)
                        {
                            case EStatusDokumentuZak.P_Przyjety:
                                d.Dane.StatusDokumentu = statusyDD.Zakup_PrzyjetoOdebrano;
                                break;
                            case EStatusDokumentuZak.O_Odlozony:
                                d.Dane.StatusDokumentu = statusyDD.Zakup_OdlozoneOdebranie;
                                break;
                            case EStatusDokumentuZak.B_Blokada:
                                d.Dane.StatusDokumentu = statusyDD.Zakup_BezPrzyjecia;
                                break;
                        }

                        _d = d;
                        break;
                    }
                // PZ_Paragon creates an IPrzyjecieZewnetrzne. It uses .Value because the switch
                // has already matched a non-null type.
                case ETypDokumentu_HandloMag.PZ_Paragon:
                    {
                        var d = UtworzDokument(
                            preDokument.TypDokumentu.Value) as IPrzyjecieZewnetrzne;

                        d.Dane.PodmiotSprzedawca(podmiot);
                        d.Dane.DataWydaniaWystawienia = preDokument.DataUtworzenia;

                        // Unlike the IDokumentZakupu cases, the entry date here is always the
                        // creation date, and DataOtrzymania is not read.
                        d.Dane.DataWprowadzenia = preDokument.DataUtworzenia;
                        // Here a delivery date replaces the issue date. No sale or warehouse date
                        // is set for receipts.
                        if (preDokument.DataDostawy != null)
                        {
                            d.Dane.DataWydaniaWystawienia = preDokument.DataDostawy.Value;
                        }
                        d.Dane.NumerZewnetrzny = preDokument.PodajNumer;

                        // The same purchase setting maps to receipt statuses instead: P gives
                        // goods received, O gives deferred, and B gives the Przychod_Uniewazniony
                        // status.
                        switch (Ustawienia.StatusDokumentuZak)
                        {
                            case EStatusDokumentuZak.P_Przyjety:
                                d.Dane.StatusDokumentu = statusyDD.Przychod_PrzyjetyTowar;
                                break;
                            case EStatusDokumentuZak.O_Odlozony:
                                d.Dane.StatusDokumentu = statusyDD.Przychod_Odlozony;
                                break;
                            case EStatusDokumentuZak.B_Blokada:
                                d.Dane.StatusDokumentu = statusyDD.Przychod_Uniewazniony;
                                break;
                        }

                        _d = d;
                        break;
                    }
                // PZ_Szybki repeats the PZ_Paragon steps exactly, including the receipt-status
                // mapping.
                case ETypDokumentu_HandloMag.PZ_Szybki:
                    {
                        var d = UtworzDokument(
                            preDokument.TypDokumentu.Value) as IPrzyjecieZewnetrzne;

                        d.Dane.PodmiotSprzedawca(podmiot);
                        d.Dane.DataWydaniaWystawienia = preDokument.DataUtworzenia;

                        d.Dane.DataWprowadzenia = preDokument.DataUtworzenia;
                        if (preDokument.DataDostawy != null)
                        {
                            d.Dane.DataWydaniaWystawienia = preDokument.DataDostawy.Value;
                        }
                        d.Dane.NumerZewnetrzny = preDokument.PodajNumer;

                        switch (Ustawienia.StatusDokumentuZak)
                        {
                            case EStatusDokumentuZak.P_Przyjety:
                                d.Dane.StatusDokumentu = statusyDD.Przychod_PrzyjetyTowar;
                                break;
                            case EStatusDokumentuZak.O_Odlozony:
                                d.Dane.StatusDokumentu = statusyDD.Przychod_Odlozony;
                                break;
                            case EStatusDokumentuZak.B_Blokada:
                                d.Dane.StatusDokumentu = statusyDD.Przychod_Uniewazniony;
                                break;
                        }

                        _d = d;
                        break;
                    }
                // ZD builds an order to a supplier. It sets no status, so the new document keeps
                // its initial status whatever Ustawienia holds.
                case ETypDokumentu_HandloMag.ZD:
                    {
                        var d = UtworzDokument(
                            preDokument.TypDokumentu.Value) as IZamowienieDoDostawcy;

                        // The counterparty is assigned straight to Dane.Podmiot, with no seller or
                        // buyer helper.
                        d.Dane.Podmiot = podmiot;
                        // The payer is set only when the document reports it has one. Otherwise
                        // platnik is ignored.
                        if (d.Dane.CzyPosiadaPlatnika())
                        {
                            UstawPlatnika(d.Dane, platnik);
                        }
                        d.Dane.DataWydaniaWystawienia = preDokument.DataUtworzenia;
                        d.Dane.DataWprowadzenia = preDokument.DataUtworzenia;
                        if (preDokument.DataDostawy != null)
                        {
                            // The delivery date, when present, overrides the issue date set two
                            // lines above.
                            d.Dane.DataWydaniaWystawienia = preDokument.DataDostawy.Value;
                        }
                        d.Dane.NumerZewnetrzny = preDokument.PodajNumer;


                        // The completion deadline comes from the pre-document's own
                        // TerminRealizacji, not from DataDostawy.
                        if (preDokument.TerminRealizacji != null)
                        {
                            d.Dane.TerminRealizacji = preDokument.TerminRealizacji.Value;
                        }

                        _d = d;
                        break;
                    }
                // FVZ, FVZ_Paragon and FSzal share one sales branch. Only FVZ_Paragon gets the
                // margin-procedure step and is barred from the fiscalized mark.
                case ETypDokumentu_HandloMag.FVZ:
                case ETypDokumentu_HandloMag.FVZ_Paragon:
                case ETypDokumentu_HandloMag.FSzal:
                    {
                        // Tworzenie dokumentu
                        var d = UtworzDokument(
                            preDokument.TypDokumentu.Value) as IDokumentSprzedazy;

                        // Ustawianie podstawowych danych
                        d.Dane.PodmiotNabywca(podmiot);
                        // Unlike ZD, the payer is always passed on here, with no
                        // CzyPosiadaPlatnika check first.
                        UstawPlatnika(d.Dane, platnik);

                        // This branch sets neither DataWydaniaWystawienia nor NumerZewnetrzny, so
                        // both keep the values the new document was created with.
                        d.Dane.DataWprowadzenia = preDokument.DataUtworzenia;
                        d.Dane.DataSprzedazy = preDokument.DataUtworzenia;
                        if (preDokument.DataDostawy != null)
                        {
                            d.Dane.DataSprzedazy = preDokument.DataDostawy.Value;
                            d.Dane.DataMagazynowa = preDokument.DataDostawy.Value;
                        }

                        // Oznaczanie jako zafiskalizowane
                        if (Ustawienia.OznaczJakoZafiskalizowane && preDokument.TypDokumentu == ETypDokumentu_HandloMag.FVZ_Paragon)
                        {
                            // When the fiscalized option is on for FVZ_Paragon, the option is
                            // skipped and an Error entry is reported through Worker, if one is
                            // set. The document is still built. The message says a VAT margin
                            // invoice cannot be marked as fiscalized.
                            Worker?.ReportProgress(0, new WiadomoscLoga("Faktura VAT marża nie może być oznaczona jako zafiskalizowana - opcja pominięta", ERodzajInfo.Error));
                        }
                        else if (Ustawienia.OznaczJakoZafiskalizowane)
                        {
                            // StatusFiskalizacji is set only when the option is on and the type is
                            // FVZ or FSzal.
                            d.Dane.StatusFiskalizacji = 1;
                        }

                        // Ustawianie statusu dokumentu
                        switch (Ustawienia.StatusDokumentuSp)
                        {
                            // Maps the sales status setting onto sales status values: W gives
                            // issued, R gives full reservation, C gives partial reservation, O
                            // gives deferred and B gives no issue. An unlisted setting value
                            // leaves the initial status in place.
                            case EStatusDokumentuSp.W_Wydany:
                                d.Dane.StatusDokumentu = statusyDD.Sprzedaz_WydanoWykonano;
                                break;
                            case EStatusDokumentuSp.R_PelnaRezerwacjaDostaw:
                                d.Dane.StatusDokumentu = statusyDD.Sprzedaz_RezerwowaneDostawy;
                                break;
                            case EStatusDokumentuSp.C_CzesciowaRezerwacjaDostaw:
                                d.Dane.StatusDokumentu = statusyDD.Sprzedaz_CzesciowaRezerwacjaDostawy;
                                break;
                            case EStatusDokumentuSp.O_Odlozony:
                                d.Dane.StatusDokumentu = statusyDD.Sprzedaz_OdlozoneWykonanie;
                                break;
                            case EStatusDokumentuSp.B_Blokada:
                                d.Dane.StatusDokumentu = statusyDD.Sprzedaz_BezWydania;
                                break;
                        }

                        // The margin procedure is applied only for FVZ_Paragon, after the status,
                        // using the pre-document's RodzajProceduryMarzy.
                        if (preDokument.TypDokumentu == ETypDokumentu_HandloMag.FVZ_Paragon)
                        {
                            // Ustawianie procedury marży
                            UstawRodzajProceduryMarzy(d, preDokument.RodzajProceduryMarzy);
                        }

                        _d = d;
                        break;
                    }
                // FVZ_Bezp follows the FVZ steps, but it never sets an external number, and it
                // sets the fiscalized mark whenever the option is on.
                case ETypDokumentu_HandloMag.FVZ_Bezp:
                    {
                        var d = UtworzDokument(
                            preDokument.TypDokumentu.Value) as IDokumentSprzedazy;

                        d.Dane.PodmiotNabywca(podmiot);
                        UstawPlatnika(d.Dane, platnik);

                        d.Dane.DataWprowadzenia = preDokument.DataUtworzenia;
                        d.Dane.DataSprzedazy = preDokument.DataUtworzenia;
                        if (preDokument.DataDostawy != null)
                        {
                            // As in the other sales branches, a delivery date drives both the
                            // warehouse and sale dates, and the issue date is left untouched.
                            d.Dane.DataMagazynowa = preDokument.DataDostawy.Value;
                            d.Dane.DataSprzedazy = preDokument.DataDostawy.Value;
                        }
                        if (Ustawienia.OznaczJakoZafiskalizowane)
                        {
                            d.Dane.StatusFiskalizacji = 1;
                        }
                        // Uses the same sales-status mapping as the FVZ branch.
                        switch (Ustawienia.StatusDokumentuSp)
                        {
                            case EStatusDokumentuSp.W_Wydany:
                                d.Dane.StatusDokumentu = statusyDD.Sprzedaz_WydanoWykonano;
                                break;
                            case EStatusDokumentuSp.R_PelnaRezerwacjaDostaw:
                                d.Dane.StatusDokumentu = statusyDD.Sprzedaz_RezerwowaneDostawy;
                                break;
                            case EStatusDokumentuSp.C_CzesciowaRezerwacjaDostaw:
                                d.Dane.StatusDokumentu = statusyDD.Sprzedaz_CzesciowaRezerwacjaDostawy;
                                break;
                            case EStatusDokumentuSp.O_Odlozony:
                                d.Dane.StatusDokumentu = statusyDD.Sprzedaz_OdlozoneWykonanie;
                                break;
                            case EStatusDokumentuSp.B_Blokada:
                                d.Dane.StatusDokumentu = statusyDD.Sprzedaz_BezWydania;
                                break;
                        }

                        _d = d;
                        break;
                    }
                // ZK_BezEPozycji builds a customer order. Its status comes from the separate
                // StatusDokumentuZk setting.
                case ETypDokumentu_HandloMag.ZK_BezEPozycji:
                    {
                        var d = UtworzDokument(
                           preDokument.TypDokumentu.Value) as IZamowienieOdKlienta;

                        d.Dane.PodmiotNabywca(podmiot);
                        UstawPlatnika(d.Dane, platnik);

                        d.Dane.DataWydaniaWystawienia = preDokument.DataUtworzenia;
                        d.Dane.DataWprowadzenia = preDokument.DataUtworzenia;
                        d.Dane.DataSprzedazy = preDokument.DataUtworzenia;
                        if (preDokument.DataDostawy != null)
                        {
                            // In this customer-order variant a delivery date replaces the issue
                            // date. The sale date stays the creation date.
                            d.Dane.DataWydaniaWystawienia = preDokument.DataDostawy.Value;
                        }
                        d.Dane.NumerZewnetrzny = preDokument.PodajNumer;

                        // Six settings map onto customer-order statuses: no reservation, full or
                        // partial delivery reservation, stock reservation, closed (Z) and
                        // cancelled (A). Any other value leaves the initial status.
                        switch (Ustawienia.StatusDokumentuZk)
                        {
                            case EStatusDokumentuZk.B_BezRezerwacji:
                                d.Dane.StatusDokumentu = statusyDD.ZamowienieOdKlienta_BezRezerwacji;
                                break;
                            case EStatusDokumentuZk.R_PelnaRezerwacjaDostaw:
                                d.Dane.StatusDokumentu = statusyDD.ZamowienieOdKlienta_RezerwacjaDostawy;
                                break;
                            case EStatusDokumentuZk.C_CzesciowaRezerwacjaDostaw:
                                d.Dane.StatusDokumentu = statusyDD.ZamowienieOdKlienta_CzesciowaRezerwacjaDostawy;
                                break;
                            case EStatusDokumentuZk.S_RezerwacjaStanu:
                                d.Dane.StatusDokumentu = statusyDD.ZamowienieOdKlienta_RezerwacjaStanu;
                                break;
                            case EStatusDokumentuZk.Z_Zrealizowane:
                                d.Dane.StatusDokumentu = statusyDD.ZamowienieOdKlienta_Zamkniete;
                                break;
                            case EStatusDokumentuZk.A_Anulowane:
                                d.Dane.StatusDokumentu = statusyDD.ZamowienieOdKlienta_Anulowane;
                                break;
                        }

                        _d = d;
                        break;
                    }
                // ZK differs from ZK_BezEPozycji only in where the delivery date goes.
                case ETypDokumentu_HandloMag.ZK:
                    {
                        var d = UtworzDokument(
                           preDokument.TypDokumentu.Value) as IZamowienieOdKlienta;

                        d.Dane.PodmiotNabywca(podmiot);
                        UstawPlatnika(d.Dane, platnik);

                        d.Dane.DataWydaniaWystawienia = preDokument.DataUtworzenia;
                        d.Dane.DataWprowadzenia = preDokument.DataUtworzenia;
                        d.Dane.DataSprzedazy = preDokument.DataUtworzenia;
                        if (preDokument.DataDostawy != null)
                        {
                            // Here the delivery date becomes the completion deadline, and the
                            // issue date stays the creation date.
                            d.Dane.TerminRealizacji = preDokument.DataDostawy.Value;
                        }
                        d.Dane.NumerZewnetrzny = preDokument.PodajNumer;

                        switch (Ustawienia.StatusDokumentuZk)
                        {
                            case EStatusDokumentuZk.B_BezRezerwacji:
                                d.Dane.StatusDokumentu = statusyDD.ZamowienieOdKlienta_BezRezerwacji;
                                break;
                            case EStatusDokumentuZk.R_PelnaRezerwacjaDostaw:
                                d.Dane.StatusDokumentu = statusyDD.ZamowienieOdKlienta_RezerwacjaDostawy;
                                break;
                            case EStatusDokumentuZk.C_CzesciowaRezerwacjaDostaw:
                                d.Dane.StatusDokumentu = statusyDD.ZamowienieOdKlienta_CzesciowaRezerwacjaDostawy;
                                break;
                            case EStatusDokumentuZk.S_RezerwacjaStanu:
                                d.Dane.StatusDokumentu = statusyDD.ZamowienieOdKlienta_RezerwacjaStanu;
                                break;
                            case EStatusDokumentuZk.Z_Zrealizowane:
                                d.Dane.StatusDokumentu = statusyDD.ZamowienieOdKlienta_Zamkniete;
                                break;
                            case EStatusDokumentuZk.A_Anulowane:
                                d.Dane.StatusDokumentu = statusyDD.ZamowienieOdKlienta_Anulowane;
                                break;
                        }

                        _d = d;
                        break;
                    }
                // WZ builds an external issue document. It reads the sales status setting but maps
                // it onto issue (Rozchod) statuses.
                case ETypDokumentu_HandloMag.WZ:
                    {
                        var d = UtworzDokument(
                            preDokument.TypDokumentu.Value) as IWydanieZewnetrzne;

                        d.Dane.PodmiotNabywca(podmiot);
                        UstawPlatnika(d.Dane, platnik);

                        d.Dane.DataWydaniaWystawienia = preDokument.DataUtworzenia;
                        d.Dane.DataWprowadzenia = preDokument.DataUtworzenia;
                        if (preDokument.DataDostawy != null)
                        {
                            // A delivery date replaces the issue date. Issue documents get no sale
                            // date.
                            d.Dane.DataWydaniaWystawienia = preDokument.DataDostawy.Value;
                        }
                        d.Dane.NumerZewnetrzny = preDokument.PodajNumer;

                        // W gives goods issued, R and C give full or partial delivery reservation,
                        // O gives deferred, and B gives the Rozchod_Uniewazniony status.
                        switch (Ustawienia.StatusDokumentuSp)
                        {
                            case EStatusDokumentuSp.W_Wydany:
                                d.Dane.StatusDokumentu = statusyDD.Rozchod_WydanyTowar;
                                break;
                            case EStatusDokumentuSp.R_PelnaRezerwacjaDostaw:
                                d.Dane.StatusDokumentu = statusyDD.Rozchod_RezerwowaneDostawy;
                                break;
                            case EStatusDokumentuSp.C_CzesciowaRezerwacjaDostaw:
                                d.Dane.StatusDokumentu = statusyDD.Rozchod_CzesciowaRezerwacjaDostawy;
                                break;
                            case EStatusDokumentuSp.O_Odlozony:
                                d.Dane.StatusDokumentu = statusyDD.Rozchod_Odlozony;
                                break;
                            case EStatusDokumentuSp.B_Blokada:
                                d.Dane.StatusDokumentu = statusyDD.Rozchod_Uniewazniony;
                                break;
                        }

                        _d = d;
                        break;
                    }
                // WZ_Szybki repeats the WZ steps exactly, including the issue-status mapping.
                case ETypDokumentu_HandloMag.WZ_Szybki:
                    {
                        var d = UtworzDokument(
                            preDokument.TypDokumentu.Value) as IWydanieZewnetrzne;

                        d.Dane.PodmiotNabywca(podmiot);
                        UstawPlatnika(d.Dane, platnik);

                        d.Dane.DataWydaniaWystawienia = preDokument.DataUtworzenia;
                        d.Dane.DataWprowadzenia = preDokument.DataUtworzenia;
                        if (preDokument.DataDostawy != null)
                        {
                            d.Dane.DataWydaniaWystawienia = preDokument.DataDostawy.Value;
                        }
                        d.Dane.NumerZewnetrzny = preDokument.PodajNumer;

                        switch (Ustawienia.StatusDokumentuSp)
                        {
                            case EStatusDokumentuSp.W_Wydany:
                                d.Dane.StatusDokumentu = statusyDD.Rozchod_WydanyTowar;
                                break;
                            case EStatusDokumentuSp.R_PelnaRezerwacjaDostaw:
                                d.Dane.StatusDokumentu = statusyDD.Rozchod_RezerwowaneDostawy;
                                break;
                            case EStatusDokumentuSp.C_CzesciowaRezerwacjaDostaw:
                                d.Dane.StatusDokumentu = statusyDD.Rozchod_CzesciowaRezerwacjaDostawy;
                                break;
                            case EStatusDokumentuSp.O_Odlozony:
                                d.Dane.StatusDokumentu = statusyDD.Rozchod_Odlozony;
                                break;
                            case EStatusDokumentuSp.B_Blokada:
                                d.Dane.StatusDokumentu = statusyDD.Rozchod_Uniewazniony;
                                break;
                        }

                        _d = d;
                        break;
                    }
                // WZ_Paragon is cast to IDokumentSprzedazy, not IWydanieZewnetrzne. It sets no
                // payer, no fiscalization and no status.
                case ETypDokumentu_HandloMag.WZ_Paragon:
                {
                    // Tworzenie dokumentu
                    var d = UtworzDokument(
                        preDokument.TypDokumentu.Value) as IDokumentSprzedazy;

                    // Ustawianie podstawowych danych
                    d.Dane.PodmiotNabywca(podmiot);

                    // With a delivery date present, the issue date becomes that date while the
                    // entry and sale dates stay the creation date.
                    d.Dane.DataWydaniaWystawienia = preDokument.DataUtworzenia;
                    d.Dane.DataWprowadzenia = preDokument.DataUtworzenia;
                    d.Dane.DataSprzedazy = preDokument.DataUtworzenia;
                    if (preDokument.DataDostawy != null)
                    {
                        d.Dane.DataWydaniaWystawienia = preDokument.DataDostawy.Value;
                    }
                    d.Dane.NumerZewnetrzny = preDokument.PodajNumer;

                        // Unlike the other sales branches, no status is assigned, so the new
                        // document's initial status is kept.
                        _d = d;
                        break;
                    }
                // FVZ_Anonim is a sales document without a linked counterparty. Only an identifier
                // is copied, and the podmiot and platnik arguments go unused.
                case ETypDokumentu_HandloMag.FVZ_Anonim:
                    {
                        var d = UtworzDokument(
                           preDokument.TypDokumentu.Value) as IDokumentSprzedazy;

                        // The identifier is the client's NIP. It is null when the pre-document has
                        // no Klient, and also when that client has no NIP.
                        d.Dane.IdentyfikatorKontrahenta = preDokument.Klient?.NIP;

                        d.Dane.DataWydaniaWystawienia = preDokument.DataUtworzenia;
                        d.Dane.DataWprowadzenia = preDokument.DataUtworzenia;
                        d.Dane.DataSprzedazy = preDokument.DataUtworzenia;
                        if (preDokument.DataDostawy != null)
                        {
                            // The delivery date replaces the issue date. Unlike FVZ, it does not
                            // change the sale date or set a warehouse date.
                            d.Dane.DataWydaniaWystawienia = preDokument.DataDostawy.Value;
                        }


                        d.Dane.NumerZewnetrzny = preDokument.PodajNumer;
                        // The fiscalized mark follows the option alone, as in FVZ_Bezp.
                        if (Ustawienia.OznaczJakoZafiskalizowane)
                        {
                            d.Dane.StatusFiskalizacji = 1;
                        }

                        // Uses the same sales-status mapping as the FVZ branch.
                        switch (Ustawienia.StatusDokumentuSp)
                        {
                            case EStatusDokumentuSp.W_Wydany:
                                d.Dane.StatusDokumentu = statusyDD.Sprzedaz_WydanoWykonano;
                                break;
                            case EStatusDokumentuSp.R_PelnaRezerwacjaDostaw:
                                d.Dane.StatusDokumentu = statusyDD.Sprzedaz_RezerwowaneDostawy;
                                break;
                            case EStatusDokumentuSp.C_CzesciowaRezerwacjaDostaw:
                                d.Dane.StatusDokumentu = statusyDD.Sprzedaz_CzesciowaRezerwacjaDostawy;
                                break;
                            case EStatusDokumentuSp.O_Odlozony:
                                d.Dane.StatusDokumentu = statusyDD.Sprzedaz_OdlozoneWykonanie;
                                break;
                            case EStatusDokumentuSp.B_Blokada:
                                d.Dane.StatusDokumentu = statusyDD.Sprzedaz_BezWydania;
                                break;
                        }

                        _d = d;
                        break;
                    }
                default:
                    // Any type without a case above, such as one added to ETypDokumentu_HandloMag
                    // later, ends here with an exception rather than a half-filled document.
                    throw new Exception("Nierozpoznany typ dokumentu");
            }

            // The document is returned unsaved. Positions, saving and any further setup are left
            // to the caller.
            return _d;
        }
    }
}
