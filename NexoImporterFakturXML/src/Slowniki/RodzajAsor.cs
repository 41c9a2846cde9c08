/*
 * Pairs a display label with an ERodzajAsor value for choosing what kind an item is added as, or
 * not adding it. Seven shared static instances cover the choices, and Lista returns them in a
 * fixed order ending with Brak.
 */
using System.Collections.Generic;
using NexoHelper;

namespace NexoImporterFakturXML
{
    public sealed class RodzajAsor
    {
        public string Nazwa { get; set; }

        public ERodzajAsor Typ { get; set; }

        public RodzajAsor() { }

        public RodzajAsor(string nazwa, ERodzajAsor typ)
        {
            this.Nazwa = nazwa;
            Typ = typ;
        }

        public static readonly RodzajAsor Towar = new RodzajAsor("Dodaj jako Towar", ERodzajAsor.Towar);
        public static readonly RodzajAsor Komplet = new RodzajAsor("Dodaj jako Komplet", ERodzajAsor.Komplet);
        public static readonly RodzajAsor Opakowanie = new RodzajAsor("Dodaj jako Opakowanie", ERodzajAsor.Opakowanie);
        public static readonly RodzajAsor Usluga = new RodzajAsor("Dodaj jako Usługa", ERodzajAsor.Usluga);
        public static readonly RodzajAsor Oplata = new RodzajAsor("Dodaj jako Opłata", ERodzajAsor.Oplata);
        public static readonly RodzajAsor UslugaJednorazowa = new RodzajAsor("Dodaj jako Usługa Jednorazowa", ERodzajAsor.UslugaJednorazowa);
        public static readonly RodzajAsor Brak = new RodzajAsor("Nie dodawaj", ERodzajAsor.Brak);
        

        /// <summary>
        /// Returns the label, so list controls showing these objects display Nazwa.
        /// </summary>
        public override string ToString()
        {
            return Nazwa;
        }

        /// <summary>
        /// Builds a new list on each call, so callers may reorder or trim it, but its items are the
        /// shared static instances.
        /// </summary>
        public static List<RodzajAsor> Lista()
        {
            return new List<RodzajAsor>()
            {
                Towar,Komplet,Opakowanie,Usluga,Oplata,UslugaJednorazowa,Brak
            };
        }
    }
}
