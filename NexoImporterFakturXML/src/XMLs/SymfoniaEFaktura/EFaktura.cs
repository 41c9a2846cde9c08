/*
 * Maps an electronic invoice XML onto classes for System.Xml.Serialization: a DokumentHandlowy
 * with issuer and recipient, a VAT rate, a footer with VAT amounts, repeated line items with their
 * goods, and a currency. Values are bound as raw strings, and typed views marked XmlIgnore pass
 * that string to Funkcje.PobierzDecimal or Funkcje.PobierzDate on every read and store
 * value.ToString() on every set. Several XML names, such as StawkaVAT, JednostkaMiary and Nazwa,
 * map to a class under one parent and to a plain string under another, so the property type in
 * each parent decides the shape expected.
 */
using zenrilor.PreEncjeERP;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.SymfoniaEFaktura
{
	/// <summary>
	/// The root element name contains a hyphen, which a C# identifier cannot hold, so ElementName
	/// spells it out; this class binds only Wersja, and other children of e-Faktura are not bound
	/// by it.
	/// </summary>
	[XmlRoot(ElementName = "e-Faktura")]
	public class EFaktura
	{
		[XmlElement(ElementName = "Wersja")]
		public string Wersja { get; set; }
	}


	/// <summary>
	/// Issuer data as child elements kept as strings; identifiers such as NIP, REGON or the bank
	/// account number are neither parsed nor checked here.
	/// </summary>
	[XmlRoot(ElementName = "Wystawca")]
	public class Wystawca
	{
		[XmlElement(ElementName = "GUID")]
		public string GUID { get; set; }
		[XmlElement(ElementName = "Kod")]
		public string Kod { get; set; }
		[XmlElement(ElementName = "Nazwa")]
		public string Nazwa { get; set; }
		[XmlElement(ElementName = "Ulica")]
		public string Ulica { get; set; }
		[XmlElement(ElementName = "NumerDomu")]
		public string NumerDomu { get; set; }
		[XmlElement(ElementName = "NumerLokalu")]
		public string NumerLokalu { get; set; }
		[XmlElement(ElementName = "KodPocztowy")]
		public string KodPocztowy { get; set; }
		[XmlElement(ElementName = "Miejscowosc")]
		public string Miejscowosc { get; set; }
		[XmlElement(ElementName = "Wojewodztwo")]
		public string Wojewodztwo { get; set; }
		[XmlElement(ElementName = "Kraj")]
		public string Kraj { get; set; }
		[XmlElement(ElementName = "NIP")]
		public string NIP { get; set; }
		[XmlElement(ElementName = "REGON")]
		public string REGON { get; set; }
		[XmlElement(ElementName = "PESEL")]
		public string PESEL { get; set; }
		[XmlElement(ElementName = "VIES")]
		public string VIES { get; set; }
		[XmlElement(ElementName = "VATUE")]
		public string VATUE { get; set; }
		[XmlElement(ElementName = "NumerRachunkuBankowego")]
		public string NumerRachunkuBankowego { get; set; }
		[XmlElement(ElementName = "Telefon1")]
		public string Telefon1 { get; set; }
		[XmlElement(ElementName = "Telefon2")]
		public string Telefon2 { get; set; }
		[XmlElement(ElementName = "Fax")]
		public string Fax { get; set; }
		[XmlElement(ElementName = "Email")]
		public string Email { get; set; }
	}
	#region EFakturaOdbiorca
	/// <summary>
	/// Same fields as Wystawca plus Ostrzezenie, but a separate type, so a change to one does not
	/// carry over to the other.
	/// </summary>
	[XmlRoot(ElementName = "Odbiorca")]
	public class Odbiorca
	{
		[XmlElement(ElementName = "GUID")]
		public string GUID { get; set; }
		[XmlElement(ElementName = "Kod")]
		public string Kod { get; set; }
		[XmlElement(ElementName = "Nazwa")]
		public string Nazwa { get; set; }
		[XmlElement(ElementName = "Ulica")]
		public string Ulica { get; set; }
		[XmlElement(ElementName = "NumerDomu")]
		public string NumerDomu { get; set; }
		[XmlElement(ElementName = "NumerLokalu")]
		public string NumerLokalu { get; set; }
		[XmlElement(ElementName = "KodPocztowy")]
		public string KodPocztowy { get; set; }
		[XmlElement(ElementName = "Miejscowosc")]
		public string Miejscowosc { get; set; }
		[XmlElement(ElementName = "Wojewodztwo")]
		public string Wojewodztwo { get; set; }
		[XmlElement(ElementName = "Kraj")]
		public string Kraj { get; set; }
		[XmlElement(ElementName = "NIP")]
		public string NIP { get; set; }
		[XmlElement(ElementName = "REGON")]
		public string REGON { get; set; }
		[XmlElement(ElementName = "PESEL")]
		public string PESEL { get; set; }
		[XmlElement(ElementName = "VIES")]
		public string VIES { get; set; }
		[XmlElement(ElementName = "VATUE")]
		public string VATUE { get; set; }
		[XmlElement(ElementName = "NumerRachunkuBankowego")]
		public string NumerRachunkuBankowego { get; set; }
		[XmlElement(ElementName = "Telefon1")]
		public string Telefon1 { get; set; }
		[XmlElement(ElementName = "Telefon2")]
		public string Telefon2 { get; set; }
		[XmlElement(ElementName = "Fax")]
		public string Fax { get; set; }
		[XmlElement(ElementName = "Email")]
		public string Email { get; set; }
		[XmlElement(ElementName = "Ostrzezenie")]
		public string Ostrzezenie { get; set; }
	}
	#endregion
	#region EFakturaStawkaVat
	/// <summary>
	/// Full VAT rate element used under DokumentHandlowy, with ObowiazujeOd and ObowiazujeDo kept
	/// as raw text; under Towar, PozycjaDokumentu and KwotaVAT an element of the same name is bound
	/// to a plain string instead.
	/// </summary>
	[XmlRoot(ElementName = "StawkaVAT")]
	public class StawkaVAT
	{
		[XmlElement(ElementName = "Kod")]
		public string Kod { get; set; }
		[XmlElement(ElementName = "Nazwa")]
		public string Nazwa { get; set; }
		[XmlElement(ElementName = "Wartosc")]
		public string Wartosc { get; set; }
		[XmlElement(ElementName = "ObowiazujeOd")]
		public string ObowiazujeOd { get; set; }
		[XmlElement(ElementName = "ObowiazujeDo")]
		public string ObowiazujeDo { get; set; }
		[XmlElement(ElementName = "StawkaRR")]
		public string StawkaRR { get; set; }
		[XmlElement(ElementName = "Typ")]
		public string Typ { get; set; }
	}
	#endregion
	#region EFakturaStopka
	/// <summary>
	/// Rate, net and VAT amounts stay unparsed strings here, unlike the line items, which offer
	/// decimal views.
	/// </summary>
	[XmlRoot(ElementName = "KwotaVAT")]
	public class KwotaVAT
	{
		[XmlElement(ElementName = "StawkaVAT")]
		public string StawkaVAT { get; set; }
		[XmlElement(ElementName = "Netto")]
		public string Netto { get; set; }
		[XmlElement(ElementName = "VAT")]
		public string VAT { get; set; }
	}

	/// <summary>
	/// Holds one KwotaVAT object, not a list.
	/// </summary>
	[XmlRoot(ElementName = "Stopka")]
	public class Stopka
	{
		[XmlElement(ElementName = "KwotaVAT")]
		public KwotaVAT KwotaVAT { get; set; }
	}
	#endregion
	#region EfakturaTowar
	/// <summary>
	/// Goods name element under Towar, whose text sits in an Opis child; DokumentHandlowy.Nazwa and
	/// Waluta.Nazwa bind the same element name as a plain string.
	/// </summary>
	[XmlRoot(ElementName = "Nazwa")]
	public class Nazwa
	{
		[XmlElement(ElementName = "Opis")]
		public string Opis { get; set; }
	}
	/// <summary>
	/// Unit block under Towar: the stock unit plus up to two additional units, each with a
	/// conversion factor kept as an unparsed string; PozycjaDokumentu binds its own JednostkaMiary
	/// element as a plain string.
	/// </summary>
	[XmlRoot(ElementName = "JednostkaMiary")]
	public class JednostkaMiary
	{
		[XmlElement(ElementName = "Ewidencyjna")]
		public string Ewidencyjna { get; set; }
		[XmlElement(ElementName = "Dodatkowa1")]
		public string Dodatkowa1 { get; set; }
		[XmlElement(ElementName = "Przelicznik1")]
		public string Przelicznik1 { get; set; }
		[XmlElement(ElementName = "Dodatkowa2")]
		public string Dodatkowa2 { get; set; }
		[XmlElement(ElementName = "Przelicznik2")]
		public string Przelicznik2 { get; set; }
	}

	/// <summary>
	/// Describes the goods on a line; Rodzaj, PKWiU, CN and the StawkaVAT text are stored exactly
	/// as given.
	/// </summary>
	[XmlRoot(ElementName = "Towar")]
	public class Towar
	{
		[XmlElement(ElementName = "Kod")]
		public string Kod { get; set; }
		[XmlElement(ElementName = "Nazwa")]
		public Nazwa Nazwa { get; set; }
		[XmlElement(ElementName = "KodPaskowy")]
		public string KodPaskowy { get; set; }
		[XmlElement(ElementName = "PKWiU")]
		public string PKWiU { get; set; }
		[XmlElement(ElementName = "CN")]
		public string CN { get; set; }
		[XmlElement(ElementName = "JednostkaMiary")]
		public JednostkaMiary JednostkaMiary { get; set; }
		[XmlElement(ElementName = "StawkaVAT")]
		public string StawkaVAT { get; set; }
		[XmlElement(ElementName = "Rodzaj")]
		public string Rodzaj { get; set; }
	}

	/// <summary>
	/// One invoice line; PozycjaDokumentu entries repeat directly inside DokumentHandlowy and are
	/// collected into its list in document order.
	/// </summary>
	[XmlRoot(ElementName = "PozycjaDokumentu")]
	public class PozycjaDokumentu
	{
		[XmlElement(ElementName = "Lp")]
		public string Lp { get; set; }
		[XmlElement(ElementName = "Towar")]
		public Towar Towar { get; set; }
		[XmlElement(ElementName = "JednostkaMiary")]
		public string JednostkaMiary { get; set; }
		[XmlElement(ElementName = "Ilosc")]
		public string Ilosc { get; set; }
		/// <summary>
		/// Computed by Funkcje.PobierzDecimal on every read with no caching; the setter replaces
		/// Ilosc with value.ToString() in the current culture's format.
		/// </summary>
		[XmlIgnore()]
		public decimal? IloscField
		{
			get
			{
				return Funkcje.PobierzDecimal(Ilosc);
			}
			set { Ilosc = value.ToString(); }
		}
		[XmlElement(ElementName = "Cena")]
		public string Cena { get; set; }
		[XmlIgnore()]
		public decimal? CenaField
		{
			get
			{
				return Funkcje.PobierzDecimal(Cena);
			}
			set { Cena = value.ToString(); }
		}
		[XmlElement(ElementName = "StawkaVAT")]
		public string StawkaVAT { get; set; }
		[XmlElement(ElementName = "Wartosc")]
		public string Wartosc { get; set; }
		[XmlIgnore()]
		public decimal? WartoscField
		{
			get
			{
				return Funkcje.PobierzDecimal(Wartosc);
			}
			set { Wartosc = value.ToString(); }
		}
		[XmlElement(ElementName = "WartoscVAT")]
		public string WartoscVAT { get; set; }
		[XmlIgnore()]
		public decimal? WartoscVATField
		{
			get
			{
				return Funkcje.PobierzDecimal(WartoscVAT);
			}
			set { WartoscVAT = value.ToString(); }
		}
	}
	#endregion
	#region EfakturaDokumentHandlowy
	/// <summary>
	/// Document header and body in one element: parties, dates, payment, VAT settings, lines and
	/// currency.
	/// </summary>
	[XmlRoot(ElementName = "DokumentHandlowy")]
	public class DokumentHandlowy
	{
		[XmlElement(ElementName = "GUID")]
		public string GUID { get; set; }
		[XmlElement(ElementName = "Status")]
		public string Status { get; set; }
		[XmlElement(ElementName = "NumerDokumentu")]
		public string NumerDokumentu { get; set; }
		[XmlElement(ElementName = "Nazwa")]
		public string Nazwa { get; set; }
		[XmlElement(ElementName = "Charakter")]
		public string Charakter { get; set; }
		[XmlElement(ElementName = "Typ")]
		public string Typ { get; set; }
		[XmlElement(ElementName = "Seria")]
		public string Seria { get; set; }
		[XmlElement(ElementName = "Wystawca")]
		public Wystawca Wystawca { get; set; }
		[XmlElement(ElementName = "Odbiorca")]
		public Odbiorca Odbiorca { get; set; }
		[XmlElement(ElementName = "Rejestr")]
		public string Rejestr { get; set; }
		[XmlElement(ElementName = "RodzajCeny")]
		public string RodzajCeny { get; set; }
		[XmlElement(ElementName = "NaliczanieVAT")]
		public string NaliczanieVAT { get; set; }
		[XmlElement(ElementName = "MetodaRozliczaniaVAT")]
		public string MetodaRozliczaniaVAT { get; set; }
		[XmlElement(ElementName = "DataWystawienia")]
		public string DataWystawienia { get; set; }
		/// <summary>
		/// DataWystawienia, DataSprzedazy and DataPlatnosci are parsed by Funkcje.PobierzDate on
		/// each read; TerminPlatnosci and the exchange rates stay raw strings.
		/// </summary>
		[XmlIgnore()]
		public DateTime? DataWystawieniaField
		{
			get
			{
				return Funkcje.PobierzDate(DataWystawienia);
			}
			// Setting this stores value.ToString() in the current culture, so the text later read
			// back by PobierzDate is in that format rather than the source file's.
			set { DataWystawienia = value.ToString(); }
		}
		[XmlElement(ElementName = "DataSprzedazy")]
		public string DataSprzedazy { get; set; }
		[XmlIgnore()]
		public DateTime? DataSprzedazyField
		{
			get
			{
				return Funkcje.PobierzDate(DataSprzedazy);
			}
			set { DataSprzedazy = value.ToString(); }
		}
		[XmlElement(ElementName = "RejestrPlatnosci")]
		public string RejestrPlatnosci { get; set; }
		[XmlElement(ElementName = "FormaPlatnosci")]
		public string FormaPlatnosci { get; set; }
		[XmlElement(ElementName = "TerminPlatnosci")]
		public string TerminPlatnosci { get; set; }
		[XmlElement(ElementName = "DataPlatnosci")]
		public string DataPlatnosci { get; set; }
		[XmlIgnore()]
		public DateTime? DataPlatnosciField
		{
			get
			{
				return Funkcje.PobierzDate(DataPlatnosci);
			}
			set { DataPlatnosci = value.ToString(); }
		}
		[XmlElement(ElementName = "KursVAT")]
		public string KursVAT { get; set; }
		[XmlElement(ElementName = "KursCITPIT")]
		public string KursCITPIT { get; set; }
		[XmlElement(ElementName = "OdebranyPrzez")]
		public string OdebranyPrzez { get; set; }
		[XmlElement(ElementName = "MPP")]
		public string MPP { get; set; }
		/// <summary>
		/// XML names are case-sensitive, so the element must be spelled mppFlags for this property
		/// to be filled.
		/// </summary>
		[XmlElement(ElementName = "mppFlags")]
		public string MppFlags { get; set; }
		[XmlElement(ElementName = "StawkaVAT")]
		public StawkaVAT StawkaVAT { get; set; }
		[XmlElement(ElementName = "Stopka")]
		public Stopka Stopka { get; set; }
		/// <summary>
		/// XmlElement on a list binds repeated PozycjaDokumentu elements that sit directly in this
		/// element, with no wrapper element around them.
		/// </summary>
		[XmlElement(ElementName = "PozycjaDokumentu")]
		public List<PozycjaDokumentu> PozycjaDokumentu { get; set; }
		[XmlElement(ElementName = "Waluta")]
		public Waluta Waluta { get; set; }
	}
	#endregion

	#region EFakturaWaluta
	/// <summary>
	/// Currency element; Przelicznik stays an unparsed string.
	/// </summary>
	[XmlRoot(ElementName = "Waluta")]
	public class Waluta
	{
		[XmlElement(ElementName = "Kod")]
		public string Kod { get; set; }
		[XmlElement(ElementName = "Nazwa")]
		public string Nazwa { get; set; }
		[XmlElement(ElementName = "Przelicznik")]
		public string Przelicznik { get; set; }
	}
	#endregion
}
