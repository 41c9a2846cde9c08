/*
 * Pairs a display label with a NexoHelper enum value for two kinds of choice: how a contractor is
 * recognized and how a product is recognized. Each class exposes its fixed choices as static
 * readonly instances and returns them through Lista. ToString yields the label, so formatting an
 * option as text shows that label. Neither class overrides Equals, so comparison is by reference:
 * code that matches a selected option should compare Typ, because an instance built through a
 * constructor never equals the static one with the same values.
 */
using NexoHelper;
using System.Collections.Generic;

namespace NexoImporterFakturXML
{
    public sealed class RozpoznajKontrahentaWg
    {
        public string Nazwa { get; set; }
        public ERozpoznajKontrahentaWg Typ { get; set; }
        public static readonly RozpoznajKontrahentaWg Symbol = new RozpoznajKontrahentaWg("Symbol", ERozpoznajKontrahentaWg.Symbol);
        public static readonly RozpoznajKontrahentaWg NazwaTowaru = new RozpoznajKontrahentaWg("Nazwa", ERozpoznajKontrahentaWg.Nazwa);
        public static readonly RozpoznajKontrahentaWg NIP = new RozpoznajKontrahentaWg("NIP", ERozpoznajKontrahentaWg.NIP);
        public static readonly RozpoznajKontrahentaWg EMail = new RozpoznajKontrahentaWg("E-mail", ERozpoznajKontrahentaWg.EMail);
        public static readonly RozpoznajKontrahentaWg PESEL = new RozpoznajKontrahentaWg("PESEL", ERozpoznajKontrahentaWg.PESEL);
        public static readonly RozpoznajKontrahentaWg Dowolny = new RozpoznajKontrahentaWg("Dowolny", ERozpoznajKontrahentaWg.Dowolny);

        /// <summary>
        /// Leaves Nazwa null and Typ at its enum default until the settable properties are
        /// assigned, so ToString returns null for a bare instance.
        /// </summary>
        public RozpoznajKontrahentaWg()
        {
        }

        public RozpoznajKontrahentaWg(string nazwa, ERozpoznajKontrahentaWg typ)
        {
            Nazwa = nazwa;
            Typ = typ;
        }

        public override string ToString()
        {
            return Nazwa;
        }

        /// <summary>
        /// Builds a new list on each call, so callers may add or remove entries freely. The items
        /// are the shared static instances, though, so setting Nazwa or Typ on one changes it for
        /// every user.
        /// </summary>
        public static List<RozpoznajKontrahentaWg> Lista()
        {
            return new List<RozpoznajKontrahentaWg>() { Symbol, NazwaTowaru, NIP, EMail, PESEL, Dowolny };
        }
    }

    public sealed class RozpoznajTowarWg
    {
        public string Nazwa { get; set; }
        
        public ERozpoznajTowaryWg Typ { get; set; }
        
        public static readonly RozpoznajTowarWg Symbol = new RozpoznajTowarWg("Symbol", ERozpoznajTowaryWg.Symbol);
        public static readonly RozpoznajTowarWg NazwaTowaru = new RozpoznajTowarWg("Nazwa", ERozpoznajTowaryWg.NazwaTowaru);
        public static readonly RozpoznajTowarWg KodKreskowy = new RozpoznajTowarWg("Kod Kreskowy", ERozpoznajTowaryWg.KodKreskowy);
        public static readonly RozpoznajTowarWg SymbolUDostawcy = new RozpoznajTowarWg("Symbol u dostawcy", ERozpoznajTowaryWg.SymbolUDostawcy);
        public static readonly RozpoznajTowarWg Opis = new RozpoznajTowarWg("Opis", ERozpoznajTowaryWg.Opis);
        public static readonly RozpoznajTowarWg Uwagi = new RozpoznajTowarWg("Uwagi", ERozpoznajTowaryWg.Uwagi);
        public static readonly RozpoznajTowarWg PW1 = new RozpoznajTowarWg("Pole własne 1", ERozpoznajTowaryWg.PW1);
        public static readonly RozpoznajTowarWg PW2 = new RozpoznajTowarWg("Pole własne 2", ERozpoznajTowaryWg.PW2);
        public static readonly RozpoznajTowarWg PW3 = new RozpoznajTowarWg("Pole własne 3", ERozpoznajTowaryWg.PW3);
        public static readonly RozpoznajTowarWg PW4 = new RozpoznajTowarWg("Pole własne 4", ERozpoznajTowaryWg.PW4);
        public static readonly RozpoznajTowarWg PW5 = new RozpoznajTowarWg("Pole własne 5", ERozpoznajTowaryWg.PW5);
        public static readonly RozpoznajTowarWg PW6 = new RozpoznajTowarWg("Pole własne 6", ERozpoznajTowaryWg.PW6);
        public static readonly RozpoznajTowarWg PW7 = new RozpoznajTowarWg("Pole własne 7", ERozpoznajTowaryWg.PW7);
        public static readonly RozpoznajTowarWg PW8 = new RozpoznajTowarWg("Pole własne 8", ERozpoznajTowaryWg.PW8);
        public static readonly RozpoznajTowarWg PW_Dowolne = new RozpoznajTowarWg("Pole własne dowolne", ERozpoznajTowaryWg.PW_dowolne);
        public static readonly RozpoznajTowarWg Dowolne = new RozpoznajTowarWg("Dowolne pole", ERozpoznajTowaryWg.Dowolne);

        /// <summary>
        /// Same as the contractor class: Nazwa stays null and Typ keeps its enum default until
        /// assigned.
        /// </summary>
        public RozpoznajTowarWg()
        {
        }

        public RozpoznajTowarWg(string nazwa, ERozpoznajTowaryWg typ)
        {
            Nazwa = nazwa;
            Typ = typ;
        }

        public override string ToString()
        {
            return Nazwa;
        }

        /// <summary>
        /// Returns the sixteen options in this order, not declaration order: SymbolUDostawcy comes
        /// second and Uwagi comes before Opis, so callers that pick by index get this sequence.
        /// </summary>
        public static List<RozpoznajTowarWg> Lista()
        {
            return new List<RozpoznajTowarWg>() { Symbol, SymbolUDostawcy, NazwaTowaru, KodKreskowy, Uwagi, Opis, PW1, PW2, PW3, PW4, PW5, PW6, PW7, PW8, PW_Dowolne, Dowolne };
        }
    }
}
