/*
 * Pairs a display name with an ERodzajRabatu for the four discount kinds. ToString returns the
 * name, so a bound list shows it. The four static instances are shared, and Lista builds a new
 * list of them in a fixed order on each call.
 */
using System.Collections.Generic;
using NexoHelper;

namespace NexoImporterFakturXML
{
    public sealed class RodzajRabatu
    {
        public string Nazwa { get; set; }

        public ERodzajRabatu Typ { get; set; }

        public RodzajRabatu() { }

        public RodzajRabatu(string nazwa, ERodzajRabatu typ)
        {
            this.Nazwa = nazwa;
            Typ = typ;
        }

        public static readonly RodzajRabatu ProcentowyOdCeny = new RodzajRabatu("Procentowy od ceny", ERodzajRabatu.ProcentowyOdCeny);
        public static readonly RodzajRabatu ProcentowyOdWartosci = new RodzajRabatu("Procentowy od wartości", ERodzajRabatu.ProcentowyOdWartosci);
        public static readonly RodzajRabatu KwotowyOdCeny = new RodzajRabatu("Kwotowy od ceny", ERodzajRabatu.KwotowyOdCeny);
        public static readonly RodzajRabatu KwotowyOdWartosci = new RodzajRabatu("Kwotowy od wartości", ERodzajRabatu.KwotowyOdWartosci);

        public override string ToString()
        {
            return Nazwa;
        }

        /// <summary>
        /// A new list is built on each call, so changing its entries does not affect other callers,
        /// though the items are the same shared, mutable objects.
        /// </summary>
        public static List<RodzajRabatu> Lista()
        {
            return new List<RodzajRabatu>()
            {
                ProcentowyOdCeny,ProcentowyOdWartosci,KwotowyOdCeny,KwotowyOdWartosci
            };
        }
    }
}
