/*
 * Per-user settings store for the start and import windows, read and written through one shared
 * Default instance. Each property reads and writes the base class's string-keyed value bag under
 * its own name and casts the result to its declared type. Values stay in memory until the base
 * class's Save is called. Defaults come from the DefaultSettingValue text, converted to the
 * property type: empty text for strings, False for flags and 0 for numbers.
 */
namespace NexoImporterFakturXML.Properties
{
    /// <summary>
    /// Ustawienia użytkownika programu (okno startowe i okno importu); listy profili połączeń są łączone znakiem ';'
    /// </summary>
    internal sealed class Settings : System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// Created once, when the class is first used; Synchronized wraps it so that access from
        /// different threads goes through the base class's lock.
        /// </summary>
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        /// <summary>
        /// Every caller shares this instance, so a value set in one window is seen by the others at
        /// once, even before it is saved.
        /// </summary>
        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// The key passed to the indexer must equal the property name: with
        /// ApplicationSettingsBase, a key that names no setting property throws
        /// SettingsPropertyNotFoundException instead of returning a default.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("")]
        public string serwer
        {
            // The string cast yields null for a null stored object; the stored object is otherwise
            // the string given to the setter or the converted default.
            get { return (string)this["serwer"]; }
            // Assigning raises the base class's SettingChanging event first, which a handler can
            // cancel, then PropertyChanged; nothing is written to disk at this point.
            set { this["serwer"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("")]
        public string sqluser
        {
            get { return (string)this["sqluser"]; }
            set { this["sqluser"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("")]
        public string sqlpass
        {
            get { return (string)this["sqlpass"]; }
            set { this["sqlpass"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("")]
        public string podmiot
        {
            get { return (string)this["podmiot"]; }
            set { this["podmiot"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("")]
        public string login
        {
            get { return (string)this["login"]; }
            set { this["login"] = value; }
        }

        /// <summary>
        /// KreatorSkrotuWindow passes nip unchanged as the -nip argument of the batch command it
        /// builds.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("")]
        public string nip
        {
            get { return (string)this["nip"]; }
            set { this["nip"] = value; }
        }

        /// <summary>
        /// When KreatorSkrotuWindow builds the batch command, it removes every space from klucz
        /// before quoting it as -klucz, so a value stored as "AB CD" is passed as "ABCD".
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("")]
        public string klucz
        {
            get { return (string)this["klucz"]; }
            set { this["klucz"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("")]
        public string dostosowano_DoWersji
        {
            get { return (string)this["dostosowano_DoWersji"]; }
            set { this["dostosowano_DoWersji"] = value; }
        }

        /// <summary>
        /// Holds a joined list as one string; this class stores the text as given and neither
        /// splits nor validates it.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("")]
        public string serwery
        {
            get { return (string)this["serwery"]; }
            set { this["serwery"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("")]
        public string sqlusery
        {
            get { return (string)this["sqlusery"]; }
            set { this["sqlusery"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("")]
        public string sqlpassy
        {
            get { return (string)this["sqlpassy"]; }
            set { this["sqlpassy"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("")]
        public string podmioty
        {
            get { return (string)this["podmioty"]; }
            set { this["podmioty"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("")]
        public string loginy
        {
            get { return (string)this["loginy"]; }
            set { this["loginy"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("")]
        public string nipy
        {
            get { return (string)this["nipy"]; }
            set { this["nipy"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("")]
        public string klucze
        {
            get { return (string)this["klucze"]; }
            set { this["klucze"] = value; }
        }

        /// <summary>
        /// autentykacje is a text setting, while autentykacja further down is a single flag; they
        /// use separate keys and this class does not keep them in step.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("")]
        public string autentykacje
        {
            get { return (string)this["autentykacje"]; }
            set { this["autentykacje"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("")]
        public string wybranyMag
        {
            get { return (string)this["wybranyMag"]; }
            set { this["wybranyMag"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("")]
        public string wybranyOddzial
        {
            get { return (string)this["wybranyOddzial"]; }
            set { this["wybranyOddzial"] = value; }
        }

        /// <summary>
        /// UI_KhSymbol and the other string UI_ settings start as empty text; because the property
        /// type is string, the default "" is stored as an empty string, not null.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("")]
        public string UI_KhSymbol
        {
            get { return (string)this["UI_KhSymbol"]; }
            set { this["UI_KhSymbol"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("")]
        public string UI_AutoOperFolder
        {
            get { return (string)this["UI_AutoOperFolder"]; }
            set { this["UI_AutoOperFolder"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("")]
        public string UI_PoImporcieFolder
        {
            get { return (string)this["UI_PoImporcieFolder"]; }
            set { this["UI_PoImporcieFolder"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("")]
        public string UI_BledyFolder
        {
            get { return (string)this["UI_BledyFolder"]; }
            set { this["UI_BledyFolder"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("")]
        public string UI_StatusSp
        {
            get { return (string)this["UI_StatusSp"]; }
            set { this["UI_StatusSp"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("")]
        public string UI_StatusZak
        {
            get { return (string)this["UI_StatusZak"]; }
            set { this["UI_StatusZak"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("")]
        public string UI_StatusZk
        {
            get { return (string)this["UI_StatusZk"]; }
            set { this["UI_StatusZk"] = value; }
        }

        /// <summary>
        /// Boolean settings unbox the stored object with (bool); the default text "False" is
        /// converted to a bool when first read, so the cast holds.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("False")]
        public bool autentykacja
        {
            get { return (bool)this["autentykacja"]; }
            set { this["autentykacja"] = value; }
        }

        /// <summary>
        /// dostosowano is a flag and dostosowano_DoWersji a separate text setting; setting one here
        /// does not change the other.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("False")]
        public bool dostosowano
        {
            get { return (bool)this["dostosowano"]; }
            set { this["dostosowano"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("False")]
        public bool UI_DokWymusTyp
        {
            get { return (bool)this["UI_DokWymusTyp"]; }
            set { this["UI_DokWymusTyp"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("False")]
        public bool UI_KhAktualizuj
        {
            get { return (bool)this["UI_KhAktualizuj"]; }
            set { this["UI_KhAktualizuj"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("False")]
        public bool UI_KhTelefonPodstawowy
        {
            get { return (bool)this["UI_KhTelefonPodstawowy"]; }
            set { this["UI_KhTelefonPodstawowy"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("False")]
        public bool UI_KhUstaw
        {
            get { return (bool)this["UI_KhUstaw"]; }
            set { this["UI_KhUstaw"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("False")]
        public bool UI_MagWymus
        {
            get { return (bool)this["UI_MagWymus"]; }
            set { this["UI_MagWymus"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("False")]
        public bool liczOdNetto
        {
            get { return (bool)this["liczOdNetto"]; }
            set { this["liczOdNetto"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("False")]
        public bool liczOdAutomatycznie
        {
            get { return (bool)this["liczOdAutomatycznie"]; }
            set { this["liczOdAutomatycznie"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("False")]
        public bool ignorujJm
        {
            get { return (bool)this["ignorujJm"]; }
            set { this["ignorujJm"] = value; }
        }

        /// <summary>
        /// Like every flag in this class, this one starts False and stays so until it is set to
        /// true and saved.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("False")]
        public bool UI_DokIgnorujFormePlatnosci
        {
            get { return (bool)this["UI_DokIgnorujFormePlatnosci"]; }
            set { this["UI_DokIgnorujFormePlatnosci"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("False")]
        public bool UI_IgnorujNumerDok
        {
            get { return (bool)this["UI_IgnorujNumerDok"]; }
            set { this["UI_IgnorujNumerDok"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("False")]
        public bool UI_DokNieimportujGdyNiedasieNumeru
        {
            get { return (bool)this["UI_DokNieimportujGdyNiedasieNumeru"]; }
            set { this["UI_DokNieimportujGdyNiedasieNumeru"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("False")]
        public bool UI_DokOznaczJakoZafiskalizowane
        {
            get { return (bool)this["UI_DokOznaczJakoZafiskalizowane"]; }
            set { this["UI_DokOznaczJakoZafiskalizowane"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("False")]
        public bool UI_BledyPrzenies
        {
            get { return (bool)this["UI_BledyPrzenies"]; }
            set { this["UI_BledyPrzenies"] = value; }
        }

        /// <summary>
        /// Integer settings unbox with (int); with the default text "0" each one starts at 0 until
        /// set.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("0")]
        public int wybranyIndexRozpTw
        {
            get { return (int)this["wybranyIndexRozpTw"]; }
            set { this["wybranyIndexRozpTw"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("0")]
        public int wybranyIndexRozpKh
        {
            get { return (int)this["wybranyIndexRozpKh"]; }
            set { this["wybranyIndexRozpKh"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("0")]
        public int wybranyIndexTypDok
        {
            get { return (int)this["wybranyIndexTypDok"]; }
            set { this["wybranyIndexTypDok"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("0")]
        public int wybranyIndexSkutekMag
        {
            get { return (int)this["wybranyIndexSkutekMag"]; }
            set { this["wybranyIndexSkutekMag"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("0")]
        public int wybranyIndexRodzajAsor
        {
            get { return (int)this["wybranyIndexRodzajAsor"]; }
            set { this["wybranyIndexRodzajAsor"] = value; }
        }

        /// <summary>
        /// A plain int defaulting to 0; nothing in this class ties it to RodzajRabatu or
        /// ERodzajRabatu, so the code reading it decides how it maps.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("0")]
        public int UI_DokRodzajRabatu
        {
            get { return (int)this["UI_DokRodzajRabatu"]; }
            set { this["UI_DokRodzajRabatu"] = value; }
        }

        /// <summary>
        /// Starts at 0, and this class checks no range, so any limit on the value lies with the
        /// code that reads it.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("0")]
        public int UI_AutoOperInterwal
        {
            get { return (int)this["UI_AutoOperInterwal"]; }
            set { this["UI_AutoOperInterwal"] = value; }
        }

        /// <summary>
        /// Holds an EAkcjaPoImporcie as its number, as that enum's comment describes: the default 0
        /// is Nic (also named NicNieRob), 1 is Przenies and 2 is Usun. Any other int can also be
        /// stored, and casting it back gives an enum value with no named member.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("0")]
        public int UI_PoImporcieAkcja
        {
            get { return (int)this["UI_PoImporcieAkcja"]; }
            set { this["UI_PoImporcieAkcja"] = value; }
        }
    }
}
