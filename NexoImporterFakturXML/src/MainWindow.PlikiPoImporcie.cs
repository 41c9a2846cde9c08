/*
 * Handles the main window's file work around an import: choosing input files and starting the load
 * worker, filling the warehouse list for the chosen branch, and then deleting or moving the
 * imported files, moving failed files to an error folder and writing the session log to a text
 * file. The after-import steps read fields kept on the window (PlikiDoUsuniecia, plikiWczytane,
 * akcjaPoImporcie, folderPoImporcie, folderBledow, bledyPrzenies). Moves go through PrzeniesPliki,
 * then PrzeniesPlik, then PrzeniesBezNadpisywania. Long steps show their progress in
 * opisPracLabel2 and clear it when done. The window's choices are saved to and restored from
 * Settings.Default by UI_Zapisz and UI_Wczytaj.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using zenrilor.PreEncjeERP;
using NexoImporterFakturXML.Properties;
using InsERT.Mox.ObiektyBiznesowe;
using NexoHelper;
using InsERT.Moria.API;
using InsERT.Moria.Klienci;
using InsERT.Moria.ModelDanych;
using InsERT.Moria.ModelOrganizacyjny;
using InsERT.Moria.Sfera;

namespace NexoImporterFakturXML
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        #region METODY

        #region raw

        /// <summary>
        /// Fills magazynyCombo with the warehouse symbols of the branch chosen in comboBoxOddzial
        /// and selects the first one. Any exception, including one from a null SelectedItem, is
        /// logged in batch mode and shown in a message box otherwise.
        /// </summary>
        void wczytajMagazynyDoCombo()
        {
            try
            {
                ICentrale icentrale = NexoHelperCore.sfera.PodajObiektTypu<ICentrale>();
                IOddzialy ioddzialy = NexoHelperCore.sfera.PodajObiektTypu<IOddzialy>();
                string oddzialWCombo = comboBoxOddzial.SelectedItem.ToString();

                // The list is cleared first, so a failed lookup leaves the combo empty rather than
                // showing the previous branch's warehouses.
                magazynyCombo.Items.Clear();

                // The head office list is searched first with a case-insensitive symbol match;
                // only when no head office matches are the regular branches searched.
                var centrala = icentrale.Dane.Wszystkie().Where(o => o.Symbol.ToLower() == oddzialWCombo.ToLower()).FirstOrDefault();

                if (centrala != null)
                {
                    foreach (var magazyn in centrala.Magazyny)
                    {
                        magazynyCombo.Items.Add(magazyn.Symbol);
                    }

                    // The first warehouse is selected only when the branch has at least one, so an
                    // empty branch leaves no selection.
                    if (magazynyCombo.Items.Count > 0)
                    {
                        magazynyCombo.SelectedIndex = 0;
                    }
                }
                else
                {
                    var oddzial = ioddzialy.Dane.Wszystkie().Where(o => o.Symbol.ToLower() == oddzialWCombo.ToLower()).FirstOrDefault();

                    foreach (var magazyn in oddzial.Magazyny)
                    {
                        magazynyCombo.Items.Add(magazyn.Symbol);
                    }

                    if (magazynyCombo.Items.Count > 0)
                    {
                        magazynyCombo.SelectedIndex = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                if (_isBatchMode)
                {
					LogManager.Zaloguj("Błąd podczas ładowania Magazynów: " + ex.Message, false);
				}
                else
                {
                    MessageBox.Show("Błąd podczas ładowania Magazynów:\n\n" + ex.Message);
                }
            }
        }

        #endregion

        #region zdarzenia

        private void przegladajButton_Click(object sender, RoutedEventArgs e)
        {
            // While the load worker is still busy the click does nothing, so a new selection can't
            // start a second load.
            if (!wczytywanieWorker.IsBusy)
            {
                // The dialog is kept in the openFiles field, not a local, and that field holds the
                // selected file names after the dialog closes.
                openFiles = new OpenFileDialog();
                openFiles.Filter = "Wszystkie dostępne |*.xml;*.xls;*.csv;*.*; | Pliki XML (*.xml)|*.xml | Skoroszyt Excel 97-2003 (*.xls)|*.xls | Pliki CSV (*.csv)|*.csv";
                // FilterIndex is 1-based, so this selects the first filter entry, the one listing
                // all supported types.
                openFiles.FilterIndex = 1;
                openFiles.RestoreDirectory = true;
                openFiles.Multiselect = true;

                if (openFiles.ShowDialog() == true)
                {
                    // The list of files loaded earlier is emptied before the new load, so old
                    // results don't mix with the new selection.
                    if (plikiWczytane != null)
                    {
                        plikiWczytane.Clear();
                    }

                    // Only the folder of the first selected file is shown, even when several files
                    // are chosen.
                    sciezkaTextBox.Text = Path.GetDirectoryName(openFiles.FileNames[0]);
                    // The controls are switched off before the worker starts.
                    StanUI(false);
                    wczytywanieWorker.RunWorkerAsync();
                }
            }
        }

		/// <summary>
		/// Akcja "po imporcie" wybrana w oknie programu. Gdy w combo nic nie wybrano - przyjmowana jest
		/// wartosc domyslna akcji.
		/// </summary>
		private EAkcjaPoImporcie PobierzAkcjeZCombo()
		{
			// When SelectedValue is null or isn't an EAkcjaPoImporcie, the cast gives null and
			// GetValueOrDefault returns the enum's zero value.
			return (comboAkcjaPoImporcie.SelectedValue as EAkcjaPoImporcie?).GetValueOrDefault();
		}

        /// <summary>
		/// Ustawia combo "Po imporcie" na podana akcje. Gdy takiej pozycji nie ma, wybierana jest pierwsza.
		/// </summary>
		private void UstawAkcjeWCombo(EAkcjaPoImporcie akcja)
		{
			comboAkcjaPoImporcie.SelectedValue = akcja;
			// Setting SelectedValue to a value no item carries leaves SelectedItem null, which is
			// how a missing action is detected here.
			if (comboAkcjaPoImporcie.SelectedItem == null)
			{
				comboAkcjaPoImporcie.SelectedIndex = 0;
			}
		}
		/// <summary>
		/// Obsluguje wczytane pliki zgodnie z ustawieniem "po imporcie": usuniecie pliku albo przeniesienie do
		/// wskazanego katalogu. Kazde usuniecie/przeniesienie jest logowane.
		/// </summary>
		private void ObsluzPlikiPoImporcie()
		{
			// An empty or missing list ends the method at once, so nothing is logged and the label
			// isn't touched.
			if (PlikiDoUsuniecia == null || PlikiDoUsuniecia.Count == 0)
				return;

			// Only the move and delete actions act on the files; any other action value leaves
			// them where they are.
			switch (akcjaPoImporcie)
			{
				case EAkcjaPoImporcie.Przenies:
					// The same list is used for the move, and folderPoImporcie is checked for
					// being blank inside PrzeniesPliki.
					PrzeniesPliki(PlikiDoUsuniecia, folderPoImporcie);
					break;
				case EAkcjaPoImporcie.Usun:
					UsunPliki();
					break;
			}
		}

		private void UsunPliki()
		{
			opisPracLabel2.Text = "Trwa usuwanie plików...";
			// Distinct stops a path listed twice from being deleted a second time and logged as an
			// error.
			foreach (string plik in PlikiDoUsuniecia.Distinct())
			{
				// Each file has its own try, so one file that can't be deleted doesn't stop the
				// others.
				try
				{
					File.Delete(plik);
					LogManager.DodajLog(new WiadomoscLoga($"Usunięto plik: {plik}", ERodzajInfo.Info));
				}
				catch (Exception ex)
				{
					LogManager.DodajLog(new WiadomoscLoga($"Błąd usuwania pliku {plik}: {ex.Message}", ERodzajInfo.Blad));
				}
			}
			opisPracLabel2.Text = "";
		}

		/// <summary>
		/// Pliki, ktore wczytaly sie z bledem lub sa nieobslugiwane, przenoszone sa do katalogu bledow,
		/// gdy zaznaczono te opcje. Pliki, ktorych nie da sie przeniesc, sa pozostawiane z wpisem w logu.
		/// </summary>
		private void ObsluzPlikiZBledem()
		{
			// Nothing happens unless moving failed files is switched on and a load has produced a
			// file list.
			if (!bledyPrzenies || plikiWczytane == null)
				return;

			// Files with the error or unsupported status are taken. Entries with no path are
			// dropped and duplicates are removed, so each file is checked and moved once.
			List<string> pliki = plikiWczytane
				.Where(f => f.Status == StatusBlad || f.Status == StatusNieobslugiwany)
				.Select(f => f.FullSciezka)
				.Where(sciezka => !string.IsNullOrEmpty(sciezka))
				.Distinct()
				.ToList();

			List<string> doPrzeniesienia = new List<string>();
			foreach (string plik in pliki)
			{
				// A null reason means the file may be moved; any other value is logged as a
				// warning and the file stays in its place.
				string powod = PowodPozostawieniaPlikuZBledem(plik);
				if (powod == null)
				{
					doPrzeniesienia.Add(plik);
				}
				else
				{
					LogManager.DodajLog(new WiadomoscLoga($"Plik z błędem {plik} nie został odłożony: {powod}", ERodzajInfo.Ostrzezenie));
				}
			}

			// PrzeniesPliki is called only when at least one file passed, so no progress text
			// appears when there is nothing to move.
			if (doPrzeniesienia.Count > 0)
			{
				PrzeniesPliki(doPrzeniesienia, folderBledow);
			}
		}

		/// <summary>
		/// Sprawdza czy plik z bledem da sie przeniesc: nie gdy go juz nie ma w katalogu zrodlowym albo gdy byl
		/// tworzony/zapisywany przed chwila (mogl byc jeszcze kopiowany). Zwraca null gdy plik mozna przeniesc,
		/// w przeciwnym razie powod pozostawienia w starym miejscu.
		/// </summary>
		private static string PowodPozostawieniaPlikuZBledem(string sciezka)
		{
			try
			{
				if (!File.Exists(sciezka))
					return "nie ma go już w katalogu źródłowym.";

				// The later of the write time and the creation time is used. A copied file can
				// keep its source's write time, so its new creation time is what shows that it
				// arrived a moment ago.
				DateTime ostatnioZmieniony = File.GetLastWriteTimeUtc(sciezka);
				DateTime utworzony = File.GetCreationTimeUtc(sciezka);
				DateTime ostatniaZmiana = ostatnioZmieniony > utworzony ? ostatnioZmieniony : utworzony;

				// A file changed within the KarencjaPlikuZBledem grace period is left in place and
				// handled on a later run.
				if (DateTime.UtcNow - ostatniaZmiana < KarencjaPlikuZBledem)
					return "został zapisany przed chwilą i mógł być jeszcze kopiowany. Kolejny przebieg spróbuje ponownie.";
			}
			catch (Exception ex)
			{
				// If the dates can't be read, the problem is logged and the method falls through
				// to return null, so the file is still moved.
				LogManager.DodajLog(new WiadomoscLoga($"Nie udało się sprawdzić daty pliku {sciezka}: {ex.Message}", ERodzajInfo.Ostrzezenie));
			}

			return null;
		}

		/// <summary>
		/// Zbiorczo przenosi pliki do katalogu docelowego. Gdy katalogu docelowego nie wskazano, zapisywane
		/// jest ostrzezenie w logu.
		/// </summary>
		private void PrzeniesPliki(IEnumerable<string> pliki, string folderDocelowy)
		{
			// A blank target folder stops the whole batch with one warning and no file is touched.
			if (string.IsNullOrWhiteSpace(folderDocelowy))
			{
				LogManager.DodajLog(new WiadomoscLoga($"Nie przeniesiono plików: nie wskazano katalogu docelowego.", ERodzajInfo.Ostrzezenie));
				return;
			}

			opisPracLabel2.Text = "Trwa przenoszenie plików...";

			try
			{
				// CreateDirectory also succeeds when the folder already exists; if it fails, no
				// file is moved and the label is cleared before returning.
				Directory.CreateDirectory(folderDocelowy);
			}
			catch (Exception ex)
			{
				LogManager.DodajLog(new WiadomoscLoga($"Nie przeniesiono plików - nie można utworzyć katalogu {folderDocelowy}: {OpiszBladPliku(ex)}", ERodzajInfo.Blad));
				opisPracLabel2.Text = "";
				return;
			}

			// PrzeniesPlik logs its own errors, so a failure on one file does not stop the rest of
			// the batch.
			foreach (string plik in pliki.Distinct())
			{
				PrzeniesPlik(plik, folderDocelowy);
			}
			opisPracLabel2.Text = "";
		}

		private void PrzeniesPlik(string plik, string folderDocelowy)
		{
			try
			{
				// Trailing backslashes are trimmed and case is ignored, so "C:\Out\" and "c:\out"
				// count as the same folder and the file is left where it is.
				if (string.Equals(Path.GetDirectoryName(plik).TrimEnd('\\'), folderDocelowy.TrimEnd('\\'), StringComparison.OrdinalIgnoreCase))
				{
					LogManager.DodajLog(new WiadomoscLoga($"Pominięto plik {plik}: katalog docelowy jest taki sam jak źródłowy.", ERodzajInfo.Ostrzezenie));
					return;
				}

				string docelowa = PrzeniesBezNadpisywania(plik, folderDocelowy);
				LogManager.DodajLog(new WiadomoscLoga($"Przeniesiono plik: {plik} -> {docelowa}", ERodzajInfo.Info));
			}
			catch (FileNotFoundException)
			{
				LogManager.DodajLog(new WiadomoscLoga($"Nie przeniesiono pliku {plik}: nie ma go już w katalogu źródłowym (zabrał go inny program lub użytkownik).", ERodzajInfo.Ostrzezenie));
			}
			catch (Exception ex)
			{
				LogManager.DodajLog(new WiadomoscLoga($"Błąd przenoszenia pliku {plik} do katalogu {folderDocelowy}: {OpiszBladPliku(ex)}", ERodzajInfo.Blad));
			}
		}

		/// <summary>
		/// Przenosi plik nigdy nie nadpisujac istniejacego w katalogu docelowym: w razie kolizji wybierana
		/// jest nazwa z pieczecia czasowa. Zwraca nazwe pliku w katalogu docelowym.
		/// </summary>
		private static string PrzeniesBezNadpisywania(string plik, string folderDocelowy)
		{
			const int maxProby = 5;
			// The first attempt keeps the original file name.
			string docelowa = Path.Combine(folderDocelowy, Path.GetFileName(plik));

			for (int proba = 1; proba <= maxProby; proba++)
			{
				// On a clash a timestamp is added, so "a.xml" becomes "a_yyyyMMdd_HHmmssfff.xml".
				// From the second attempt on, "_2", "_3" and so on are appended too, so two tries
				// in the same millisecond don't give the same name.
				if (File.Exists(docelowa))
				{
					string sufiks = DateTime.Now.ToString("yyyyMMdd_HHmmssfff") + (proba > 1 ? "_" + proba : "");
					docelowa = Path.Combine(folderDocelowy,
						Path.GetFileNameWithoutExtension(plik) + "_" + sufiks + Path.GetExtension(plik));
				}

				try
				{
					File.Move(plik, docelowa);
					return docelowa;
				}
				catch (IOException) when (File.Exists(plik) && File.Exists(docelowa))
				{
					// ktos zdazyl wstawic plik o tej samej nazwie miedzy sprawdzeniem i przeniesieniem - szukamy dalej
				}
			}

			// After five attempts all taken by existing files, the move is given up and
			// PrzeniesPlik logs this exception.
			throw new IOException($"Nie udało się ustalić wolnej nazwy pliku w katalogu docelowym po {maxProby} próbach.");
		}

		private static string OpiszBladPliku(Exception ex)
		{
			string przyczyna;
			// DirectoryNotFoundException and PathTooLongException are IOException subclasses, so
			// they are matched before the general IOException case to get their own text.
			switch (ex)
			{
				case UnauthorizedAccessException _:
					przyczyna = "brak uprawnień - konto Windows, na którym działa program, nie może zapisywać w tym katalogu albo plik jest tylko do odczytu";
					break;
				case DirectoryNotFoundException _:
					przyczyna = "katalog nie istnieje albo dysk (także sieciowy) jest niedostępny";
					break;
				case PathTooLongException _:
					przyczyna = "ścieżka do pliku jest za długa";
					break;
				// The low 16 bits of HResult hold the Win32 error code, which is compared with the
				// two named sharing and lock codes.
				case IOException io when (io.HResult & 0xFFFF) == BladWin32PlikZajety || (io.HResult & 0xFFFF) == BladWin32PlikZablokowany:
					przyczyna = "plik jest otwarty w innym programie";
					break;
				default:
					przyczyna = "błąd systemu plików";
					break;
			}
			// The cause is followed by the exception type and message, so the log keeps the
			// system's own text as well.
			return $"{przyczyna}. Szczegóły: {ex.GetType().Name}: {ex.Message}";
		}
		/// <summary>
		/// Writes the session's log entries to a text file under the logi subfolder of
		/// autoOperFolder; when there are no entries no file is created.
		/// </summary>
		private void ZapiszLogi()
		{
			try
			{
				var logi = LogManager.GetSesyjneLogi();
				if (logi != null && logi.Count > 0)
				{
					opisPracLabel2.Text = "Trwa zapisywanie logów...";

					string folderDocelowy = autoOperFolder + @"\logi\";
					Directory.CreateDirectory(folderDocelowy);
					DateTime dt = DateTime.Now;

					// Month and day are not zero-padded, so the third month, fifth day gives a
					// name with "_3_5_" followed by the time as HHmmss.
					string plikLogow = $"{dt.Year}_{dt.Month}_{dt.Day}_{dt.ToString("HHmmss")}.txt";

					var sb = new System.Text.StringBuilder();
					foreach (var log in logi)
					{
						sb.AppendLine($"{log.Czas:yyyy-MM-dd HH:mm:ss} {log.RodzajInfo}: {log.Wiadomosc}");
					}
					// AppendAllText adds to the file when a second save in the same second gives
					// the same name.
					File.AppendAllText(folderDocelowy + plikLogow, sb.ToString());
					sb.Clear();
				}
			}
			catch (Exception ex) { }

			// The label is cleared outside the try, so it is reset even when writing fails.
			opisPracLabel2.Text = "";
		}
		/// <summary>
		/// Copies the current state of the window's controls into Settings.Default and saves it.
		/// </summary>
		private void UI_Zapisz()
		{
			// W trybie wsadowym ustawienia okna nie sa zapisywane
			if (_isBatchMode)
				return;

			// Saving only happens when LadowanieUI is false, so control changes made while it is
			// set are not written.
			if (LadowanieUI == false)
			{
				try
				{
					Settings.Default.wybranyIndexRozpTw = rozpoznajTwCombo.SelectedIndex;
					Settings.Default.wybranyIndexRozpKh = rozpoznajKhCombo.SelectedIndex;
					Settings.Default.wybranyIndexTypDok = typDokCombo.SelectedIndex;
					Settings.Default.wybranyIndexSkutekMag = skutekMagCombo.SelectedIndex;

					// The (bool) casts need IsChecked to be non-null. The checkboxes read with "??
					// false" are stored as unchecked when their state is null.
					Settings.Default.UI_DokWymusTyp = (bool)checkBoxNadpisujTypDokumentu.IsChecked;

					Settings.Default.UI_KhAktualizuj = (bool)checkBoxKhAktualizuj.IsChecked;
					Settings.Default.UI_KhTelefonPodstawowy = checkBoxKhTelefonPodstawowy.IsChecked ?? false;
					Settings.Default.UI_KhUstaw = (bool)checkBoxKhUstawiaj.IsChecked;
					Settings.Default.UI_KhSymbol = textBoxKhSymbol.Text;

					// The warehouse and branch are saved only when one is selected, so an empty
					// combo keeps the earlier saved symbol.
					if (magazynyCombo.SelectedItem != null)
					{
						Settings.Default.wybranyMag = magazynyCombo.SelectedItem.ToString();
					}
					Settings.Default.UI_MagWymus = (bool)checkBoxNadpisujMagazyn.IsChecked;

					if (comboBoxOddzial.SelectedItem != null)
					{
						Settings.Default.wybranyOddzial = comboBoxOddzial.SelectedItem.ToString();
					}
					Settings.Default.wybranyIndexRodzajAsor = comboRodzajAsor.SelectedIndex;
					Settings.Default.liczOdNetto = (bool)radioBoxOdNetto.IsChecked;
					Settings.Default.liczOdAutomatycznie = (bool)radioBoxOdAutomatycznie.IsChecked;
					Settings.Default.ignorujJm = (bool)checkBoxIgnorujJm.IsChecked;
					Settings.Default.UI_DokIgnorujFormePlatnosci = (bool)checkBoxDokIgnorujFormyPlatnosci.IsChecked;
					Settings.Default.UI_IgnorujNumerDok = (bool)checkBoxIgnorujNrDok.IsChecked;
					Settings.Default.UI_DokNieimportujGdyNiedasieNumeru = (bool)checkBoxNieImportujGdyNumerNieprzechodzi.IsChecked;
					Settings.Default.UI_DokOznaczJakoZafiskalizowane = (bool)checkBoxOznaczJakoZafiskalizowane.IsChecked;
					Settings.Default.UI_DokRodzajRabatu = rodzajRabatuCombo.SelectedIndex;
					Settings.Default.UI_AutoOperFolder = textBoxAutoOperFolder.Text;
					try
					{
						// The interval is saved only when the text parses as a whole number;
						// otherwise the earlier value stays.
						if (int.TryParse(textBoxPowtarzajAutoCo.Text, out int interwal))
							Settings.Default.UI_AutoOperInterwal = interwal;
					}
					catch (Exception ex1) { }
					// The action is stored as its int value, and UI_Wczytaj casts it back to
					// EAkcjaPoImporcie.
					Settings.Default.UI_PoImporcieAkcja = (int)PobierzAkcjeZCombo();
					Settings.Default.UI_PoImporcieFolder = textBoxPoImporcieFolder.Text;
					Settings.Default.UI_BledyPrzenies = checkBoxBledyPrzenies.IsChecked ?? false;
					Settings.Default.UI_BledyFolder = textBoxBledyFolder.Text;
					try
					{
						// Document statuses are saved by Nazwa, and UI_Wczytaj finds them again by
						// that name.
						if (comboBoxStatusDokSp.SelectedItem is StatusDokumentu statusSp)
							Settings.Default.UI_StatusSp = statusSp.Nazwa;
					}
					catch (Exception ex1) { }

					try
					{
						if (comboBoxStatusDokZak.SelectedItem is StatusDokumentu statusZak)
							Settings.Default.UI_StatusZak = statusZak.Nazwa;
					}
					catch (Exception ex1) { }

					try
					{
						if (comboBoxStatusDokZk.SelectedItem is StatusDokumentu statusZk)
							Settings.Default.UI_StatusZk = statusZk.Nazwa;
					}
					catch (Exception ex1) { }
					// Save is reached only when every step above finished without an exception.
					Settings.Default.Save();
				}
				catch (Exception ex1) { }
			}
		}

		/// <summary>
		/// Restores the controls from Settings.Default, the reverse of UI_Zapisz.
		/// </summary>
		private void UI_Wczytaj()
		{
			try
			{
				rozpoznajTwCombo.SelectedIndex = Settings.Default.wybranyIndexRozpTw;
				rozpoznajKhCombo.SelectedIndex = Settings.Default.wybranyIndexRozpKh;
				typDokCombo.SelectedIndex = Settings.Default.wybranyIndexTypDok;
				comboRodzajAsor.SelectedIndex = Settings.Default.wybranyIndexRodzajAsor;
				rodzajRabatuCombo.SelectedIndex = Settings.Default.UI_DokRodzajRabatu;

				checkBoxNadpisujTypDokumentu.IsChecked = Settings.Default.UI_DokWymusTyp;

				checkBoxKhAktualizuj.IsChecked = Settings.Default.UI_KhAktualizuj;
				checkBoxKhAktualizuj.IsChecked = Settings.Default.UI_KhAktualizuj;
				checkBoxKhTelefonPodstawowy.IsChecked = Settings.Default.UI_KhTelefonPodstawowy;
				checkBoxKhUstawiaj.IsChecked = Settings.Default.UI_KhUstaw;
				textBoxKhSymbol.Text = Settings.Default.UI_KhSymbol;

				// When liczOdNetto is false the brutto radio button is chosen. The automatic
				// option is set only when its setting is true; otherwise the netto/brutto choice
				// stays.
				if(Settings.Default.liczOdNetto == true)
				{
					radioBoxOdNetto.IsChecked = true;
				}
				else
				{
					radioBoxOdBrutto.IsChecked = true;
				}
				if(Settings.Default.liczOdAutomatycznie == true)
				{
					radioBoxOdAutomatycznie.IsChecked = true;
				}

				// The branch is chosen only when its saved symbol is among the combo's items;
				// otherwise the current selection stays.
				if (Funkcje.IsNotEmpty(Settings.Default.wybranyOddzial))
				{
					int indexOddzial = comboBoxOddzial.Items.IndexOf(Settings.Default.wybranyOddzial);
					if (indexOddzial >= 0)
					{
						comboBoxOddzial.SelectedIndex = indexOddzial;
					}
				}

				if (Funkcje.IsNotEmpty(Settings.Default.wybranyMag))
				{
					// The warehouse symbol is looked up in whatever magazynyCombo holds at this
					// point; a symbol that isn't there leaves the selection unchanged.
					int indexMag = magazynyCombo.Items.IndexOf(Settings.Default.wybranyMag);
					if (indexMag >= 0)
					{
						magazynyCombo.SelectedIndex = indexMag;
					}
				}

				checkBoxNadpisujMagazyn.IsChecked = Settings.Default.UI_MagWymus;

				checkBoxIgnorujJm.IsChecked = Settings.Default.ignorujJm;

				checkBoxDokIgnorujFormyPlatnosci.IsChecked = Settings.Default.UI_DokIgnorujFormePlatnosci;

				textBoxAutoOperFolder.Text = Settings.Default.UI_AutoOperFolder;
				textBoxPowtarzajAutoCo.Text = Settings.Default.UI_AutoOperInterwal.ToString();
				textBoxPoImporcieFolder.Text = Settings.Default.UI_PoImporcieFolder;
				// An action value with no matching item selects the first entry (see
				// UstawAkcjeWCombo). The matching folder controls are then refreshed.
				UstawAkcjeWCombo((EAkcjaPoImporcie)Settings.Default.UI_PoImporcieAkcja);
				OdswiezStanKontrolekPoImporcie();
				textBoxBledyFolder.Text = Settings.Default.UI_BledyFolder;
				checkBoxBledyPrzenies.IsChecked = Settings.Default.UI_BledyPrzenies;
				OdswiezStanKontrolekBledow();

				checkBoxIgnorujNrDok.IsChecked = Settings.Default.UI_IgnorujNumerDok;

				checkBoxNieImportujGdyNumerNieprzechodzi.IsChecked = Settings.Default.UI_DokNieimportujGdyNiedasieNumeru;

				checkBoxOznaczJakoZafiskalizowane.IsChecked = Settings.Default.UI_DokOznaczJakoZafiskalizowane;

				try
				{
					// Only the sales status logs a warning when a saved non-empty name has no
					// match; for the other two, a missing name leaves the combo's selection as it
					// is.
					var statusSp = StatusDokumentu.ZnajdzSp(Settings.Default.UI_StatusSp);
					if (statusSp != null)
					{
						comboBoxStatusDokSp.SelectedItem = statusSp;
					}
					else if (!string.IsNullOrEmpty(Settings.Default.UI_StatusSp))
					{
						LogManager.ZalogujTeraz($"Zapamiętane ustawienie okna: nieznany status dokumentów sprzedaży \"{Settings.Default.UI_StatusSp}\" - zostaje \"{comboBoxStatusDokSp.SelectedItem}\"", ERodzajInfo.Ostrzezenie);
					}
				}
				catch (Exception ex1) { }

				try
				{
					// The purchase and the third status list are searched by exact, case-sensitive
					// name.
					var statusZak = StatusDokumentu.ListaZak(true).FirstOrDefault(x => x.Nazwa == Settings.Default.UI_StatusZak);
					if (statusZak != null)
					{
						comboBoxStatusDokZak.SelectedItem = statusZak;
					}
				}
				catch (Exception ex1) { }

				try
				{
					var statusZk = StatusDokumentu.ListaZk(true).FirstOrDefault(x => x.Nazwa == Settings.Default.UI_StatusZk);
					if (statusZk != null)
					{
						comboBoxStatusDokZk.SelectedItem = statusZk;
					}
				}
				catch (Exception ex1) { }
			}
			catch (Exception ex1) { }
		}

		#endregion

		#endregion
	}
}
