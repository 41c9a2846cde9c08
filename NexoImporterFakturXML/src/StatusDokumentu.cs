/*
 * Represents one selectable document status: a display label plus one of four nullable NexoHelper
 * enum values, with the constructor chosen deciding which one is set. Static instances form four
 * fixed option sets, returned by Lista, ListaSp, ListaZak and ListaZk; the last three can start
 * with Automatyczny. ZnajdzSp turns a stored label back into an SP instance. Code reading a status
 * tells its kind by which of Status, StatusSp, StatusZak or StatusZk is non-null.
 */
using NexoHelper;
using System.Collections.Generic;
using System.Linq;

namespace NexoImporterFakturXML
{
    public sealed class StatusDokumentu
    {
        public string Nazwa { get; set; }
        public EStatusDokumentu? Status { get; set; }
        public EStatusDokumentuSp? StatusSp { get; set; }
        public EStatusDokumentuZak? StatusZak { get; set; }
        public EStatusDokumentuZk? StatusZk { get; set; }

        /// <summary>
        /// A label that ZnajdzSp accepts in addition to "B-Blokada wydania", mapping it to
        /// SP_Blokada.
        /// </summary>
        private const string StaraNazwaBlokadySp = "W-Blokada";

        public StatusDokumentu()
        {
        }

        public StatusDokumentu(string nazwa)
        {
            Nazwa = nazwa;
        }

        public StatusDokumentu(string nazwa, EStatusDokumentu status)
        {
            Nazwa = nazwa;
            Status = status;
        }

        public StatusDokumentu(string nazwa, EStatusDokumentuSp status)
        {
            Nazwa = nazwa;
            StatusSp = status;
        }

        public StatusDokumentu(string nazwa, EStatusDokumentuZak status)
        {
            Nazwa = nazwa;
            StatusZak = status;
        }

        public StatusDokumentu(string nazwa, EStatusDokumentuZk status)
        {
            Nazwa = nazwa;
            StatusZk = status;
        }

        public static readonly StatusDokumentu Wykonany = new StatusDokumentu("Wykonany", EStatusDokumentu.Wykonany);
        public static readonly StatusDokumentu Odlozony = new StatusDokumentu("Odłożony", EStatusDokumentu.Odlozony);

        public static readonly StatusDokumentu SP_Wydany = new StatusDokumentu("W-Wydany", EStatusDokumentuSp.W_Wydany);
        public static readonly StatusDokumentu SP_PelnaRezerwacja = new StatusDokumentu("R-Pełna rezerwacja", EStatusDokumentuSp.R_PelnaRezerwacjaDostaw);
        public static readonly StatusDokumentu SP_CzesciowaRezerwacja = new StatusDokumentu("C-Częściowa rezerwacja", EStatusDokumentuSp.C_CzesciowaRezerwacjaDostaw);
        public static readonly StatusDokumentu SP_Odlozony = new StatusDokumentu("O-Odłożone wydanie", EStatusDokumentuSp.O_Odlozony);
        public static readonly StatusDokumentu SP_Blokada = new StatusDokumentu("B-Blokada wydania", EStatusDokumentuSp.B_Blokada);

        public static readonly StatusDokumentu ZAK_Przyjety = new StatusDokumentu("P-Przyjęty", EStatusDokumentuZak.P_Przyjety);
        public static readonly StatusDokumentu ZAK_Odlozony = new StatusDokumentu("O-Odłożenie przyjęcia", EStatusDokumentuZak.O_Odlozony);
        public static readonly StatusDokumentu ZAK_Blokada = new StatusDokumentu("B-Blokada", EStatusDokumentuZak.B_Blokada);

        public static readonly StatusDokumentu ZK_BezRezerwacji = new StatusDokumentu("B-Bez rezerwacji", EStatusDokumentuZk.B_BezRezerwacji);
        /// <summary>
        /// Same label as SP_PelnaRezerwacja but a separate instance carrying a ZK value, so finding
        /// a status by label needs the list for the right document kind.
        /// </summary>
        public static readonly StatusDokumentu ZK_PelnaRezerwacja = new StatusDokumentu("R-Pełna rezerwacja", EStatusDokumentuZk.R_PelnaRezerwacjaDostaw);
        public static readonly StatusDokumentu ZK_CzesciowaRezerwacja = new StatusDokumentu("C-Częściowa rezerwacja", EStatusDokumentuZk.C_CzesciowaRezerwacjaDostaw);
        public static readonly StatusDokumentu ZK_RezerwacjaStanu = new StatusDokumentu("S-Rezerwacja stanu", EStatusDokumentuZk.S_RezerwacjaStanu);
        public static readonly StatusDokumentu ZK_Zrealizowane = new StatusDokumentu("Z-Zrealizowane", EStatusDokumentuZk.Z_Zrealizowane);
        public static readonly StatusDokumentu ZK_Anulowane = new StatusDokumentu("A-Anulowane", EStatusDokumentuZk.A_Anulowane);

        /// <summary>
        /// Carries only a label; all four enum properties stay null, which is how code tells it
        /// apart from a concrete status.
        /// </summary>
        public static readonly StatusDokumentu Automatyczny = new StatusDokumentu("Automatyczny");

        public override string ToString()
        {
            return Nazwa;
        }

        /// <summary>
        /// Holds just the two general statuses with Status set, and never includes Automatyczny.
        /// </summary>
        public static List<StatusDokumentu> Lista()
        {
            return new List<StatusDokumentu>() { Wykonany, Odlozony };
        }

        /// <summary>
        /// With dodajNieokreslony true (the default), Automatyczny comes first, giving six entries.
        /// With false, only the five SP statuses are returned. Each call builds a new list of the
        /// shared instances.
        /// </summary>
        public static List<StatusDokumentu> ListaSp(bool dodajNieokreslony = true)
        {
            var lista = new List<StatusDokumentu>();
            if (dodajNieokreslony)
                lista.Add(Automatyczny);
            lista.Add(SP_Wydany);
            lista.Add(SP_PelnaRezerwacja);
            lista.Add(SP_CzesciowaRezerwacja);
            lista.Add(SP_Odlozony);
            lista.Add(SP_Blokada);
            return lista;
        }

        /// <summary>
        /// Labels are compared with ordinal, case-sensitive equality against ListaSp() including
        /// Automatyczny, so "Automatyczny" resolves too. "W-Blokada" returns SP_Blokada before the
        /// search, and an unknown or null label returns null.
        /// </summary>
        public static StatusDokumentu ZnajdzSp(string nazwa)
        {
            if (nazwa == StaraNazwaBlokadySp)
                return SP_Blokada;
            var status = ListaSp().FirstOrDefault(x => x.Nazwa == nazwa);
            return status;
        }

        /// <summary>
        /// With dodajNieokreslony false, the list holds only the three ZAK statuses; otherwise
        /// Automatyczny is first, giving four.
        /// </summary>
        public static List<StatusDokumentu> ListaZak(bool dodajNieokreslony = true)
        {
            var lista = new List<StatusDokumentu>();
            if (dodajNieokreslony)
                lista.Add(Automatyczny);
            lista.Add(ZAK_Przyjety);
            lista.Add(ZAK_Odlozony);
            lista.Add(ZAK_Blokada);
            return lista;
        }

        /// <summary>
        /// Returns six ZK statuses, or seven with Automatyczny at index 0, so index positions shift
        /// by one between the two forms.
        /// </summary>
        public static List<StatusDokumentu> ListaZk(bool dodajNieokreslony = true)
        {
            var lista = new List<StatusDokumentu>();
            if (dodajNieokreslony)
                lista.Add(Automatyczny);
            lista.Add(ZK_BezRezerwacji);
            lista.Add(ZK_PelnaRezerwacja);
            lista.Add(ZK_CzesciowaRezerwacja);
            lista.Add(ZK_RezerwacjaStanu);
            lista.Add(ZK_Zrealizowane);
            lista.Add(ZK_Anulowane);
            return lista;
        }
    }
}
