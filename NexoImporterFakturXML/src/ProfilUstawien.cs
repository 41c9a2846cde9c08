/*
 * Holds one named settings profile as plain read/write properties, which XmlSerializer can write
 * and read because the class is public and has the implicit parameterless constructor. The
 * properties cover document type, contractor and product handling, warehouse and statuses,
 * calculation mode, the watched folder for automatic operations with its interval, and where files
 * go after import or on error.
 */
using System.Xml.Serialization;

namespace NexoImporterFakturXML
{
    /// <summary>
    /// Fixes the XML type name as ProfilUstawien, so saved profiles still match if the class is
    /// renamed.
    /// </summary>
    [XmlType("ProfilUstawien")]
    public class ProfilUstawien
    {
        public string NazwaProfilu { get; set; }
        public string SciezkaPliku { get; set; }
        public int WybranyIndexTypDok { get; set; }
        public bool DokWymusTyp { get; set; }
        public bool IgnorujNumerDok { get; set; }
        public bool DokNieimportujGdyNiedasieNumeru { get; set; }
        public bool DokOznaczJakoZafiskalizowane { get; set; }
        public int WybranyIndexRozpTw { get; set; }
        public int WybranyIndexRodzajAsor { get; set; }
        public int WybranyIndexRozpKh { get; set; }
        public bool KhAktualizuj { get; set; }
        public bool KhTelefonPodstawowy { get; set; }
        public bool KhUstaw { get; set; }
        public string KhSymbol { get; set; }
        public string WybranyOddzial { get; set; }
        public string WybranyMag { get; set; }
        public bool MagWymus { get; set; }
        public string StatusSp { get; set; }
        public string StatusZak { get; set; }
        public string StatusZk { get; set; }
        public bool IgnorujJm { get; set; }
        public bool LiczOdNetto { get; set; }
        public bool LiczOdAutomatycznie { get; set; }
        public bool DokIgnorujFormePlatnosci { get; set; }
        public int DokRodzajRabatu { get; set; }
        public string AutoOperFolder { get; set; }
        public int AutoOperInterwal { get; set; }
        public bool AutoOperUsuwajPliki { get; set; }
        public bool AutoOperacjeUruchamiaj { get; set; }
        /// <summary>
        /// XmlSerializer writes enum values by member name, so renaming an EAkcjaPoImporcie member
        /// stops older saved profiles from reading back.
        /// </summary>
        public EAkcjaPoImporcie PoImporcieAkcja { get; set; }
        public string PoImporcieFolder { get; set; }
        public bool BledyPrzenies { get; set; }
        public string BledyFolder { get; set; }
    }
}
