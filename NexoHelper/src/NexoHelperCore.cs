/*
 * Connects to an InsERT nexo database through the Sfera API, logs an operator in, and keeps the
 * connection handle and the Sfera service objects in static fields shared by the whole process.
 * UruchomSfere must run first: it closes any earlier handle, passes the connection data through a
 * temporary start file as Sfera requires, and connects without UI for the Subiekt product.
 * ZalogujOperatoraSfery then checks the operator's password, logs in and fills every manager
 * field. ZakonczSfere closes and disposes the handle, ignoring any error. Two lookup tables
 * translate margin-procedure kinds between the EDI document enum and Sfera's enum and give Polish
 * display names.
 */
using zenrilor.PreEncjeERP;
using erpLinker_EDI_XML;
using InsERT.Moria.Klienci;
using InsERT.Moria.Sfera;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq.Expressions;
using InsERT.Moria.API;
using InsERT.Moria.DaneDomyslne;
using InsERT.Moria.ModelDanych;
using InsERT.Moria.ModelOrganizacyjny;
using InsERT.Moria.Dokumenty.Logistyka;
using InsERT.Moria.Asortymenty;
using InsERT.Moria.Kasa;
using InsERT.Moria.Waluty;
using InsERT.Moria.Slowniki;
using InsERT.Moria.Bank;
using InsERT.Mox.Product;

namespace NexoHelper
{
    public static partial class NexoHelperCore
    {
        private static Exception brakSfery;
        /// <summary>
        /// Only UruchomSfere assigns this; the setter is private, so callers can read the handle
        /// but not replace it.
        /// </summary>
        public static Uchwyt sfera { get; private set; }
        /// <summary>
        /// This and the other service fields stay null until ZalogujOperatoraSfery succeeds; being
        /// static, one login serves every caller in the process.
        /// </summary>
        private static IPodmioty managerPodmiotow;
        private static IAsortymenty managerAsortymentow;
        private static IStawkiVat managerVat;
        private static IPanstwa managerPanstw;
        private static IJednostkiMiar managerJM;
        private static IRodzajeAsortymentu managerRodzajuAsortymentu;
        private static ISzablonyAsortymentu szablony;
        private static IFormyPlatnosci managerFormyPlatnosci;
        /// <summary>
        /// Holds the DaneDomyslne view of the contact-kind service, not the service itself.
        /// </summary>
        private static IRodzajeKontaktuDaneDomyslne rodzajeKontaktuManager;
        private static IKodySWIFT kodySWIFTManager;
        private static IDokumentySprzedazy spDokManager;
        private static IDokumentyZakupu zakDokManager;
        private static IPrzyjeciaZewnetrzne pzManager;
        private static IWydaniaZewnetrzne wzManager;
        private static IZamowieniaDoDostawcow zdManager;
        private static IZamowieniaOdKlientow zkManager;
        private static IRozchodyWewnetrzne rwManager;
        private static IPrzychodyWewnetrzne pwManager;
        private static ISposobyDostaw sposobyDostawManager;
        private static ICentrale centraleManager;
        private static IOddzialy oddzialyManager;
        private static IMagazyny magazynyManager;
        private static IStatusyDokumentowDaneDomyslne statusyDD;
        private static IWaluty managerWalut;
        private static ITransakcjeHandlowe transVatManager;
        private static IKategorieDokumentow managerKategoriDok;
        private static IKonfiguracje konfiguracjeManager;

        /// <summary>
        /// Fixed pair of EDI document types, OPZ and RW; the next array holds a pair from the ERP
        /// enum, OfertaSprzedazy and WydanieZewnetrzne.
        /// </summary>
        private static readonly EDocumentType[] TypyZOdbiorcaEDocument = new EDocumentType[] { EDocumentType.OPZ, EDocumentType.RW };
        private static readonly zenrilor.PreEncjeERP.ETypDokumentu_HandloMag[] TypyZOdbiorcaPreEncje = new zenrilor.PreEncjeERP.ETypDokumentu_HandloMag[] { zenrilor.PreEncjeERP.ETypDokumentu_HandloMag.OfertaSprzedazy, zenrilor.PreEncjeERP.ETypDokumentu_HandloMag.WydanieZewnetrzne };

        private static IRodzajeProceduryMarzy managerRodzajowProceduryMarzy;
        /// <summary>
        /// Polish display name for each of the seven margin-procedure kinds.
        /// </summary>
        private static readonly Dictionary<ERodzajProceduryMarzy, string> NazwyRodzajowProceduryMarzy = new Dictionary<ERodzajProceduryMarzy, string>()
        {
            { ERodzajProceduryMarzy.BrakProceduryMarzy, "Brak procedury marży" },
            { ERodzajProceduryMarzy.MarzaOgolna, "Marża ogólna sprzedawcy" },
            { ERodzajProceduryMarzy.MarzaRozniceCen, "Różnice cen (używane)" },
            { ERodzajProceduryMarzy.MarzaZabytki, "Dobra kultury" },
            { ERodzajProceduryMarzy.MarzaBiura, "Biura podrożny" },
            { ERodzajProceduryMarzy.MarzaDziela, "Dzieła sztuki i antyki" },
            { ERodzajProceduryMarzy.MarzaKolekcje, "Kolekcje i przedmioty kolekcjonerskie" }
        };

        /// <summary>
        /// Translates each of the seven EDI margin-procedure types to Sfera's kind; for example,
        /// UsedGoods becomes MarzaRozniceCen, whose display name in the table above is "Różnice cen
        /// (używane)".
        /// </summary>
        private static readonly Dictionary<EMarginProcedureType, ERodzajProceduryMarzy> RodzajeProceduryMarzyZEDocument = new Dictionary<EMarginProcedureType, ERodzajProceduryMarzy>()
        {
            { EMarginProcedureType.NoSelected, ERodzajProceduryMarzy.BrakProceduryMarzy },
            { EMarginProcedureType.GoodsOnly, ERodzajProceduryMarzy.MarzaOgolna },
            { EMarginProcedureType.UsedGoods, ERodzajProceduryMarzy.MarzaRozniceCen },
            { EMarginProcedureType.WorksOfArt, ERodzajProceduryMarzy.MarzaDziela },
            { EMarginProcedureType.Collectables, ERodzajProceduryMarzy.MarzaKolekcje },
            { EMarginProcedureType.Relics, ERodzajProceduryMarzy.MarzaZabytki },
            { EMarginProcedureType.Travel, ERodzajProceduryMarzy.MarzaBiura }
        };

        /// <summary>
        /// Static and publicly settable, so a single worker is shared by all callers.
        /// </summary>
        public static BackgroundWorker Worker { get; set; }
        

        public static void UruchomSfere(string serwer,
                                        string baza,
                                        bool autentykacja = true,
                                        string user = "sa",
                                        string pass = "")
        {
            // Any earlier connection is closed and disposed before a new handle replaces it in
            // sfera.
            ZakonczSfere();

            const string plikStartowy = "sub_nexo_imp_xml.txt";
            // GetTempPath ends with a separator, so plain concatenation gives a full path such as
            // the temp folder plus a random name plus "_sub_nexo_imp_xml.txt"; the random part
            // keeps parallel runs from sharing one file.
            string pathDoPlikuStartowego = Path.GetTempPath() + Path.GetRandomFileName() + "_" + plikStartowy;
            
            if (!File.Exists(pathDoPlikuStartowego))
            {
                // Dispose releases the handle returned by File.Create at once, so the write, read
                // and delete below can open the file.
                File.Create(pathDoPlikuStartowego).Dispose();
            }
            // The defaults are a "sa" user and an empty password unless the caller passes others.
            DanePolaczenia danePolaczenia = DanePolaczenia.Jawne(
                                                                 serwer,
                                                                 baza,
                                                                 autentykacja,
                                                                 user,
                                                                 pass
                                                                 );

            // The object read back from the file replaces the one built in memory, and that object
            // is what Polacz receives.
            try
            {
                //Zapisuję parametry połączenia do pliku .txt, bo Sfera tego od nas wymaga.
                danePolaczenia.ZapiszDoTestowegoPlikuStartowego(pathDoPlikuStartowego);

                //Wczytuję dane z pliku, bo Sfera tego od nas wymaga.
                danePolaczenia = DanePolaczenia.WczytajZTestowegoPlikuStartowego(pathDoPlikuStartowego);
            }
            finally
            {
                // Runs even if writing or reading throws, so the connection parameters do not stay
                // in the temp folder.
                File.Delete(pathDoPlikuStartowego);
            }

            // DostepDoUI set to false makes the connection without any user interface;
            // ProductId.Subiekt selects the product to connect as.
            sfera = new MenedzerPolaczen() { DostepDoUI = false }.Polacz(
                                                                         danePolaczenia,
                                                                         ProductId.Subiekt
                                                                         );

        }

        public static void ZalogujOperatoraSfery(string login, string loginPass)
        {
            // UruchomSfere must have run first; otherwise the stored brakSfery exception is
            // thrown.
            if (sfera != null)
            {
                // The password is checked before logging in, so a wrong login or password raises
                // ArgumentException and leaves the manager fields as they were.
                if (!sfera.SprawdzHaslo(login, loginPass))
                {
                    throw new ArgumentException("Nieprawidłowa nazwa lub hasło użytkownika.");
                }

                // The check above uses the empty string, but ZalogujOperatora receives null
                // instead of "".
                if (loginPass == "")
                {
                    loginPass = null;
                }

                sfera.ZalogujOperatora(login, loginPass);

                // Each service object is fetched once after login and reused from these fields;
                // for contact kinds and document statuses only their DaneDomyslne views are kept.
                managerPodmiotow = sfera.PodajObiektTypu<IPodmioty>();
                managerAsortymentow = sfera.PodajObiektTypu<IAsortymenty>();
                managerVat = sfera.PodajObiektTypu<IStawkiVat>();
                managerRodzajowProceduryMarzy = sfera.PodajObiektTypu<IRodzajeProceduryMarzy>();
                managerPanstw = sfera.PodajObiektTypu<IPanstwa>();
                managerJM = sfera.PodajObiektTypu<IJednostkiMiar>();
                managerRodzajuAsortymentu = sfera.PodajObiektTypu<IRodzajeAsortymentu>();
                szablony = sfera.PodajObiektTypu<ISzablonyAsortymentu>();
                managerFormyPlatnosci = sfera.PodajObiektTypu<IFormyPlatnosci>();
                rodzajeKontaktuManager = sfera.PodajObiektTypu<IRodzajeKontaktu>().DaneDomyslne;
                kodySWIFTManager = sfera.PodajObiektTypu<IKodySWIFT>();
                spDokManager = sfera.PodajObiektTypu<IDokumentySprzedazy>();
                zakDokManager = sfera.PodajObiektTypu<IDokumentyZakupu>();
                pzManager = sfera.PodajObiektTypu<IPrzyjeciaZewnetrzne>();
                wzManager = sfera.PodajObiektTypu<IWydaniaZewnetrzne>();
                zdManager = sfera.PodajObiektTypu<IZamowieniaDoDostawcow>();
                zkManager = sfera.PodajObiektTypu<IZamowieniaOdKlientow>();
                rwManager = sfera.PodajObiektTypu<IRozchodyWewnetrzne>();
                pwManager = sfera.PodajObiektTypu<IPrzychodyWewnetrzne>();
                sposobyDostawManager = sfera.PodajObiektTypu<ISposobyDostaw>();
                centraleManager = sfera.PodajObiektTypu<ICentrale>();
                oddzialyManager = sfera.PodajObiektTypu<IOddzialy>();
                magazynyManager = sfera.PodajObiektTypu<IMagazyny>();
                statusyDD = sfera.PodajObiektTypu<IStatusyDokumentow>().DaneDomyslne;
                managerWalut = sfera.PodajObiektTypu<IWaluty>();
                transVatManager = sfera.PodajObiektTypu<ITransakcjeHandlowe>();
                managerKategoriDok = sfera.PodajObiektTypu<IKategorieDokumentow>();
                konfiguracjeManager = sfera.PodajObiektTypu<IKonfiguracje>();
            }
            else
            {
                throw brakSfery;
            }
        }

        public static void ZakonczSfere()
        {
            // Does nothing when no connection was ever made; any exception from closing or
            // disposing is swallowed, so this is safe to call during cleanup.
            if (sfera != null)
            {
                try
                {
                    if (sfera != null)
                    {
                        // The underlying connection returned by PodajPolaczenie is closed before
                        // the handle is disposed.
                        sfera.PodajPolaczenie().Close();
                        sfera.Dispose();
                    }
                }
                catch
                {
                }
            }
        }
    }
}
