/*
 * Turns an input file into a list of EDocument by trying a fixed chain of readers: ErpLinker XML,
 * a single EDocument XML, .xls through OLE DB, Proman XML, .xlsx through OfficeOpenXml, a ';' CSV
 * template, and then a run of other vendor XML schemas. The chain stops at the first reader that
 * succeeds. Spreadsheet and CSV readers produce a DataTable whose headers PrzetlumaczNaglowkiDT
 * renames to slownikPolExcel keys, and PreDokumentConverter.ConvertExcel then builds the document
 * from it. The rest of the code keeps named settings profiles: it loads profile.xml from the data
 * folder into ListaProfili, binds that collection to listBoxProfile, and writes the whole
 * collection back each time a profile is saved.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;
using System.Text;
using System.Data;
using System.Data.OleDb;
using System.Windows.Controls;
using System.Linq;
using InsERT;
using NexoImporterFakturXML.XMLs;
using EETurbo = NexoImporterFakturXML.XMLs.Evmelin;
using erpLinker_EDI_XML;
using System.Collections.ObjectModel;

using System.Windows;

namespace NexoImporterFakturXML
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window, System.Windows.Markup.IComponentConnector
    {
		List<EDocument> PobierzXML2(string sciezka)
		{
			// total is the fixed denominator passed to ReportProgresChecking. current rises by one
			// for each format attempt that actually runs, so a file recognised early reports only
			// a few steps.
			int total = 18;
			int current = 1;
			List<EDocument> docs = new List<EDocument>();

			bool xmlRecognized = false; // znacznik, pozwalający stwierdzić, czy doszło do rozpoznania formatu pliku


			#region ErpLinker
			// Each attempt deserializes the whole file against one root type. Any exception other
			// than cancellation counts as "not this format" and lets the next block run.
			// FileShare.Read lets other readers keep the file open at the same time.
			try
			{
				ReportProgresChecking(current++, total);
				using (FileStream fs = new FileStream(sciezka, FileMode.Open, FileAccess.Read, FileShare.Read))
				{
					XmlSerializer serializer = new XmlSerializer(typeof(ErpLinkerDocuments));
					ErpLinkerDocuments documentIN = (ErpLinkerDocuments)serializer.Deserialize(fs);
					// This branch and most XML branches below replace docs with the converter's
					// list. The EDocument, XLS, XLSX and CSV branches instead Add to docs, which
					// at that point is still the empty list created above.
					docs = documentIN.Documents;
					xmlRecognized = true;
				}

			}
			catch (OperationCanceledException)
			{
				// Cancellation is rethrown so the scan stops, instead of being swallowed like a
				// format mismatch and moving on to the next reader.
				throw;
			}
			catch (Exception) { }

			// Fallback for a file whose root is a single EDocument rather than the ErpLinker
			// wrapper. It yields a one-element list.
			if (!xmlRecognized)
			{
				try
				{
					ReportProgresChecking(current++, total);
					using (FileStream fs = new FileStream(sciezka, FileMode.Open, FileAccess.Read, FileShare.Read))
					{
						XmlSerializer serializer = new XmlSerializer(typeof(EDocument));
						EDocument documentIN = (EDocument)serializer.Deserialize(fs);
						docs.Add(documentIN);
						xmlRecognized = true;
					}

				}
				catch (OperationCanceledException)
				{
					throw;
				}
				catch (Exception) { }
			}
			#endregion

			#region XLS
			if (!xmlRecognized)
			{
				// Progress is reported before the extension test, so this step counts even when
				// the file is not .xls.
				ReportProgresChecking(current++, total);
				if (sciezka.ToLower().EndsWith(".xls"))
				{
					try
					{
						DataTable dt = GetDataTableFromXls(sciezka);
						PrzetlumaczNaglowkiDT(dt);
						// First() throws when the converter returns no documents, and the generic
						// catch treats that as unrecognised. The null check covers a null first
						// element.
						EDocument documentIN = PreDokumentConverter.ConvertExcel(dt).Documents.First();
						if (documentIN != null)
						{
							docs.Add(documentIN);
							xmlRecognized = true;
						}

					}
					catch (OperationCanceledException)
					{
						throw;
					}
					catch (Exception) { }
				}
			}
			#endregion

			#region Proman
			if (!xmlRecognized)
			{
				try
				{
					ReportProgresChecking(current++, total);
					// Proman is read through a StreamReader with Encoding.Default. The reader's
					// decoding therefore decides how the characters are read, rather than the
					// stream bytes being handed straight to the serializer.
					using (System.IO.StreamReader sw = new System.IO.StreamReader(sciezka, Encoding.Default))
					{
						XmlSerializer serializer = new XmlSerializer(typeof(XMLs.Proman.DocumentInvoice));
						docs = PreDokumentConverter.Convert((XMLs.Proman.DocumentInvoice)serializer.Deserialize(sw)).Documents;
						xmlRecognized = true;
					}
				}
				catch (OperationCanceledException)
				{
					throw;
				}
				catch (Exception) { }
			}
			#endregion

			#region Xlsx otwierane jako data (excel)
			// Matches ".xlsx" after ToLower, so "FAKTURA.XLSX" is accepted. The earlier ".xls"
			// test does not match it, because ".xlsx" does not end with ".xls".
			if (!xmlRecognized)
			{
				ReportProgresChecking(current++, total);
				if (sciezka.ToLower().EndsWith(".xlsx"))
				{
					try
					{
						DataTable dt = GetDataTableFromXlsx(sciezka);
						PrzetlumaczNaglowkiDT(dt);
						EDocument documentIN = PreDokumentConverter.ConvertExcel(dt).Documents.First();
						if (documentIN != null)
						{
							docs.Add(documentIN);
							xmlRecognized = true;
						}

					}
					catch (OperationCanceledException)
					{
						throw;
					}
					catch (BladDanychPliku)
					{
						throw;
					}
					catch (Exception) { }
				}
			}
			#endregion

			#region Szablon CSV (kolumny nazwowane jak w szablonie Excel-a, separatorem ";")
			if (!xmlRecognized)
			{
				ReportProgresChecking(current++, total);
				// The case-insensitive extension test is equivalent to the ToLower checks above. A
				// null from WczytajSzablonCsv means the CSV lacks template columns, and the chain
				// continues.
				if (sciezka.EndsWith(".csv", StringComparison.OrdinalIgnoreCase))
				{
					try
					{
						EDocument szablonCsv = WczytajSzablonCsv(sciezka);
						if (szablonCsv != null)
						{
							docs.Add(szablonCsv);
							xmlRecognized = true;
						}
					}
					catch (OperationCanceledException)
					{
						throw;
					}
					catch (BladDanychPliku)
					{
						throw;
					}
					catch (Exception error)
					{
						// plik o rozszerzeniu csv mógł okazać się nie szablonem (np. wyeksportowanym csv z innego systemu) - idziemy dalej do kolejnych formatów
						LogManager.Zaloguj("Szablon CSV: " + Path.GetFileName(sciezka) + " nie został odczytany jako szablon: " + error.Message, false, error);
					}
				}
			}
			#endregion

			#region Maxon
			// From here on, every block repeats one pattern: open the file, deserialize into one
			// vendor root type, convert with PreDokumentConverter.Convert, and take its Documents
			// list. Only the root type differs between blocks.
			if (!xmlRecognized)
			{
				try
				{
					ReportProgresChecking(current++, total);
					using (FileStream fs = new FileStream(sciezka, FileMode.Open, FileAccess.Read, FileShare.Read))
					{
						XmlSerializer serializer = new XmlSerializer(typeof(XMLs.DocumentOrder2.DocumentOrder));
						docs = PreDokumentConverter.Convert((XMLs.DocumentOrder2.DocumentOrder)serializer.Deserialize(fs)).Documents;
						xmlRecognized = true;
					}
				}
				catch (OperationCanceledException)
				{
					throw;
				}
				catch (Exception) { }
			}
			#endregion

			#region Symfonia E-Faktura
			if (!xmlRecognized)
			{
				try
				{
					ReportProgresChecking(current++, total);
					using (FileStream fs = new FileStream(sciezka, FileMode.Open, FileAccess.Read, FileShare.Read))
					{

						XmlSerializer serializer = new XmlSerializer(typeof(XMLs.SymfoniaEFaktura.FormatXML));
						docs = PreDokumentConverter.Convert((XMLs.SymfoniaEFaktura.FormatXML)serializer.Deserialize(fs)).Documents;
						xmlRecognized = true;
					}
				}
				catch (OperationCanceledException)
				{
					throw;
				}
				catch (Exception) { }
			}
			#endregion

			#region Kamsoft Osoz EDI 2012
			// Two consecutive Kamsoft attempts use different root types, first Stylesheet and then
			// Dokumenty. A file whose root matches neither reaches the SAGA reader.
			if (!xmlRecognized)
			{
				try
				{
					ReportProgresChecking(current++, total);
					using (FileStream fs = new FileStream(sciezka, FileMode.Open, FileAccess.Read, FileShare.Read))
					{

						XmlSerializer serializer = new XmlSerializer(typeof(XMLs.KamsoftOsozEdi2012.Stylesheet));
						docs = PreDokumentConverter.Convert((XMLs.KamsoftOsozEdi2012.Stylesheet)serializer.Deserialize(fs)).Documents;
						xmlRecognized = true;
					}
				}
				catch (OperationCanceledException)
				{
					throw;
				}
				catch (Exception) { }
			}
			#endregion

			#region Kamsoft Osoz EDI 2012
			if (!xmlRecognized)
			{
				try
				{
					ReportProgresChecking(current++, total);
					using (FileStream fs = new FileStream(sciezka, FileMode.Open, FileAccess.Read, FileShare.Read))
					{

						XmlSerializer serializer = new XmlSerializer(typeof(XMLs.KamsoftOsozEdi2012.Dokumenty));
						docs = PreDokumentConverter.Convert((XMLs.KamsoftOsozEdi2012.Dokumenty)serializer.Deserialize(fs)).Documents;
						xmlRecognized = true;
					}
				}
				catch (OperationCanceledException)
				{
					throw;
				}
				catch (Exception) { }
			}
			#endregion

			#region SAGA Evmelin
			if (!xmlRecognized)
			{
				try
				{
					ReportProgresChecking(current++, total);
					using (FileStream fs = new FileStream(sciezka, FileMode.Open, FileAccess.Read, FileShare.Read))
					{

						XmlSerializer serializer = new XmlSerializer(typeof(XMLs.Evmelin.Invoices));
						docs = PreDokumentConverter.Convert((XMLs.Evmelin.Invoices)serializer.Deserialize(fs)).Documents;
						xmlRecognized = true;
					}
				}
				catch (OperationCanceledException)
				{
					throw;
				}
				catch (Exception) { }
			}
			#endregion

			#region EETurbo
			// EETurbo is a using alias for NexoImporterFakturXML.XMLs.Evmelin. EETurbo.Invoice is
			// therefore the single-invoice type in the same namespace as the Invoices root tried
			// just above.
			if (!xmlRecognized)
			{
				try
				{
					ReportProgresChecking(current++, total);
					using (FileStream fs = new FileStream(sciezka, FileMode.Open, FileAccess.Read, FileShare.Read))
					{

						XmlSerializer serializer = new XmlSerializer(typeof(EETurbo.Invoice));
						docs = PreDokumentConverter.Convert((EETurbo.Invoice)serializer.Deserialize(fs)).Documents;
						xmlRecognized = true;
					}
				}
				catch (OperationCanceledException)
				{
					throw;
				}
				catch (Exception) { }
			}
			#endregion

			#region Hasta
			if (!xmlRecognized)
			{
				try
				{
					ReportProgresChecking(current++, total);
					using (FileStream fs = new FileStream(sciezka, FileMode.Open, FileAccess.Read, FileShare.Read))
					{

						XmlSerializer serializer = new XmlSerializer(typeof(XMLs.Hasta.FAKTURA));
						docs = PreDokumentConverter.Convert((XMLs.Hasta.FAKTURA)serializer.Deserialize(fs)).Documents;
						xmlRecognized = true;
					}
				}
				catch (OperationCanceledException)
				{
					throw;
				}
				catch (Exception) { }
			}
			#endregion

			#region Agromix BIZ
			if (!xmlRecognized)
			{
				try
				{
					ReportProgresChecking(current++, total);
					using (FileStream fs = new FileStream(sciezka, FileMode.Open, FileAccess.Read, FileShare.Read))
					{
						XmlSerializer serializer = new XmlSerializer(typeof(XMLs.Agromix.Dokument));
						docs = PreDokumentConverter.Convert((XMLs.Agromix.Dokument)serializer.Deserialize(fs)).Documents;
						xmlRecognized = true;
					}

				}
				catch (OperationCanceledException)
				{
					throw;
				}
				catch (Exception) { }
			}
			#endregion

			#region Alice.pl
			if (!xmlRecognized)
			{
				try
				{
					ReportProgresChecking(current++, total);
					using (FileStream fs = new FileStream(sciezka, FileMode.Open, FileAccess.Read, FileShare.Read))
					{
						XmlSerializer serializer = new XmlSerializer(typeof(XMLs.Alice.DATA));
						docs = PreDokumentConverter.Convert((XMLs.Alice.DATA)serializer.Deserialize(fs)).Documents;
						xmlRecognized = true;
					}
				}
				catch (OperationCanceledException)
				{
					throw;
				}
				catch (Exception) { }
			}
			#endregion

			#region Aluprof
			if (!xmlRecognized)
			{
				try
				{
					ReportProgresChecking(current++, total);
					using (FileStream fs = new FileStream(sciezka, FileMode.Open, FileAccess.Read, FileShare.Read))
					{
						XmlSerializer serializer = new XmlSerializer(typeof(XMLs.Aluprof.Invoice));
						docs = PreDokumentConverter.Convert((XMLs.Aluprof.Invoice)serializer.Deserialize(fs)).Documents;
						xmlRecognized = true;
					}

				}
				catch (OperationCanceledException)
				{
					throw;
				}
				catch (Exception) { }
			}
			#endregion

			#region Streamsoft Prestiż
			if (!xmlRecognized)
			{
				try
				{
					ReportProgresChecking(current++, total);
					using (FileStream fs = new FileStream(sciezka, FileMode.Open, FileAccess.Read, FileShare.Read))
					{

						XmlSerializer serializer = new XmlSerializer(typeof(XMLs.Streamsoft.Faktura));
						docs = PreDokumentConverter.Convert((XMLs.Streamsoft.Faktura)serializer.Deserialize(fs)).Documents;
						xmlRecognized = true;
					}
				}
				catch (OperationCanceledException)
				{
					throw;
				}
				catch (Exception) { }
			}
			#endregion

			#region Stalco
			if (!xmlRecognized)
			{
				try
				{
					ReportProgresChecking(current++, total);
					using (FileStream fs = new FileStream(sciezka, FileMode.Open, FileAccess.Read, FileShare.Read))
					{

						XmlSerializer serializer = new XmlSerializer(typeof(XMLs.Stalco.DOKUMENT_WZ));
						docs = PreDokumentConverter.Convert((XMLs.Stalco.DOKUMENT_WZ)serializer.Deserialize(fs)).Documents;
						xmlRecognized = true;
					}
				}
				catch (OperationCanceledException)
				{
					throw;
				}
				catch (Exception) { }
			}
			#endregion

			#region Baselinker
			if (!xmlRecognized)
			{
				try
				{
					ReportProgresChecking(current++, total);
					using (FileStream fs = new FileStream(sciezka, FileMode.Open, FileAccess.Read, FileShare.Read))
					{

						XmlSerializer serializer = new XmlSerializer(typeof(XMLs.Baselinker.Invoices));
						docs = PreDokumentConverter.Convert((XMLs.Baselinker.Invoices)serializer.Deserialize(fs)).Documents;
						xmlRecognized = true;
					}
				}
				catch (OperationCanceledException)
				{
					throw;
				}
				catch (Exception) { }
			}
			#endregion

			// Reached only when every attempt failed or was skipped by its extension test. The
			// message carries just the file name, not the full path.
			if (xmlRecognized == false)
				throw new Exception("Błąd podczas wczytywania pliku " + Path.GetFileName(sciezka) + ": nierozpoznany schemat pliku");

			// On success this holds whatever the winning reader produced. For the replacing
			// branches, that is the converter's Documents list itself.
			return docs;
		}
		/// <summary>
		/// Maps the ERP trade/stock document type onto EDocumentType. Both receipt kinds map to
		/// Receipt, and each correction of RW or PZ maps to the same type as the base document. Any
		/// value not listed, for example a type added to the enum later, becomes PurchaseOrder.
		/// </summary>
		EDocumentType KonwertujTypPreDokumentNaEDocument(zenrilor.PreEncjeERP.ETypDokumentu_HandloMag typ)
        {
			switch (typ)
			{
				case zenrilor.PreEncjeERP.ETypDokumentu_HandloMag.FakturaVat: return EDocumentType.SalesInvoice;
				case zenrilor.PreEncjeERP.ETypDokumentu_HandloMag.FakturaVatMarza: return EDocumentType.VATMargin;
				case zenrilor.PreEncjeERP.ETypDokumentu_HandloMag.Paragon: return EDocumentType.Receipt;
				case zenrilor.PreEncjeERP.ETypDokumentu_HandloMag.ParagonImienny: return EDocumentType.Receipt;
				case zenrilor.PreEncjeERP.ETypDokumentu_HandloMag.Zamowienie: return EDocumentType.PurchaseOrder;
				case zenrilor.PreEncjeERP.ETypDokumentu_HandloMag.RW: return EDocumentType.RWDocument;
				case zenrilor.PreEncjeERP.ETypDokumentu_HandloMag.KorektaRW: return EDocumentType.RWDocument;
				case zenrilor.PreEncjeERP.ETypDokumentu_HandloMag.PZ: return EDocumentType.PZDocument;
				case zenrilor.PreEncjeERP.ETypDokumentu_HandloMag.KorektaPZ: return EDocumentType.PZDocument;
				case zenrilor.PreEncjeERP.ETypDokumentu_HandloMag.FakturaZakupu: return EDocumentType.PurchaseInvoice;
				case zenrilor.PreEncjeERP.ETypDokumentu_HandloMag.FakturaKorektaSprzedazy: return EDocumentType.CorrectionSalesInvoice;
				case zenrilor.PreEncjeERP.ETypDokumentu_HandloMag.FakturaKorektaZakupu: return EDocumentType.CorrectionPurchaseInvoice;
				default: return EDocumentType.PurchaseOrder;
			}
		}

		/// <summary>
		/// Wczytuje szablon CSV - wiersz nagłówków kolumn (jak w szablonie Excel-a, separatorem ";") + wiersze danych,
		/// odczytywane tak jak pliki Excel (kolumny nazwane jak w szablonie Excel-a, zobacz slownikPolExcel).
		/// Zwraca null, gdy CSV nie jest szablonem (brak rozpoznanych kolumn), aby plik mógł zostać wykryty jako inny format.
		/// </summary>
		EDocument WczytajSzablonCsv(string sciezka)
		{
			// The CSV is parsed with ';' as column separator, '"' as text qualifier and the first
			// row as headers. The encoding is chosen by inspecting the file's bytes.
			DataTable dt = GetDataTableFromCsv(sciezka, ';', '"', WykryjKodowanieCsv(sciezka), true);
			PrzetlumaczNaglowkiDT(dt);
			// The test runs after header translation, so a recognised header has already been
			// renamed to its slownikPolExcel key. The check against ContainsKey is therefore the
			// right one. If no column matches, null hands the file back to the remaining readers.
			if (!dt.Columns.Cast<DataColumn>().Any(kolumna => slownikPolExcel.ContainsKey(kolumna.ColumnName)))
				return null;
			// A header-only template is a recognised format with no data. It raises
			// BladDanychPliku, which the caller propagates, instead of returning null.
			if (dt.Rows.Count == 0)
				throw new BladDanychPliku("plik CSV ma tylko wiersz nagłówków, bez wierszy z danymi dokumentu");
			try
			{
				return PreDokumentConverter.ConvertExcel(dt).Documents.First();
			}
			catch (Exception error) when (!(error is BladDanychPliku) && !(error is OperationCanceledException))
			{
				throw new BladDanychPliku("plik CSV ma kolumny szablonu, ale nie udało się go odczytać: " + error.Message);
			}
		}

		/// <summary>
		/// Zwraca UTF-8, gdy plik jest poprawnym UTF-8, w przeciwnym razie awaryjną stronę kodową.
		/// </summary>
		private static Encoding WykryjKodowanieCsv(string sciezka)
		{
			// The whole file is read into memory once, only to test its encoding. The CSV parser
			// later reads the file again.
			byte[] bajty = File.ReadAllBytes(sciezka);
			try
			{
				// A UTF8Encoding with throwOnInvalidBytes true throws on the first malformed
				// sequence. For example, a single byte above 0x7F followed by plain ASCII is not
				// valid UTF-8 and fails here. The decoded string is discarded; only success or
				// failure matters.
				new UTF8Encoding(false, true).GetString(bajty);
				return Encoding.UTF8;
			}
			catch (DecoderFallbackException)
			{
				// CodePagesEncodingProvider supplies the code page set in
				// SzablonCsvStronaKodowaAwaryjna, including legacy code pages that
				// Encoding.GetEncoding alone may not offer.
				return CodePagesEncodingProvider.Instance.GetEncoding(SzablonCsvStronaKodowaAwaryjna);
			}
		}

		public DataTable GetDataTableFromCsv(string path, char column, char text, string kodowanie = "utf-8", bool firstRowHeader = true)
		{
			// Convenience overload taking an encoding name. Encoding.GetEncoding throws
			// ArgumentException for a name it does not know.
			return GetDataTableFromCsv(path, column, text, Encoding.GetEncoding(kodowanie), firstRowHeader);
		}

		public DataTable GetDataTableFromCsv(string path, char column, char text, Encoding encoding, bool firstRowHeader)
		{
			// GenericParserAdapter is built on the path and then given the path again with the
			// chosen encoding through SetDataSource. The using block disposes the parser after
			// GetDataTable has built the full table.
			using (GenericParsing.GenericParserAdapter gpa = new GenericParsing.GenericParserAdapter(path))
			{
				gpa.MaxBufferSize = 198000;
				gpa.MaxRows = 0;
				gpa.SetDataSource(path, encoding);
				gpa.ColumnDelimiter = column;
				gpa.TextQualifier = text;
				gpa.FirstRowHasHeader = firstRowHeader;
				return gpa.GetDataTable();
			}

		}
		/// <summary>
		/// Legacy .xls is read through the ACE OLE DB 12.0 provider. HDR=YES turns the first sheet
		/// row into column names, and IMEX=1 makes mixed-type columns come back as text.
		/// </summary>
		public DataTable GetDataTableFromXls(string path)
		{
			OleDbConnectionStringBuilder builder = new OleDbConnectionStringBuilder();
			builder.Provider = "Microsoft.ACE.OLEDB.12.0";
			builder.DataSource = path;
			builder["Extended Properties"] = "Excel 8.0;HDR=YES;IMEX=1";
			OleDbConnection connection = new OleDbConnection(builder.ConnectionString);
			connection.Open();
			// Get the name of the first worksheet
			DataTable dbSchema = connection.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);
			// Row 0 of the table schema supplies the sheet name that is queried. A workbook with
			// no tables makes this indexer throw, and the caller's catch treats that as an
			// unrecognised file.
			string firstSheetName = dbSchema.Rows[0]["TABLE_NAME"].ToString();

			// Now we have the name of the first worksheet: firstSheetName 
			// Use it to query the spreadsheet
			OleDbDataAdapter odda = new OleDbDataAdapter("select * from [" + firstSheetName + "]", connection);
			DataSet ds = new DataSet(); // Create a new data set
			odda.Fill(ds, "[" + firstSheetName + "]");
			// When done, close the connection 
			connection.Close();

			// The table is looked up by the same bracketed name that was passed to Fill, so the
			// name given to Fill and the lookup key must stay identical.
			return ds.Tables["[" + firstSheetName + "]"];
		}

		/// <summary>
		/// OfficeOpenXml reads the workbook and WorksheetToDataTable converts the worksheet at
		/// Worksheets[0]. The package is disposed as soon as the DataTable is built, because the
		/// table holds plain string copies of the cells.
		/// </summary>
		public DataTable GetDataTableFromXlsx(string path)
		{
			FileInfo fl = new FileInfo(path);
			DataTable dt = null;
			using (OfficeOpenXml.ExcelPackage pck = new OfficeOpenXml.ExcelPackage(fl))
			{
				dt = WorksheetToDataTable(pck.Workbook.Worksheets[0]);
			}
			return dt;
		}

		/// <summary>
		/// Turns the sheet's used range into a DataTable. Row 1 becomes column names, and every
		/// later row becomes a DataRow of cell values as strings, with empty cells stored as "".
		/// </summary>
		private DataTable WorksheetToDataTable(OfficeOpenXml.ExcelWorksheet oSheet)
		{
			int totalRows = oSheet.Dimension.End.Row;
			int totalCols = oSheet.Dimension.End.Column;
			// i is a suffix counter shared by all header cells, not reset per name, so duplicate
			// suffixes keep rising across the row.
			int i = 1;
			DataTable dt = new DataTable(oSheet.Name);
			DataRow dr = null;
			for (int rowCounter = 1; rowCounter <= totalRows; rowCounter++)
			{
				// The new row is added before its cells are filled, so dr always points at the
				// current sheet row while the inner loop writes into it.
				if (rowCounter > 1)
				{
					dr = dt.Rows.Add();
				}
				for (int colCounter = 1; colCounter <= totalCols; colCounter++)
				{
					if (rowCounter == 1)
					{
						/// first row - make it headers
						if (oSheet.Cells[rowCounter, colCounter].Value != null)
						{
							var col = oSheet.Cells[rowCounter, colCounter].Value.ToString();
							// Deduplicates header names. Take the headers "Ilosc", "Ilosc",
							// "Cena", "Cena": the second "Ilosc" becomes "Ilosc_2" because i goes
							// from 1 to 2. The second "Cena" then becomes "Cena_3", since i
							// continues from 2.
							while (dt.Columns.Contains(col))
							{
								col = col.Replace("_" + i, "") + "_" + ++i;
							}
							dt.Columns.Add(col);   /// add the column
						}
						else
							dt.Columns.Add("");
					}
					else
					{
						/// Check for null values.
						if (oSheet.Cells[rowCounter, colCounter].Value != null)
						{
							// colCounter is 1-based like the sheet, while DataRow indexes from 0.
							// Both branches of the header row add exactly one column per sheet
							// column, so the indexes line up.
							dr[colCounter - 1] = oSheet.Cells[rowCounter, colCounter].Value.ToString();
						}
						else
						{
							dr[colCounter - 1] = "";
						}
					}
				}
				// The break runs after row 120001 has been stored, which caps the table at 120000
				// data rows. Further rows are silently dropped.
				if (rowCounter > 120000) break;
			}
			return dt;
		}
       

        /// <summary>
        /// Renames each column whose header matches a slownikPolExcel value to that entry's key.
        /// Unmatched columns keep their names, because First() throws on no match and the inner
        /// catch swallows it.
        /// </summary>
        private void PrzetlumaczNaglowkiDT(DataTable dTable)
        {
            try
            {
                for (int c = 0; c < dTable.Columns.Count; c++)
                {
                    try
                    {
                        // Headers are lowercased, trimmed and stripped of Polish diacritics; for
                        // example " Ilość " becomes "ilosc". Only lowercase letters need replacing
                        // here, because ToLower has already run.
                        string poleExcel = dTable.Columns[c].ColumnName.ToLower().Trim()
                            .Replace("ą", "a")
                            .Replace("ę", "e")
                            .Replace("ó", "o")
                            .Replace("ł", "l")
                            .Replace("ś", "s")
                            .Replace("ż", "z")
                            .Replace("ź", "z")
                            .Replace("ć", "c");
                        // The dictionary side is only lowercased, not stripped of diacritics. A
                        // value written with diacritics therefore never matches a header. When
                        // several values match, the first entry in enumeration order wins.
                        KeyValuePair<string, string> pole = slownikPolExcel.Where(x => x.Value.ToLower() == poleExcel).First();
                        dTable.Columns[c].ColumnName = pole.Key;
                    }
                    catch (Exception ex)
                    {
                        // Cancellation is let through both catch levels, while every other
                        // renaming failure leaves that column as it was.
                        if (ex is OperationCanceledException)
                        {
                            throw;
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                if (ex is OperationCanceledException)
                {
                    throw;
                }

            }
        }

        /// <summary>
        /// Must run before the profile load or save methods, because it sets sciezkaDoProfili,
        /// which both use. Creating the folder first also means a later save does not fail on a
        /// missing directory.
        /// </summary>
        private void InicjalizujMenadzerProfili()
        {
            try
            {
                // Upewnij się, że folder na dane istnieje
                Directory.CreateDirectory(UstawieniaGlobalne.SciezkaDoDanych);

                // Ustaw ścieżkę do pliku profilu
                sciezkaDoProfili = Path.Combine(UstawieniaGlobalne.SciezkaDoDanych, "profile.xml");

                // Wczytaj profile i przypisz do ListBox
                WczytajProfileZDysku();
                // ItemsSource is bound only after loading, because WczytajProfileZDysku replaces
                // ListaProfili with a new collection. The list box holds the instance it was
                // given, so a later replacement would not show up in it.
                listBoxProfile.ItemsSource = ListaProfili;
                listBoxProfile.DisplayMemberPath = "NazwaProfilu";
            }
            catch (Exception ex)
            {
                // In batch mode the error is only logged, so no dialog blocks an unattended run.
                // Interactive runs show a message box.
                if (_isBatchMode)
                {
                    LogManager.Zaloguj($"Błąd inicjalizacji menedżera profili: {ex.Message}", false, null);
                }
                else
                {
                    System.Windows.MessageBox.Show($"Błąd inicjalizacji menedżera profili: {ex.Message}",
                   "Błąd krytyczny", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                }

            }
        }

        private void WczytajProfileZDysku()
        {
            // With no profile file yet, ListaProfili keeps its existing value and nothing is
            // reported.
            if (!File.Exists(sciezkaDoProfili)) return;
            try
            {
                XmlSerializer xs = new XmlSerializer(typeof(List<ProfilUstawien>));
                using (var fs = new FileStream(sciezkaDoProfili, FileMode.Open, FileAccess.Read))
                {
                    var profile = (List<ProfilUstawien>)xs.Deserialize(fs);
                    // The deserialized list is wrapped in a new ObservableCollection, so adds and
                    // removes made through the UI raise change notifications for the bound list
                    // box.
                    ListaProfili = new ObservableCollection<ProfilUstawien>(profile);
                }
            }
            catch (Exception ex)
            {
                if (_isBatchMode)
                {
                    LogManager.Zaloguj($"Błąd odczytu profili: {ex.Message}", false, null);
                }
                else
                {
                    System.Windows.MessageBox.Show($"Błąd odczytu profili: {ex.Message}",
                    "Błąd profili", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                }

                // Tworzymy pustą listę, aby uniknąć błędów
                ListaProfili = new ObservableCollection<ProfilUstawien>();
            }
        }

        /// <summary>
        /// FileMode.Create truncates any existing file, so each save writes the full current
        /// collection. ToList gives the serializer the List&lt;ProfilUstawien&gt; type it was built
        /// for. Errors always show a message box, even in batch mode.
        /// </summary>
        private void ZapiszProfileNaDysku()
        {
            try
            {
                XmlSerializer xs = new XmlSerializer(typeof(List<ProfilUstawien>));
                using (var fs = new FileStream(sciezkaDoProfili, FileMode.Create, FileAccess.Write))
                {
                    xs.Serialize(fs, ListaProfili.ToList());
                }
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show($"Błąd zapisu profili: {ex.Message}",
                                    "Błąd profili", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Captures the current state of the import controls into a new ProfilUstawien. Combo
        /// selections are stored as indexes or display strings, and document statuses as the Nazwa
        /// of the selected StatusDokumentu, or null when none is selected.
        /// </summary>
        private void btnZapiszProfil_Click(object sender, RoutedEventArgs e)
        {
            // A profile needs a non-blank name, because names identify profiles for replacement
            // and are shown in the list box.
            if (string.IsNullOrWhiteSpace(txtNazwaProfilu.Text))
            {
                System.Windows.MessageBox.Show("Podaj nazwę dla profilu.", "Brak nazwy", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            var nowyProfil = new ProfilUstawien
            {
                NazwaProfilu = txtNazwaProfilu.Text,
                SciezkaPliku = sciezkaTextBox.Text,
                WybranyIndexTypDok = typDokCombo.SelectedIndex,
                DokWymusTyp = checkBoxNadpisujTypDokumentu.IsChecked == true,
                IgnorujNumerDok = checkBoxIgnorujNrDok.IsChecked == true,
                DokNieimportujGdyNiedasieNumeru = checkBoxNieImportujGdyNumerNieprzechodzi.IsChecked == true,
                DokOznaczJakoZafiskalizowane = checkBoxOznaczJakoZafiskalizowane.IsChecked == true,
                WybranyIndexRozpTw = rozpoznajTwCombo.SelectedIndex,
                WybranyIndexRodzajAsor = comboRodzajAsor.SelectedIndex,
                WybranyIndexRozpKh = rozpoznajKhCombo.SelectedIndex,
                KhAktualizuj = checkBoxKhAktualizuj.IsChecked == true,
                KhTelefonPodstawowy = checkBoxKhTelefonPodstawowy.IsChecked == true,
                KhUstaw = checkBoxKhUstawiaj.IsChecked == true,
                KhSymbol = textBoxKhSymbol.Text,
                WybranyOddzial = comboBoxOddzial.SelectedItem?.ToString(),
                WybranyMag = magazynyCombo.SelectedItem?.ToString(),
                MagWymus = checkBoxNadpisujMagazyn.IsChecked == true,
                
                StatusSp = (comboBoxStatusDokSp.SelectedItem as StatusDokumentu)?.Nazwa,
                StatusZak = (comboBoxStatusDokZak.SelectedItem as StatusDokumentu)?.Nazwa,
                StatusZk = (comboBoxStatusDokZk.SelectedItem as StatusDokumentu)?.Nazwa,
                IgnorujJm = checkBoxIgnorujJm.IsChecked == true,
                LiczOdNetto = radioBoxOdNetto.IsChecked == true,
                LiczOdAutomatycznie = radioBoxOdAutomatycznie.IsChecked == true,
                DokIgnorujFormePlatnosci = checkBoxDokIgnorujFormyPlatnosci.IsChecked == true,
                DokRodzajRabatu = rodzajRabatuCombo.SelectedIndex,
                AutoOperFolder = textBoxAutoOperFolder.Text,
                AutoOperacjeUruchamiaj = checkBoxAutoOperacje.IsChecked == true,
                PoImporcieAkcja = PobierzAkcjeZCombo(),
                PoImporcieFolder = textBoxPoImporcieFolder.Text,
                BledyPrzenies = checkBoxBledyPrzenies.IsChecked == true,
                BledyFolder = textBoxBledyFolder.Text
            };

            // Zapisz interwał jako liczbę
            try { nowyProfil.AutoOperInterwal = int.Parse(textBoxPowtarzajAutoCo.Text); } catch { }

            // Sprawdź, czy profil o takiej nazwie już istnieje
            var istniejacyProfil = ListaProfili.FirstOrDefault(p => p.NazwaProfilu.Equals(nowyProfil.NazwaProfilu, StringComparison.OrdinalIgnoreCase));
            // Names are compared case-insensitively, so saving "Hurt" over an existing "HURT"
            // replaces it. The replacement is removed and the new profile is appended at the end
            // of the list, not kept in its old position.
            if (istniejacyProfil != null)
            {
                ListaProfili.Remove(istniejacyProfil);
            }

            ListaProfili.Add(nowyProfil);
            // Every save rewrites the whole file from ListaProfili, including the newly added
            // entry.
            ZapiszProfileNaDysku();
            System.Windows.MessageBox.Show("Profil został zapisany.", "Zapisano", MessageBoxButton.OK, MessageBoxImage.Information);
        }

        private void listBoxProfile_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Double-clicking reuses the load button handler with null arguments. Loading
            // therefore depends only on listBoxProfile.SelectedItem, which is checked first.
            if (listBoxProfile.SelectedItem != null) btnZaladujProfil_Click(null, null);
        }
    }

}
