/*
 * Holds process-wide settings as public static fields with their starting values. Any code may
 * assign them, and every later read anywhere in the process sees the new value. The defaults are
 * Faktura as the document type, Symbol for recognising goods, NIP for recognising contractors,
 * Towar as the assortment kind and Wykonany as the status.
 */
using zenrilor.PreEncjeERP;

namespace NexoHelper
{
    public static class Ustawienia
    {
        public static ETypDokumentu_HandloMag DomyslnyTypDokumentu = ETypDokumentu_HandloMag.Faktura;
        public static bool NadpisujTypDokumentu = false;
        public static ERozpoznajTowaryWg RozpoznajTowaryWg = ERozpoznajTowaryWg.Symbol;
        public static ERozpoznajKontrahentaWg RozpoznajKontrahentaWg = ERozpoznajKontrahentaWg.NIP;
        public static string UstawiajPodmiotOSymbolu = null;
        public static bool AktualizujKontrahentow = true;
        public static bool TelefonJakoPodstawowy = false;
        public static ERodzajAsor RodzajAsor = ERodzajAsor.Towar;
        /// <summary>
        /// MagazynId, OddzialId and KategoriaDokId all start at -1, while MagazynSymbol starts as
        /// "MAG".
        /// </summary>
        public static int MagazynId = -1;
        public static int OddzialId = -1;
        public static int KategoriaDokId = -1;
        public static string MagazynSymbol = "MAG";
        public static bool MagazynNadpisuj = false;
        public static string OddzialSymbol = "";
        public static bool IgnorujJm = false;
        public static bool IgnorujFormePlatnosci = false;
        /// <summary>
        /// Being nullable, this starts as null, a third state that is distinct from both true and
        /// false.
        /// </summary>
        public static bool? DokumentLiczonyOdNetto = null;
        public static bool IgnorujNrDokumentu = false;
        public static bool NieImportujDokumentyGdyNumerOdrzucony = false;
        public static bool OznaczJakoZafiskalizowane = false;
        public static EStatusDokumentu StatusDokumentu = EStatusDokumentu.Wykonany;
        /// <summary>
        /// These three status fields and RodzajRabatu start null, unlike StatusDokumentu, which
        /// always holds a value.
        /// </summary>
        public static EStatusDokumentuSp? StatusDokumentuSp = null;
        public static EStatusDokumentuZak? StatusDokumentuZak = null;
        public static EStatusDokumentuZk? StatusDokumentuZk = null;
        public static ERodzajRabatu? RodzajRabatu = null;


    }
}
