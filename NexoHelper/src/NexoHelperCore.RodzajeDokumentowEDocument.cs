/*
 * Maps incoming electronic documents and their address data onto ERP records. It finds an already
 * imported document by its external number, translates document-type enums, and decides per type
 * whether a counterparty, payments or a delivery method apply. It also finds, creates or updates a
 * counterparty. Duplicate detection normalises the document number and queries the manager that
 * matches the document type, filtered by counterparty and warehouse. Counterparty creation and
 * update both fill fields through WczytajDaneKontrahenta, save, dispose the business object, and
 * then re-read the saved entity by Id from the shared managerPodmiotow.
 */
using zenrilor.PreEncjeERP;
using InsERT.Moria.ModelDanych;
using System;
using System.Linq;
using erpLinker_EDI_XML;
using InsERT.Mox.ObiektyBiznesowe;

namespace NexoHelper
{
    public static partial class NexoHelperCore
    {
        /// <summary>
        /// Returns the full internal signature of an existing document with the same external
        /// number, counterparty and warehouse, or null when nothing matches. It also returns null
        /// when the number is blank, when either argument is null, or when the type has no case
        /// below.
        /// </summary>
        public static string SprawdzCzyIstniejeDokument(EDocument preDokument, Podmiot podmiot, Magazyn magazyn)
        {
            // The number is lower-cased and trimmed, and each query applies the same normalisation
            // to NumerZewnetrzny, so an incoming " AB/1 " matches a stored "ab/1".
            var numerDok = PodajNumerEDocument(preDokument)?.ToLower()?.Trim();
            // PodajNumerEDocument yields "" rather than null when both numbers are missing, so
            // this whitespace check catches that case before any query runs.
            if (string.IsNullOrWhiteSpace(numerDok) || podmiot == null || magazyn == null) return null;
            var podId = podmiot?.Id;
            switch (preDokument.Type.Value)
            {
                // This query filters on the PodmiotId column, while the other cases compare
                // through the Podmiot navigation property.
                case EDocumentType.CreditNoteFZ:
                    // FirstOrDefault means that when several documents share the number, only the
                    // first returned match's signature is reported.
                    var d0 = spDokManager.Dane.Wszystkie().Where(x => x.PodmiotId == podId && x.MagazynId == magazyn.Id && x.NumerZewnetrzny.ToLower().Trim() == numerDok).FirstOrDefault();
                    if (d0 == null) return null;
                    return d0.NumerWewnetrzny.PelnaSygnatura;
                case EDocumentType.DemandZD:
                    var d1 = zakDokManager.Dane.Wszystkie().Where(x => x.Podmiot.Id == podmiot.Id && x.MagazynId == magazyn.Id && x.NumerZewnetrzny.ToLower().Trim() == numerDok).FirstOrDefault();
                    if (d1 == null) return null;
                    return d1.NumerWewnetrzny.PelnaSygnatura;
                // PurchaseZK and PurchaseOrder both search zkManager with an identical filter, so
                // the two types detect duplicates in the same set of documents.
                case EDocumentType.PurchaseZK:
                    var d3 = zkManager.Dane.Wszystkie().Where(x => x.Podmiot.Id == podmiot.Id && x.MagazynId == magazyn.Id && x.NumerZewnetrzny.ToLower().Trim() == numerDok).FirstOrDefault();
                    if (d3 == null) return null;
                    return d3.NumerWewnetrzny.PelnaSygnatura;
                case EDocumentType.PurchaseOrder:
                    var d8 = zkManager.Dane.Wszystkie().Where(x => x.Podmiot.Id == podmiot.Id && x.MagazynId == magazyn.Id && x.NumerZewnetrzny.ToLower().Trim() == numerDok).FirstOrDefault();
                    if (d8 == null) return null;
                    return d8.NumerWewnetrzny.PelnaSygnatura;
                case EDocumentType.PurchasePZ:
                    var d7 = pzManager.Dane.Wszystkie().Where(x => x.Podmiot.Id == podmiot.Id && x.MagazynId == magazyn.Id && x.NumerZewnetrzny.ToLower().Trim() == numerDok).FirstOrDefault();
                    if (d7 == null) return null;
                    return d7.NumerWewnetrzny.PelnaSygnatura;
                case EDocumentType.PurchaseZD:
                    var d4 = zdManager.Dane.Wszystkie().Where(x => x.Podmiot.Id == podmiot.Id && x.MagazynId == magazyn.Id && x.NumerZewnetrzny.ToLower().Trim() == numerDok).FirstOrDefault();
                    if (d4 == null) return null;
                    return d4.NumerWewnetrzny.PelnaSygnatura;
                // DemandWZ and DemandWWU share one search in spDokManager.
                case EDocumentType.DemandWZ:
                case EDocumentType.DemandWWU:
                    var d6 = spDokManager.Dane.Wszystkie().Where(x => x.Podmiot.Id == podmiot.Id && x.MagazynId == magazyn.Id && x.NumerZewnetrzny.ToLower().Trim() == numerDok).FirstOrDefault();
                    if (d6 == null) return null;
                    return d6.NumerWewnetrzny.PelnaSygnatura;

            }
            return null;
        }

        /// <summary>
        /// Translates an ERP document type into the EDocument type used for import. Some pairs of
        /// source types collapse onto one target; for example, WydanieNaZwroty_WKZ and
        /// WydanieMiedzyMagazynowe_WWU both become CreditNoteFZ, and Faktura_FS becomes PurchaseZK.
        /// Any type not listed throws, with the type name in the message.
        /// </summary>
        public static EDocumentType KonwertujTyp(ETypDokumentu_HandloMag typ)
        {
            if (typ == ETypDokumentu_HandloMag.ZamowienieOdKlienta) return EDocumentType.PurchaseOrder;
            else if (typ == ETypDokumentu_HandloMag.Wydanie_WZ) return EDocumentType.DemandWZ;
            else if (typ == ETypDokumentu_HandloMag.ZamowienieOdDostawcy) return EDocumentType.DemandWWU;
            else if (typ == ETypDokumentu_HandloMag.Przyjecie_WD) return EDocumentType.DemandZD;
            else if (typ == ETypDokumentu_HandloMag.WydanieNaZwroty_WKZ || typ == ETypDokumentu_HandloMag.WydanieMiedzyMagazynowe_WWU) return EDocumentType.CreditNoteFZ;
            else if (typ == ETypDokumentu_HandloMag.PrzyjecieZzewnatrz_PZ || typ == ETypDokumentu_HandloMag.PrzyjenieNaStan_PWP) return EDocumentType.PurchasePZ;
            else if (typ == ETypDokumentu_HandloMag.ZuzyciaTowarowNaProdukcji || typ == ETypDokumentu_HandloMag.WyprodukowaneWyroby_RP) return EDocumentType.PurchaseInvoice;
            else if (typ == ETypDokumentu_HandloMag.Zamowienie) return EDocumentType.PurchaseZD;
            else if (typ == ETypDokumentu_HandloMag.Faktura_FS) return EDocumentType.PurchaseZK;
            else if (typ == ETypDokumentu_HandloMag.KorektaFaktury_FK) return EDocumentType.ReturnFZ;
            else if (typ == ETypDokumentu_HandloMag.PaletyKP) return EDocumentType.DemandPZ;
            else throw new Exception("Nierozpoznany typ dokumentu (" + typ.ToString() + ")");
        }

        public  static string PodajNumerEDocument(EDocument eDocument)
        {
            // Prefers NumberFull and falls back to NumberExternal. When both are blank it returns
            // an empty string, never null. For example, NumberFull " " with NumberExternal "X1"
            // yields "X1".
            return string.IsNullOrWhiteSpace(eDocument.NumberFull) ? (!string.IsNullOrWhiteSpace(eDocument.NumberExternal) ? eDocument.NumberExternal : "") : eDocument.NumberFull;
        }

        /// <summary>
        /// Returns true only for the explicitly listed types. CreditNoteFZ, InventoryInWZ,
        /// ProductionPW and every unlisted type yield false.
        /// </summary>
        public static bool CzyWymagaPodmiotu(EDocumentType type)
        {
            if (type == EDocumentType.DemandWZ)
                return true;
            if (type == EDocumentType.DemandWWU)
                return true;
            if (type == EDocumentType.DemandOR)
                return true;
            if (type == EDocumentType.DemandZD)
                return true;
            if (type == EDocumentType.InvoiceFS)
                return true;
            if (type == EDocumentType.PurchaseZK)
                return true;
            if (type == EDocumentType.PurchaseZD)
                return true;
            if (type == EDocumentType.CreditNoteFZ)
                return false;
            if (type == EDocumentType.PurchaseInvoice)
                return true;
            if (type == EDocumentType.PurchasePZ)
                return true;
            if (type == EDocumentType.PurchaseOrder)
                return true;
            if (type == EDocumentType.InventoryInWZ)
                return false;
            return type == EDocumentType.ProductionPW ? false : false;
        }

        /// <summary>
        /// Every type has payments except ProductionPW, InventoryInWZ and WithdrawalWZK, so any
        /// type added to the enum later counts as having payments by default.
        /// </summary>
        public static bool CzyTypDokMaPlatnosci(EDocumentType type)
        {
            if (type == EDocumentType.ProductionPW)
                return false;
            if (type == EDocumentType.InventoryInWZ)
                return false;
            return type != EDocumentType.WithdrawalWZK;
        }

        /// <summary>
        /// Only DemandWZ, DemandWWU, DemandOR, PurchaseZK, PurchaseOrder and PurchaseInvoice carry
        /// a delivery method; all others return false.
        /// </summary>
        public static bool CzyTypDokMaSposobDostawy(EDocumentType type)
        {
            if (type == EDocumentType.DemandWZ)
                return true;
            if (type == EDocumentType.DemandWWU)
                return true;
            if (type == EDocumentType.DemandOR)
                return true;
            if (type == EDocumentType.PurchaseZK)
                return true;
            if (type == EDocumentType.PurchaseOrder)
                return true;
            if (type == EDocumentType.PurchaseInvoice)
                return true;
            return false;
        }

        /// <summary>
        /// Uses the item name, falling back to the SKU when Funkcje.CzyPusty reports the name empty
        /// and the SKU is not whitespace. A null item yields null, and a blank name with a blank
        /// SKU yields the blank name unchanged.
        /// </summary>
        private static string PobierzNazweDlaUslugiJednorazowej(DocumentItem preTowar)
        {
            if (preTowar == null)
                return null;
            string name = preTowar.Name;
            if (Funkcje.CzyPusty(name) && !string.IsNullOrWhiteSpace(preTowar.SKU))
                name = preTowar.SKU;
            return name;
        }

        /// <summary>
        /// Finds the counterparty using the mode set in Ustawienia.RozpoznajKontrahentaWg. The
        /// single-field modes throw a SystemException when their key field is empty. Dowolny never
        /// throws for empty fields and returns null when no attempt finds anything.
        /// </summary>
        public static Podmiot ZnajdzKontrahenta(AddressData eDocAddress)
        {
            Podmiot podmiot = (Podmiot)null;
            switch (Ustawienia.RozpoznajKontrahentaWg)
            {
                case ERozpoznajKontrahentaWg.Symbol:
                    // Symbol mode uses Reference and falls back to TaxID. The exception below
                    // fires only when both are blank.
                    string key1 = eDocAddress.Reference;
                    if (string.IsNullOrWhiteSpace(key1))
                        key1 = eDocAddress.TaxID;
                    return string.IsNullOrWhiteSpace(key1) ? throw new SystemException("Puste pole symbol kontrahenta (TaxId)") : ZnajdzPodmiot(key1, ERozpoznajKontrahentaWg.Symbol);
                case ERozpoznajKontrahentaWg.Nazwa:
                    // CompanyName wins. Otherwise both first and last name must be present, and
                    // they are joined with one space, e.g. "Jan" and "Nowak" give "Jan Nowak".
                    if (!string.IsNullOrEmpty(eDocAddress.CompanyName))
                        return ZnajdzPodmiot(eDocAddress.CompanyName, ERozpoznajKontrahentaWg.Nazwa);
                    if (!string.IsNullOrEmpty(eDocAddress.FirstName) && !string.IsNullOrEmpty(eDocAddress.LastName))
                        return ZnajdzPodmiot(eDocAddress.FirstName + " " + eDocAddress.LastName, ERozpoznajKontrahentaWg.Nazwa);
                    throw new SystemException("Puste pole Nazwa Kontrahenta");
                case ERozpoznajKontrahentaWg.NIP:
                    // NIP mode also passes CompanyName to ZnajdzPodmiotWgNIP.
                    return !string.IsNullOrEmpty(eDocAddress.TaxID) ? ZnajdzPodmiotWgNIP(eDocAddress.TaxID, eDocAddress.CompanyName) : throw new SystemException("Puste pole NIP");
                case ERozpoznajKontrahentaWg.EMail:
                    return !string.IsNullOrEmpty(eDocAddress.Email) ? ZnajdzPodmiot(eDocAddress.Email, ERozpoznajKontrahentaWg.EMail) : throw new SystemException("Puste pole E-mail");
                case ERozpoznajKontrahentaWg.PESEL:
                    return !string.IsNullOrEmpty(eDocAddress.PESEL) ? ZnajdzPodmiot(eDocAddress.PESEL, ERozpoznajKontrahentaWg.PESEL) : throw new SystemException("Puste pole PESEL");
                // Tries each key in a fixed order: TaxID as a symbol, TaxID as a NIP, Email,
                // PESEL, CompanyName, then the joined first and last name. Each step runs only
                // while nothing has been found and its field is non-empty, so the earliest
                // successful match wins.
                case ERozpoznajKontrahentaWg.Dowolny:
                    if (!string.IsNullOrEmpty(eDocAddress.TaxID))
                        podmiot = ZnajdzPodmiot(eDocAddress.TaxID, ERozpoznajKontrahentaWg.Symbol);
                    if (podmiot == null && !string.IsNullOrEmpty(eDocAddress.TaxID))
                        podmiot = ZnajdzPodmiotWgNIP(eDocAddress.TaxID, eDocAddress.CompanyName);
                    if (podmiot == null && !string.IsNullOrEmpty(eDocAddress.Email))
                        podmiot = ZnajdzPodmiot(eDocAddress.Email, ERozpoznajKontrahentaWg.EMail);
                    if (podmiot == null && !string.IsNullOrEmpty(eDocAddress.PESEL))
                        podmiot = ZnajdzPodmiot(eDocAddress.PESEL, ERozpoznajKontrahentaWg.PESEL);
                    if (podmiot == null && !string.IsNullOrEmpty(eDocAddress.CompanyName))
                        podmiot = ZnajdzPodmiot(eDocAddress.CompanyName, ERozpoznajKontrahentaWg.Nazwa);
                    if (podmiot == null && !string.IsNullOrEmpty(eDocAddress.FirstName) && !string.IsNullOrEmpty(eDocAddress.LastName))
                        podmiot = ZnajdzPodmiot(eDocAddress.FirstName + " " + eDocAddress.LastName, ERozpoznajKontrahentaWg.Nazwa);
                    return podmiot;
                default:
                    return (Podmiot)null;
            }
        }

        /// <summary>
        /// Creates a company when CzyFirma reports one, and a person otherwise. The signature comes
        /// from Reference, or from TaxID if Reference is blank, and is cut to its first 64
        /// characters; a 70-character reference keeps characters 1 to 64. With both blank, the
        /// signature is left as the new object sets it.
        /// </summary>
        public static Podmiot DodajPodmiot(AddressData preKontrahent)
        {
            bool czyFirma = NexoHelperCore.CzyFirma(preKontrahent);
            InsERT.Moria.Klienci.IPodmiot podmiot = !czyFirma ? NexoHelperCore.managerPodmiotow.UtworzOsobe() : NexoHelperCore.managerPodmiotow.UtworzFirme();
            if (!string.IsNullOrWhiteSpace(preKontrahent.Reference))
                podmiot.Dane.Sygnatura.PelnaSygnatura = preKontrahent.Reference.Length <= 64 ? preKontrahent.Reference : preKontrahent.Reference.Substring(0, 64);
            else if (!string.IsNullOrWhiteSpace(preKontrahent.TaxID))
                podmiot.Dane.Sygnatura.PelnaSygnatura = preKontrahent.TaxID.Length <= 64 ? preKontrahent.TaxID : preKontrahent.TaxID.Substring(0, 64);
            podmiot.DodajAdres();
            NexoHelperCore.WczytajDaneKontrahenta(preKontrahent, podmiot, czyFirma);
            // On a failed save, the errors are written out and the object is disposed. Then an
            // exception is thrown that carries the counterparty name and the errors collected by
            // Rozszerzenia.getBledy.
            if (!podmiot.Zapisz())
            {
                podmiot.WypiszBledy();
                podmiot.Dispose();
                throw new Exception("Błąd podczas dodawania podmiotu " + PobierzNazweAddressData(preKontrahent) + " - " + Rozszerzenia.getBledy());
            }
            // The Id is read before Dispose so the saved entity can be fetched afterwards; the
            // caller receives the entity, not the disposed business object.
            int id = podmiot.Dane.Id;
            podmiot.Dispose();
            return NexoHelperCore.managerPodmiotow.Dane.Wszystkie().Where(x => x.Id == id).FirstOrDefault();
        }

        public static Podmiot AktualizujPodmiot(AddressData preKontrahent, Podmiot encjaPodmiotu)
        {
            // Wraps the existing entity in a business object so it can be edited and saved.
            InsERT.Moria.Klienci.IPodmiot podmiot = NexoHelperCore.managerPodmiotow.Znajdz(encjaPodmiotu);
            try
            {
                // The person-or-company kind comes from the stored record rather than from the
                // incoming address data, so an update never switches the kind.
                bool czyFirma = podmiot.Dane.JestFirma();
                NexoHelperCore.WczytajDaneKontrahenta(preKontrahent, podmiot, czyFirma);
                // A failed save disposes the object and throws with the collected errors; that
                // exception then reaches the catch below.
                if (!podmiot.Zapisz())
                {
                    podmiot.WypiszBledy();
                    podmiot.Dispose();
                    throw new Exception("Błąd podczas aktualizacji podmiotu " + PobierzNazweAddressData(preKontrahent) + ": " + Rozszerzenia.getBledy());
                }
                int id = podmiot.Dane.Id;
                podmiot.Dispose();
                return NexoHelperCore.managerPodmiotow.Dane.Wszystkie().Where(x => x.Id == id).FirstOrDefault();
            }
            catch (Exception ex)
            {
                // Disposes again on any failure, including the save failure above, which already
                // disposed once. Errors from this Dispose are ignored so they do not replace the
                // exception being rethrown.
                try
                {
                    podmiot.Dispose();
                }
                catch
                {
                }
                throw ex;
            }
        }
    }
}
