/*
 * Defines the choices for what happens to source files after an import, as three shared instances
 * that each pair a display label with an EAkcjaPoImporcie value.
 */
using System.Collections.Generic;

namespace NexoImporterFakturXML
{
    public sealed class AkcjaPoImporcie
    {
        public string Nazwa { get; set; }
        public EAkcjaPoImporcie Typ { get; set; }

        public AkcjaPoImporcie()
        {
        }

        public AkcjaPoImporcie(string nazwa, EAkcjaPoImporcie typ)
        {
            Nazwa = nazwa;
            Typ = typ;
        }

        /// <summary>
        /// Returns the label, so showing the object anywhere shows its label.
        /// </summary>
        public override string ToString() => Nazwa;

        public static readonly AkcjaPoImporcie NicNieRob = new AkcjaPoImporcie("Nie ruszaj plików", EAkcjaPoImporcie.NicNieRob);
        public static readonly AkcjaPoImporcie Przenies = new AkcjaPoImporcie("Przenieś do katalogu", EAkcjaPoImporcie.Przenies);
        public static readonly AkcjaPoImporcie Usun = new AkcjaPoImporcie("Usuń pliki", EAkcjaPoImporcie.Usun);

        /// <summary>
        /// Each call returns a new list holding the same three shared instances; Equals is not
        /// overridden, so compare by Typ when an instance may not be one of these.
        /// </summary>
        public static List<AkcjaPoImporcie> Lista() => new List<AkcjaPoImporcie>() { NicNieRob, Przenies, Usun };
    }
}
