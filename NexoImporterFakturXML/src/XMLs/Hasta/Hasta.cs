/*
 * XmlSerializer bindings for a FAKTURA document: a header with number, dates, payment fields and
 * totals, the SPRZEDAWCA and ODBIORCA groups, and a POZYCJE wrapper that holds repeated POZYCJA
 * items. Every mapped member is a plain string, including quantities, prices, amounts, dates and
 * coordinates. Reading therefore never fails on a malformed value, and no number or date is
 * checked here, so each consumer must parse and validate the text itself. Absent elements leave
 * their properties null.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.Hasta
{
	/// <summary>
	/// Each POZYCJA repeats the KODCYF_MAG and KODCYF elements that FAKTURA also carries, plus its
	/// own FAKTURAS_NR and FAKTURAS_LP. Nothing in these classes ties them to the header values or
	/// checks their order.
	/// </summary>
	[XmlRoot(ElementName = "POZYCJA")]
	public class POZYCJA
	{
		[XmlElement(ElementName = "KODCYF_MAG")]
		public string KODCYF_MAG { get; set; }
		[XmlElement(ElementName = "KODCYF")]
		public string KODCYF { get; set; }
		[XmlElement(ElementName = "FAKTURAS_NR")]
		public string FAKTURAS_NR { get; set; }
		[XmlElement(ElementName = "FAKTURAS_LP")]
		public string FAKTURAS_LP { get; set; }
		[XmlElement(ElementName = "FAKTURAS_KOD")]
		public string FAKTURAS_KOD { get; set; }
		[XmlElement(ElementName = "FAKTURAS_NAZWA")]
		public string FAKTURAS_NAZWA { get; set; }
		[XmlElement(ElementName = "FAKTURAS_EAN")]
		public string FAKTURAS_EAN { get; set; }
		[XmlElement(ElementName = "FAKTURAS_SWWPKWIU")]
		public string FAKTURAS_SWWPKWIU { get; set; }
		/// <summary>
		/// FAKTURAS_ILOSC and the price, VAT and value fields around it are kept as text, so any
		/// decimal separator or digit grouping in the XML reaches the consumer unchanged.
		/// </summary>
		[XmlElement(ElementName = "FAKTURAS_ILOSC")]
		public string FAKTURAS_ILOSC { get; set; }
		[XmlElement(ElementName = "FAKTURAS_JM")]
		public string FAKTURAS_JM { get; set; }
		[XmlElement(ElementName = "FAKTURAS_UPUST")]
		public string FAKTURAS_UPUST { get; set; }
		[XmlElement(ElementName = "FAKTURAS_CENANETTO")]
		public string FAKTURAS_CENANETTO { get; set; }
		[XmlElement(ElementName = "FAKTURAS_WARTOSCNETTO")]
		public string FAKTURAS_WARTOSCNETTO { get; set; }
		[XmlElement(ElementName = "FAKTURAS_VAT")]
		public string FAKTURAS_VAT { get; set; }
		[XmlElement(ElementName = "FAKTURAS_WARTOSCVAT")]
		public string FAKTURAS_WARTOSCVAT { get; set; }
		[XmlElement(ElementName = "FAKTURAS_WARTOSCBRUTTO")]
		public string FAKTURAS_WARTOSCBRUTTO { get; set; }
		[XmlElement(ElementName = "FAKTURAS_CENABRUTTO")]
		public string FAKTURAS_CENABRUTTO { get; set; }
		/// <summary>
		/// FAKTURAS_ILOSCSZTUK, FAKTURAS_CENANETTOSZTUKA and FAKTURAS_ILOSCOPAKOWAN are read as
		/// separate elements, and none of them is derived here from FAKTURAS_ILOSC or
		/// FAKTURAS_CENANETTO.
		/// </summary>
		[XmlElement(ElementName = "FAKTURAS_ILOSCSZTUK")]
		public string FAKTURAS_ILOSCSZTUK { get; set; }
		[XmlElement(ElementName = "FAKTURAS_CENANETTOSZTUKA")]
		public string FAKTURAS_CENANETTOSZTUKA { get; set; }
		[XmlElement(ElementName = "FAKTURAS_ILOSCOPAKOWAN")]
		public string FAKTURAS_ILOSCOPAKOWAN { get; set; }
		[XmlElement(ElementName = "FAKTURAS_UKRYJ")]
		public string FAKTURAS_UKRYJ { get; set; }
		[XmlElement(ElementName = "FAKTURAS_SATELITA")]
		public string FAKTURAS_SATELITA { get; set; }
	}

	[XmlRoot(ElementName = "POZYCJE")]
	public class POZYCJE
	{
		/// <summary>
		/// Each POZYCJA child becomes one list entry in document order. The XmlElement mapping adds
		/// no wrapper, so the POZYCJE class itself supplies the enclosing element.
		/// </summary>
		[XmlElement(ElementName = "POZYCJA")]
		public List<POZYCJA> POZYCJA { get; set; }
	}

	[XmlRoot(ElementName = "FAKTURA")]
	public class FAKTURA
	{
		[XmlElement(ElementName = "FAKTURA_NR")]
		public string FAKTURA_NR { get; set; }
		[XmlElement(ElementName = "KODCYF_MAG")]
		public string KODCYF_MAG { get; set; }
		[XmlElement(ElementName = "KODCYF")]
		public string KODCYF { get; set; }
		/// <summary>
		/// Both FAKTURA_DATA fields are raw strings, and no date format is imposed when reading.
		/// </summary>
		[XmlElement(ElementName = "FAKTURA_DATAWYSTAWIENIA")]
		public string FAKTURA_DATAWYSTAWIENIA { get; set; }
		[XmlElement(ElementName = "FAKTURA_DATASPRZEDAZY")]
		public string FAKTURA_DATASPRZEDAZY { get; set; }
		[XmlElement(ElementName = "FAKTURA_SPOSOBZAPLATY")]
		public string FAKTURA_SPOSOBZAPLATY { get; set; }
		[XmlElement(ElementName = "FAKTURA_TERMINPLATNOSCI")]
		public string FAKTURA_TERMINPLATNOSCI { get; set; }
		/// <summary>
		/// The header totals are strings too and are not compared with the sums of the POZYCJA
		/// values.
		/// </summary>
		[XmlElement(ElementName = "FAKTURA_WARTOSCNETTO")]
		public string FAKTURA_WARTOSCNETTO { get; set; }
		[XmlElement(ElementName = "FAKTURA_WARTOSCVAT")]
		public string FAKTURA_WARTOSCVAT { get; set; }
		[XmlElement(ElementName = "FAKTURA_WARTOSCBRUTTO")]
		public string FAKTURA_WARTOSCBRUTTO { get; set; }
		[XmlElement(ElementName = "FAKTURA_OPIS")]
		public string FAKTURA_OPIS { get; set; }
		[XmlElement(ElementName = "FAKTURA_PLIK")]
		public string FAKTURA_PLIK { get; set; }
		[XmlElement(ElementName = "FAKTURA_STATUS")]
		public string FAKTURA_STATUS { get; set; }
		[XmlElement(ElementName = "FAKTURA_KWOTADOZAPLATY")]
		public string FAKTURA_KWOTADOZAPLATY { get; set; }
		/// <summary>
		/// This element is UKRYJ without the FAKTURA_ prefix that FAKTURA_SATELITA has.
		/// XmlSerializer matches names exactly and case-sensitively, and a mismatched element is
		/// skipped, leaving the property null.
		/// </summary>
		[XmlElement(ElementName = "UKRYJ")]
		public string UKRYJ { get; set; }
		[XmlElement(ElementName = "FAKTURA_SATELITA")]
		public string FAKTURA_SATELITA { get; set; }
		/// <summary>
		/// The SPRZEDAWCA group maps NAZWA, ULICA, NRBUDYNKU, NRMIESZKANIA, KOD, MIASTO, IMIE,
		/// NAZWISKO and the other parts as separate elements, and any one left out of the XML
		/// simply stays null.
		/// </summary>
		[XmlElement(ElementName = "FAKTURA_SPRZEDAWCA_NAZWA")]
		public string FAKTURA_SPRZEDAWCA_NAZWA { get; set; }
		[XmlElement(ElementName = "FAKTURA_SPRZEDAWCA_ULICA")]
		public string FAKTURA_SPRZEDAWCA_ULICA { get; set; }
		[XmlElement(ElementName = "FAKTURA_SPRZEDAWCA_NRBUDYNKU")]
		public string FAKTURA_SPRZEDAWCA_NRBUDYNKU { get; set; }
		[XmlElement(ElementName = "FAKTURA_SPRZEDAWCA_NRMIESZKANIA")]
		public string FAKTURA_SPRZEDAWCA_NRMIESZKANIA { get; set; }
		[XmlElement(ElementName = "FAKTURA_SPRZEDAWCA_KOD")]
		public string FAKTURA_SPRZEDAWCA_KOD { get; set; }
		[XmlElement(ElementName = "FAKTURA_SPRZEDAWCA_MIASTO")]
		public string FAKTURA_SPRZEDAWCA_MIASTO { get; set; }
		[XmlElement(ElementName = "FAKTURA_SPRZEDAWCA_NIP")]
		public string FAKTURA_SPRZEDAWCA_NIP { get; set; }
		[XmlElement(ElementName = "FAKTURA_SPRZEDAWCA_REGON")]
		public string FAKTURA_SPRZEDAWCA_REGON { get; set; }
		[XmlElement(ElementName = "FAKTURA_SPRZEDAWCA_KONTOBANKOWE")]
		public string FAKTURA_SPRZEDAWCA_KONTOBANKOWE { get; set; }
		[XmlElement(ElementName = "FAKTURA_SPRZEDAWCA_OPIS")]
		public string FAKTURA_SPRZEDAWCA_OPIS { get; set; }
		[XmlElement(ElementName = "FAKTURA_SPRZEDAWCA_IMIE")]
		public string FAKTURA_SPRZEDAWCA_IMIE { get; set; }
		[XmlElement(ElementName = "FAKTURA_SPRZEDAWCA_NAZWISKO")]
		public string FAKTURA_SPRZEDAWCA_NAZWISKO { get; set; }
		[XmlElement(ElementName = "FAKTURA_SPRZEDAWCA_WOJEWODZTWO")]
		public string FAKTURA_SPRZEDAWCA_WOJEWODZTWO { get; set; }
		/// <summary>
		/// GEO_DL and GEO_SZ are strings, so no numeric format or range is checked on reading.
		/// </summary>
		[XmlElement(ElementName = "FAKTURA_SPRZEDAWCA_GEO_DL")]
		public string FAKTURA_SPRZEDAWCA_GEO_DL { get; set; }
		[XmlElement(ElementName = "FAKTURA_SPRZEDAWCA_GEO_SZ")]
		public string FAKTURA_SPRZEDAWCA_GEO_SZ { get; set; }

		/// <summary>
		/// The ODBIORCA group mirrors the SPRZEDAWCA group except that it has no KONTOBANKOWE
		/// element.
		/// </summary>
		[XmlElement(ElementName = "FAKTURA_ODBIORCA_NAZWA")]
		public string FAKTURA_ODBIORCA_NAZWA { get; set; }
		[XmlElement(ElementName = "FAKTURA_ODBIORCA_ULICA")]
		public string FAKTURA_ODBIORCA_ULICA { get; set; }
		[XmlElement(ElementName = "FAKTURA_ODBIORCA_NRBUDYNKU")]
		public string FAKTURA_ODBIORCA_NRBUDYNKU { get; set; }
		[XmlElement(ElementName = "FAKTURA_ODBIORCA_NRMIESZKANIA")]
		public string FAKTURA_ODBIORCA_NRMIESZKANIA { get; set; }
		[XmlElement(ElementName = "FAKTURA_ODBIORCA_KOD")]
		public string FAKTURA_ODBIORCA_KOD { get; set; }
		[XmlElement(ElementName = "FAKTURA_ODBIORCA_MIASTO")]
		public string FAKTURA_ODBIORCA_MIASTO { get; set; }
		[XmlElement(ElementName = "FAKTURA_ODBIORCA_NIP")]
		public string FAKTURA_ODBIORCA_NIP { get; set; }
		[XmlElement(ElementName = "FAKTURA_ODBIORCA_REGON")]
		public string FAKTURA_ODBIORCA_REGON { get; set; }
		[XmlElement(ElementName = "FAKTURA_ODBIORCA_OPIS")]
		public string FAKTURA_ODBIORCA_OPIS { get; set; }
		[XmlElement(ElementName = "FAKTURA_ODBIORCA_IMIE")]
		public string FAKTURA_ODBIORCA_IMIE { get; set; }
		[XmlElement(ElementName = "FAKTURA_ODBIORCA_NAZWISKO")]
		public string FAKTURA_ODBIORCA_NAZWISKO { get; set; }
		[XmlElement(ElementName = "FAKTURA_ODBIORCA_WOJEWODZTWO")]
		public string FAKTURA_ODBIORCA_WOJEWODZTWO { get; set; }
		[XmlElement(ElementName = "FAKTURA_ODBIORCA_GEO_DL")]
		public string FAKTURA_ODBIORCA_GEO_DL { get; set; }
		[XmlElement(ElementName = "FAKTURA_ODBIORCA_GEO_SZ")]
		public string FAKTURA_ODBIORCA_GEO_SZ { get; set; }
		[XmlElement(ElementName = "SATELITA_ID")]
		public string SATELITA_ID { get; set; }
		/// <summary>
		/// Null when the XML has no POZYCJE element.
		/// </summary>
		[XmlElement(ElementName = "POZYCJE")]
		public POZYCJE POZYCJE { get; set; }

	}

}
