/*
 * Helpers that read single cells from an imported DataTable row and turn them into typed values
 * for an EDocument: text, decimals, dates, booleans, enum values and VAT rates. Column reads go
 * through WartoscKolumny, so a column missing from the sheet comes back as null and is skipped
 * rather than failing. Number readers accept spaces, "PLN" and comma decimals, while the enum
 * readers throw with the offending value in the message.
 */
using zenrilor.PreEncjeERP;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using erpLinker_EDI_XML;

namespace NexoImporterFakturXML.XMLs
{

	/// <summary>
	/// Conversja pliku csv w sqlTable na wewnetrzny obiekt EDocument
	/// </summary>
	public static partial class PreDokumentConverter
    {


		/// <summary>
		/// A missing column returns null, so optional columns can be left out of the file; a DBNull
		/// cell yields an empty string.
		/// </summary>
		static string WartoscKolumny(System.Data.DataTable dTable, System.Data.DataRow row, string kolumna)
		{
			if (dTable.Columns.IndexOf(kolumna) < 0)
				return null;
			return row[kolumna]?.ToString();
		}

		/// <summary>
		/// Each field is read from the column named prefix plus key, e.g. prefix "X" and key "City"
		/// gives "XCity". Only non-blank cells are assigned, so values already on adres survive
		/// absent or empty columns.
		/// </summary>
		static void WczytajAdresZKolumn(System.Data.DataTable dTable, System.Data.DataRow row, string przedrostek, AddressData adres)
		{
			var kolumny = new Dictionary<string, Action<string>>
			{
				{ "CompanyName",     v => adres.CompanyName = v },
				{ "TaxID",           v => adres.TaxID = v },
				{ "PESEL",           v => adres.PESEL = v },
				{ "Reference",       v => adres.Reference = v },
				{ "InternalID",      v => adres.InternalID = v },
				{ "Street",          v => adres.Street = v },
				{ "StreetNumber",    v => adres.StreetNumber = v },
				{ "City",            v => adres.City = v },
				{ "PostCode",        v => adres.PostCode = v },
				{ "Country",         v => adres.Country = v },
				{ "Email",           v => adres.Email = v },
				{ "Phone",           v => adres.Phone = v }
			};

			foreach (var mapa in kolumny)
			{
				var wartosc = WartoscKolumny(dTable, row, przedrostek + mapa.Key);
				if (!string.IsNullOrWhiteSpace(wartosc))
					mapa.Value(wartosc);
			}
		}

		/// <summary>
		/// Names of either enum are accepted, ignoring case and surrounding spaces. IsDefined drops
		/// numbers that TryParse accepts but no member has. An ERodzajProceduryMarzy value is cast
		/// by its number, so both enums must keep matching numbers. A blank cell changes nothing,
		/// and unrecognised text throws BladDanychPliku.
		/// </summary>
		static void WczytajRodzajProceduryMarzy(System.Data.DataTable dTable, System.Data.DataRow row, EDocument xmlDok)
		{
			var wartosc = WartoscKolumny(dTable, row, "MarginProcedureType");
			if (string.IsNullOrWhiteSpace(wartosc)) return;

			if (Enum.TryParse<EMarginProcedureType>(wartosc.Trim(), true, out var typ)
				&& Enum.IsDefined(typeof(EMarginProcedureType), typ))
			{
				xmlDok.MarginProcedureType = typ;
				return;
			}

			if (Enum.TryParse<ERodzajProceduryMarzy>(wartosc.Trim(), true, out var rodzaj)
				&& Enum.IsDefined(typeof(ERodzajProceduryMarzy), rodzaj))
			{
				xmlDok.MarginProcedureType = (EMarginProcedureType)rodzaj;
				return;
			}

			throw new BladDanychPliku(
				$"Nierozpoznany rodzaj procedury marży \"{wartosc}\" " +
				$"(dozwolone: {string.Join(", ", Enum.GetNames(typeof(EMarginProcedureType)))} albo {string.Join(", ", Enum.GetNames(typeof(ERodzajProceduryMarzy)))})");
		}

		/// <summary>
		/// No ignore-case flag is passed, so the name must match the enum's casing; numeric text is
		/// also parsed.
		/// </summary>
		private static EDocumentVatTransactionType? GetTransakcjaHandlowa(string wartosc)
		{

			if (string.IsNullOrWhiteSpace(wartosc))
				return null;

			bool powodzenie_konwersji = Enum.TryParse<EDocumentVatTransactionType>(wartosc, out var type);

			if (powodzenie_konwersji)
				return type;
			else
				throw new Exception("Nieprawidłowa wartość dla rodzaju transakcji VAT (" + wartosc + ") - sprawdź dokumentacje");

		}

		/// <summary>
		/// The rate is brutto/netto - 1 rounded to two places: netto 100 and brutto 123 give 0.23.
		/// Any failure, including a zero netto, is rethrown with a common prefix.
		/// </summary>
		static decimal WyliczStawkeVat(string nettoStr, string bruttoStr)
		{
			try
			{
				decimal netto = decimal.MinusOne;
				if (!decimal.TryParse(nettoStr.Trim().Replace(".",","), out netto))
					throw new Exception("Wartość netto nie była liczbą");

				decimal brutto = decimal.MinusOne;
				if (!decimal.TryParse(bruttoStr.Trim().Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out brutto))
					throw new Exception("Wartość brutto nie była liczbą");

				return Math.Round((brutto / netto) - 1, 2);
			}
			catch(Exception ex)
			{
				throw new Exception("Błąd podczas wyliczania stawki VAT towaru z pliku - " + ex.Message);
			}
		}

		/// <summary>
		/// Blank input counts as 0. Commas become dots and "PLN" and spaces are removed before an
		/// invariant-culture parse: "1 234,50 PLN" becomes "1234.50".
		/// </summary>
		static decimal PobierzDecimal(string input, string nazwaPola = null)
		{
			if (string.IsNullOrWhiteSpace(input))
				return 0;

			input = input.Trim().Replace("%", ",").Replace(",", ".").Replace("PLN","").Replace(" ","");

			if (decimal.TryParse(input, NumberStyles.Number, CultureInfo.InvariantCulture, out decimal result)) return result;

			string pomocniczy = "";

			if (!string.IsNullOrWhiteSpace(nazwaPola)) 
				pomocniczy = $" w polu \"{nazwaPola}\"";

			throw new Exception($"Wartość {input} {pomocniczy} nie jest liczbą");
		}

		/// <summary>
		/// Unparsable text gives null, but blank input still gives 0 from PobierzDecimal.
		/// </summary>
		static decimal? PobierzDecimalNullable(string input)
		{
			try
			{
				return (PobierzDecimal(input));
			}
			catch (Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// Characters 0-3 are the year, 4-5 the month and 6-7 the day; later characters are
		/// ignored. Short input or an invalid date returns null.
		/// </summary>
		static DateTime? PobierzDateStamp(string input)
		{
			if (!string.IsNullOrWhiteSpace(input))
			{

				try
				{
					string rok = input.Substring(0, 4);
					string miesiac = input.Substring(4, 2);
					string dzien = input.Substring(6, 2);

					return DateTime.Parse($"{rok}-{miesiac}-{dzien}");
				}
				catch (Exception)
				{

				}

			}

			return null;
		}

		/// <summary>
		/// Unrecognised text returns null rather than false.
		/// </summary>
		static bool? PobierzBool(string input)
		{
			if (string.IsNullOrWhiteSpace(input))
				return null;

			var trimmed = input.Trim().ToLowerInvariant();

			var trueValues = new HashSet<string> { "true", "t", "yes", "y", "1", "tak" };
			var falseValues = new HashSet<string> { "false", "f", "no", "n", "0", "nie" };

			if (trueValues.Contains(trimmed)) return true;
			if (falseValues.Contains(trimmed)) return false;

			return null;
		}

		/// <summary>
		/// A DBNull cell counts as empty, but a cell holding only spaces does not.
		/// </summary>
		static bool RowIsEmpy(System.Data.DataRow row)
		{
			for(int i =0; i < row.ItemArray.Count(); i++)
			{
				string value = row[i].ToString();
				if (value != "")
					return false;
			}

			return true;
		}

		/// <summary>
		/// Only the nine listed types return true.
		/// </summary>
		static bool CzyTypDokSprzedazowy(ETypDokumentu_HandloMag typ)
		{
			switch (typ)
			{
				case ETypDokumentu_HandloMag.FV:
				case ETypDokumentu_HandloMag.WE:
				case ETypDokumentu_HandloMag.FW:
				case ETypDokumentu_HandloMag.OF:
				case ETypDokumentu_HandloMag.ZK:
				case ETypDokumentu_HandloMag.WZ:
				case ETypDokumentu_HandloMag.PA:
				case ETypDokumentu_HandloMag.PX:
				case ETypDokumentu_HandloMag.PD:
					return true;
				default:
					return false;
			}
		}

		static bool CzyTypDokSprzedazowy(EDocumentType typ)
		{
			switch (typ)
			{
				case EDocumentType.Faktura:
				case EDocumentType.Wydanie:
				case EDocumentType.Korekta:
				case EDocumentType.Magazynowy:
				case EDocumentType.WydanieZewnetrzne:
				case EDocumentType.FakturaPro_Forma:
				case EDocumentType.FakturaEksportowa:
					return true;
				default:
					return false;
			}
		}
	}
}
