/*
 * Turns one item of an incoming EDocument, picked by index i in preDokument.Items, into a position
 * on a Subiekt document: choosing the unit of measure and adding the position, resolving the VAT
 * rate, and copying prices and values. UstawJmPozycji is the only helper that creates a position;
 * it returns it through ref poz and flags unit failures through bladJednostek. The VAT and price
 * helpers fill an existing position using the managerVat dictionary and the Ustawienia settings.
 * PobierzDostawaNazwa picks a delivery name from the delivery address, falling back to the main
 * one.
 */
using erpLinker_EDI_XML;
using InsERT.Mox.ObiektyBiznesowe;
using InsERT.Moria.ModelDanych;
using InsERT.Moria.Slowniki;
using System;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;

namespace NexoHelper
{
	public static partial class NexoHelperCore
	{
		private static void UstawCenyPozycji(EDocument preDokument, int i, PozycjaDokumentu poz, decimal ilosc)
		{
			// Used as a lower bound on nullable fields: a lifted comparison with null is false, so
			// missing values are skipped while zero and positive values are copied.
			int minValue = -1;
			// Maps the configured discount kind to its numeric code; if none matches, the position
			// keeps its current code.
			if (Ustawienia.RodzajRabatu == ERodzajRabatu.ProcentowyOdCeny)
			{
				poz.Cena.RodzajRabatu = 2;
			}
			else if (Ustawienia.RodzajRabatu == ERodzajRabatu.ProcentowyOdWartosci)
			{
				poz.Cena.RodzajRabatu = 4;
			}
			else if (Ustawienia.RodzajRabatu == ERodzajRabatu.KwotowyOdCeny)
			{
				poz.Cena.RodzajRabatu = 1;
			}
			else if (Ustawienia.RodzajRabatu == ERodzajRabatu.KwotowyOdWartosci) poz.Cena.RodzajRabatu = 3;

			if (preDokument.Items[i].UnitPrice > minValue) poz.Cena.NettoPrzedRabatem = preDokument.Items[i].UnitPrice.Value;
			if (preDokument.Items[i].UnitPriceWithTax > minValue) poz.Cena.BruttoPrzedRabatem = preDokument.Items[i].UnitPriceWithTax.Value;
			if (preDokument.Items[i].UnitPriceAfterDiscount > minValue)
			{
				// With no pre-discount net price, the after-discount price is used for both, which
				// means a zero discount.
				if (poz.Cena.NettoPrzedRabatem == 0) poz.Cena.NettoPrzedRabatem = preDokument.Items[i].UnitPriceAfterDiscount.Value;
				poz.Cena.NettoPoRabacie = preDokument.Items[i].UnitPriceAfterDiscount.Value;
			}
			if (preDokument.Items[i].UnitPriceWithTaxAfterDiscount > minValue)
			{
				if (poz.Cena.BruttoPrzedRabatem == 0) poz.Cena.BruttoPrzedRabatem = preDokument.Items[i].UnitPriceWithTaxAfterDiscount.Value;
				poz.Cena.BruttoPoRabacie = preDokument.Items[i].UnitPriceWithTaxAfterDiscount.Value;
			}

			if (preDokument.Items[i].Amount > minValue)
			{
				// With no positive pre-discount net price, the unit net price is derived from the
				// line value, e.g. Amount 120 and ilosc 4 give 30; ilosc 0 throws a
				// DivideByZeroException here.
				if (poz.Cena.NettoPrzedRabatem <= 0) poz.Cena.NettoPoRabacie = preDokument.Items[i].Amount.Value / ilosc;
				poz.Wartosc.NettoPoRabacie = preDokument.Items[i].Amount.Value;
			}
			if (preDokument.Items[i].AmountWithTax > minValue)
			{
				// Quantity is set again before the gross values are written, so they apply to the
				// requested quantity.
				if (poz.Ilosc != ilosc) poz.Ilosc = ilosc;
				if (poz.Wartosc.BruttoPrzedRabatem <= 0) poz.Wartosc.BruttoPrzedRabatem = preDokument.Items[i].AmountWithTax.Value;
				if (poz.Ilosc != ilosc) poz.Ilosc = ilosc;
				poz.Wartosc.BruttoPoRabacie = preDokument.Items[i].AmountWithTax.Value;
			}
		}

		private static void UstawStawkeVAT(EDocument preDokument, int i, PozycjaDokumentu poz)
		{
			StawkaVat stawkaVat = null;
			// Lookup order is TaxCode by symbol or name, then TaxCode parsed as a number, then
			// TaxRate.
			if (!string.IsNullOrWhiteSpace(preDokument.Items[i].TaxCode))
			{
				var stawkaStr = preDokument.Items[i].TaxCode.ToLower();

				stawkaVat = managerVat.Dane.Wszystkie().Where(x => x.Symbol.ToLower() == stawkaStr || x.Nazwa.ToLower() == stawkaStr).FirstOrDefault();

				if (stawkaVat == null)
				{
					if (!preDokument.Items[i].TaxRate.HasValue)
					{
						// Parsing is tried only without TaxRate, e.g. "23%" becomes 23, then 0.23.
						if (decimal.TryParse(stawkaStr.Trim().Replace(",", ".").Replace("%", ""), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal taxCodeParsed))
						{
							// Values above 1 are treated as percentages and turned into fractions.
							if (taxCodeParsed > 1) taxCodeParsed = taxCodeParsed / 100;
							stawkaVat = managerVat.Dane.Wszystkie().Where(x => x.Stawka == taxCodeParsed).OrderByDescending(x => x.Id).FirstOrDefault();
						}
					}
				}
				// An unmatched TaxCode throws only when there is no TaxRate to fall back on.
				if (stawkaVat == null)
				{
					if (!preDokument.Items[i].TaxRate.HasValue)
					{
						throw new Exception($"Nie znaleziono w Subiekcie stawki VAT \"{preDokument.Items[i].TaxCode}\"");
					}
				}
			}
			if (stawkaVat == null)
			{
				if (preDokument.Items[i].TaxRate.HasValue)
				{
					var stawka1 = preDokument.Items[i].TaxRate.Value;
					var stawka2 = preDokument.Items[i].TaxRate.Value;
					// Both the percent and the fraction form are tried, e.g. TaxRate 0.08 gives
					// stawka1 8 and stawka2 0.08, and so does TaxRate 8.
					if (stawka1 < 1) stawka1 = stawka1 * 100;
					if (stawka2 > 1) stawka2 = stawka2 / 100;
					stawkaVat = managerVat.Dane.Wszystkie().Where(x => x.Stawka == stawka1 || x.Stawka == stawka2).FirstOrDefault();
					if (stawkaVat == null)
					{
						if (preDokument.Items[i].TaxRate.HasValue)
						{
							throw new Exception($"Nie znaleziono w Subiekcie stawki VAT \"{stawka1}\"");
						}
					}
				}
			}
			// When neither TaxCode nor TaxRate is given, the position keeps its current rate.
			if (stawkaVat != null)
				poz.StawkaVat = stawkaVat;
		}

		private static void UstawJmPozycji(dynamic dok, EDocument preDokument, ref bool bladJednostek, int i, Asortyment asor, ref PozycjaDokumentu poz)
		{
			string jmPlik = preDokument.Items[i].UnitOfMeasure;
			// Ignoring the file's unit sends every item to the base-unit branch.
			if (Ustawienia.IgnorujJm)
			{
				jmPlik = null;
			}
			if (zenrilor.PreEncjeERP.Funkcje.IsNotEmpty(jmPlik))
			{
				// Matches by symbol or name, case-insensitive and trimmed; aliases are tried next,
				// without trimming.
				var jmAsort = asor.JednostkiMiar.Where(x => x.JednostkaMiary.Symbol.ToLower() == jmPlik.ToLower().Trim() || x.JednostkaMiary.Nazwa.ToLower() == jmPlik.ToLower().Trim()).FirstOrDefault();
				if (jmAsort == null)
					jmAsort = asor.JednostkiMiar.Where(x => x.JednostkaMiary.Aliasy.Any(a => a.Alias.ToLower() == jmPlik.ToLower())).FirstOrDefault();

				if (jmAsort == null)
				{
					// The caller learns of the failure through the flag; poz is left unchanged and
					// nothing is added.
					bladJednostek = true;
					Worker?.ReportProgress(0, new zenrilor.PreEncjeERP.WiadomoscLoga($"Błąd podczas dodawania pozycji [{asor.Symbol}] na dokument: asortyment nie posiada jednostki miary \"{jmPlik}\". Należy ją zdefiniować w Subiekcie dla tego asortymentu.", default(zenrilor.PreEncjeERP.ERodzajInfo)));
					return;
				}
				// Quantity is rounded to the unit's precision with midpoints away from zero, e.g.
				// 2.5 with precision 0 becomes 3.
				var ile = Math.Round(preDokument.Items[i].Quantity, jmAsort.Precyzja.Value, MidpointRounding.AwayFromZero);
				poz = dok.Pozycje.Dodaj(asor, ile, jmAsort);
			}
			else
			{
				var ile = Math.Round(preDokument.Items[i].Quantity, asor.PodstawowaJednostkaMiaryAsortymentu.Precyzja.Value, MidpointRounding.AwayFromZero);
				//znajdź jednostkę podstawową z asortymentu
				poz = dok.Pozycje.Dodaj(asor, ile, asor.PodstawowaJednostkaMiaryAsortymentu);//podstawowa jm z asortymentu
			}
		}

		/// <summary>
		/// Without a company name, first and last names are joined and trimmed, so only a last name
		/// gives no leading space; returns an empty string if both addresses are empty or null.
		/// </summary>
		private static string PobierzDostawaNazwa(AddressData addressDostawy, AddressData addressGlowny)
		{
			if(!string.IsNullOrWhiteSpace(addressDostawy?.CompanyName))
			{
				return addressDostawy.CompanyName;
			}

			if (!string.IsNullOrWhiteSpace(addressDostawy?.FirstName) || !string.IsNullOrWhiteSpace(addressDostawy?.LastName))
			{
				return $"{addressDostawy?.FirstName} {addressDostawy?.LastName}".Trim();
			}

			if (!string.IsNullOrWhiteSpace(addressGlowny?.CompanyName))
			{
				return addressGlowny.CompanyName;
			}

			if (!string.IsNullOrWhiteSpace(addressGlowny?.FirstName) || !string.IsNullOrWhiteSpace(addressGlowny?.LastName))
			{
				return $"{addressGlowny?.FirstName} {addressGlowny?.LastName}".Trim();
			}

			return "";
		}
	}
}
