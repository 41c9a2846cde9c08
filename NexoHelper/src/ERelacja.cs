/*
 * Declares the enumerations that serve as setting types in this namespace; Ustawienia holds
 * several of them, some as nullable fields. No member is given an explicit value, so each member's
 * underlying number is its position counting from zero, and reordering members changes those
 * numbers.
 */
namespace NexoHelper
{
    public enum ERodzajAsor
    {
        Towar,
        Komplet,
        Opakowanie,
        Usluga,
        Oplata,
        UslugaJednorazowa,
        /// <summary>
        /// Brak is the last member, with value 6, so default(ERodzajAsor) is Towar, not Brak.
        /// </summary>
        Brak
    }

    public enum ERozpoznajTowaryWg
    {
        Symbol,
        NazwaTowaru,
        KodKreskowy,
        SymbolUDostawcy,
        Opis,
        Uwagi,
        PW1,
        PW2,
        PW3,
        PW4,
        PW5,
        PW6,
        PW7,
        PW8,
        /// <summary>
        /// PW1 to PW8 take values 6 to 13, so PW_dowolne is 14 and Dowolne is 15.
        /// </summary>
        PW_dowolne,
        Dowolne
    }

    public enum ERozpoznajKontrahentaWg
    {
        Symbol,
        Nazwa,
        NIP,
        EMail,
        PESEL,
        Dowolny
    }

    public enum EStatusDokumentu
    {
        Wykonany,
        Odlozony
    }

    public enum EStatusDokumentuSp
    {
        W_Wydany,
        R_PelnaRezerwacjaDostaw,
        C_CzesciowaRezerwacjaDostaw,
        O_Odlozony,
        B_Blokada
    }
    public enum EStatusDokumentuZak
    {
        P_Przyjety,
        O_Odlozony,
        B_Blokada
    }

    public enum EStatusDokumentuZk
    {
        B_BezRezerwacji,
        R_PelnaRezerwacjaDostaw,
        C_CzesciowaRezerwacjaDostaw,
        S_RezerwacjaStanu,
        Z_Zrealizowane,
        A_Anulowane
    }

    public enum ERodzajRabatu
    {
        ProcentowyOdCeny,
        ProcentowyOdWartosci,
        KwotowyOdCeny,
        KwotowyOdWartosci
    }


}
