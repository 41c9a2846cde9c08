using zenrilor.PreEncjeERP;
using System.Collections.Generic;

namespace NexoImporterFakturXML
{
    /// <summary>
    /// Obiekt tłumaczący rodzaj dokumentu z systemu NEXO/Subiekt na moduł do dodawania dokumentów handlowych
    /// </summary>
    public sealed class TypDokumentu
    {
        /// <summary>Pole, które jest wyświetlane w rozwijanych listach</summary>
        public string Nazwa {get;set;}

        /// <summary>Rodzaj dokumentu handlowo-magazynowego</summary>
        public ETypDokumentu_HandloMag Typ { get; set; }

        /// <summary>
        /// Pusty konstruktor, żeby móc proste tworzyć obiekty
        /// </summary>
        public TypDokumentu(){}

        /// <summary>
        /// Prosty konstruktor, umożliwiający ustawienie parametrów
        /// </summary>
        /// <param name="nazwa">Nazwa wyświetlana w interfejsie użytkownika</param>
        /// <param name="typ">Wartość enumeratora programisty</param>
        public TypDokumentu(string nazwa, ETypDokumentu_HandloMag typ)
        {
            // No check on either value. A null nazwa makes ToString return null and shows an empty
            // entry in lists.
            Nazwa = nazwa;
            Typ= typ;
        }
        
        /// <summary>
        /// Do wyświetlenia nazwy, już dla programisty, kiedy tworzy się prosty string na podstawie obiektu
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Returns null for instances made with the empty constructor until Nazwa is set.
            return Nazwa;
        }

        #region Konkretne (typizowane) rodzaje dokumentów
        /// <summary>
        /// Faktura zakupu
        /// </summary>
        public static readonly TypDokumentu FZ = new TypDokumentu("Faktura zakupu (FZ)", ETypDokumentu_HandloMag.FZ);
        /// <summary>
        /// Przyjęcie zewnętrzne
        /// </summary>
        public static readonly TypDokumentu PZ = new TypDokumentu("Przyjęcie zewnętrzne (PZ)", ETypDokumentu_HandloMag.PZ);
        /// <summary>
        /// Przyjęcie zewnetrzne z VAT
        /// </summary>
        public static readonly TypDokumentu PZv = new TypDokumentu("Przyjęcie zewnętrzne z VAT (PZv)", ETypDokumentu_HandloMag.PZv);
        /// <summary>
        /// Faktura RR
        /// </summary>
        public static readonly TypDokumentu RR = new TypDokumentu("Faktura RR (RR)", ETypDokumentu_HandloMag.RR);
        /// <summary>
        /// Zamowienie do dostawcy
        /// </summary>
        public static readonly TypDokumentu ZD = new TypDokumentu("Zamówienie do dostawcy (ZD)", ETypDokumentu_HandloMag.ZD);

        /// <summary>
        /// Faktura sprzedaży
        /// </summary>
        public static readonly TypDokumentu FS = new TypDokumentu("Faktura sprzedaży (FS)", ETypDokumentu_HandloMag.FS);
        /// <summary>
        /// Paragon imienny
        /// </summary>
        public static readonly TypDokumentu PAi = new TypDokumentu("Paragon imienny (PAi)", ETypDokumentu_HandloMag.PAi);
        /// <summary>
        /// Faktura uproszczona
        /// </summary>
        public static readonly TypDokumentu FU = new TypDokumentu("Faktura uproszczona (FU)", ETypDokumentu_HandloMag.FU);
        /// <summary>
        /// Zamowienie od klienta
        /// </summary>
        public static readonly TypDokumentu ZK = new TypDokumentu("Zamówienie od klienta (ZK)", ETypDokumentu_HandloMag.ZK);
        /// <summary>
        /// Pro forma
        /// </summary>
        public static readonly TypDokumentu FP = new TypDokumentu("Pro forma (PF)", ETypDokumentu_HandloMag.FP);

        /// <summary>
        /// Wydanie zewnetrzne
        /// </summary>
        public static readonly TypDokumentu WZ = new TypDokumentu("Wydanie zewnętrzne (WZ)", ETypDokumentu_HandloMag.WZ);
        /// <summary>
        /// Wydanie zewnetrzne z VAT
        /// </summary>
        public static readonly TypDokumentu WZv = new TypDokumentu("Wydanie zewnętrzne z VAT (WZv)", ETypDokumentu_HandloMag.WZv);
        /// <summary>
        /// Faktura zaliczkowa
        /// </summary>
        public static readonly TypDokumentu FSzal = new TypDokumentu("Faktura sprzedaży zaliczkowa (FL)", ETypDokumentu_HandloMag.FSzal);
        /// <summary>
        /// Faktura VAT marża
        /// </summary>
        public static readonly TypDokumentu FM = new TypDokumentu("Faktura VAT marża (FM)", ETypDokumentu_HandloMag.FM);
        #endregion

        /// <summary>
        /// Lista typizowanych rodzajów dokumentów, którą zwraca metoda
        /// </summary>
        /// <returns></returns>
        public static List<TypDokumentu> Lista()
        {
            // This is display order, not declaration order: FU follows FSzal, and RR comes near
            // the end. Some labels show an abbreviation that differs from the member name, for
            // example FP shows "(PF)" and FSzal shows "(FL)", so map by Typ, never by parsing the
            // label. A new list is built on every call, but the entries are shared instances with
            // settable properties.
            return new List<TypDokumentu>()
            {
                FZ, PZ,PZv,ZD, FS,  PAi,  ZK, FP, WZ, WZv, FSzal, FU, RR,FM
            };
        }
    }
}
