/*
 * Process-wide add-in settings: version, links, add-in identity data, the data folder under
 * roaming AppData and one API client rooted in that folder. CzyWaznaLicencja asks that client for
 * the license of a nip and compares it with PodanyKlucz, so PodanyKlucz must be set first.
 * ElevateApp restarts the current executable with the runas verb, passing "dostosuj" and the
 * current process id, and then shuts the WPF application down.
 */
using System;
using System.Security.Principal;
using System.Windows;
using System.Diagnostics;
using System.IO.Compression;
using ApiNexoDodatki;


public static class UstawieniaGlobalne
{

	
	//============USTAWIENIA DODATKU=============
	public static string Wersja = "3.3.0";
	public static string PromoLink = "http://www.zenrilor.example/promo_launcher/nexo.php?dodatek=imp_xml_nexo";
	public static string LinkKup = "https://www.zenrilor.example/moduly/nexo/import_faktur.html#kup";
	public static string LinkPobierz = "https://www.zenrilor.example/moduly/nexo/import_faktur.html#pobieranie";
	public static string LinkAllInclusive = "https://www.zenrilor.example/moduly/nexo/all_inclusive.html";
	/// <summary>
	/// One shared instance; Pobierz_DaneDodatku rewrites its fields on each call and returns this
	/// same object.
	/// </summary>
	private static ApiNexoDodatki.DaneProgramu DaneDodatku = new ApiNexoDodatki.DaneProgramu();

	//DANE NIP I KLUCZ
	public static string PodanyKlucz = "";

	public static string[] InfoOWersji;
	public static DaneProgramu Pobierz_DaneDodatku()
	{
		DaneDodatku.Symbol = "impDokXml_NEXO";		//KRYTYCZNE (UNIKALNE) - Symbol dodatku do zgłaszania problemów
		DaneDodatku.Wersja = Wersja;				//WAŻNE - Wersja dodatku
		DaneDodatku.Nazwa = ("Subiekt nexo PRO - Import Dokumentów z" 
			+ " XML");//WAŻNE - Nazwa dodatku

		return DaneDodatku;
	}
	public static string SciezkaAppData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
	/// <summary>
	/// Static fields initialize in textual order, so SciezkaAppData exists before this combine and
	/// before the API client below receives the folder.
	/// </summary>
	public static string SciezkaDoDanych = System.IO.Path.Combine(SciezkaAppData, "ZENRILOR", "Subiekt nexo PRO - Import XML");

	public static ApiNexoDodatki.ApiZenrilor ApiZenrilor = new ApiNexoDodatki.ApiZenrilor(SciezkaDoDanych);
	public static bool CzyWaznaLicencja(string nip)
	{
		bool CzyGotowe = false;


		try
		{
			// The nip "demo" skips the check and the method returns false.
			if (nip != "demo")
			{
				DaneProgramu daneDodatku = Pobierz_DaneDodatku();
				if (daneDodatku != null)
				{
					Licencja licencja = null;
					// Up to five attempts: a non-null license ends the loop, an exception waits
					// five seconds before the next try, and a null result retries at once.
					for (int i = 0; i < 5; i++)
					{
						try
						{
							licencja = UstawieniaGlobalne.ApiZenrilor.PobierzLicencjeNexo(nip, daneDodatku.Symbol, UstawieniaGlobalne.PodanyKlucz, false);
							if (licencja != null)
							{
								break;
							}
						}
						catch (Exception ex)
						{
							System.Threading.Thread.Sleep(5000);
						}
					}

					// A license passes only when its key is non-empty and equals PodanyKlucz
					// exactly, WaznaDo is not before DataDzis from the same object, and it is not
					// blocked; any exception falls to the outer catch and gives false.
					if (licencja.Klucz != null && licencja.Klucz != "" && licencja.Klucz == UstawieniaGlobalne.PodanyKlucz && licencja.WaznaDo >= licencja.DataDzis)
					{
						if (licencja.Zablokowana == false)
						{
							CzyGotowe = true;
						}
						else
						{
							CzyGotowe = false;
						}
					}
				}
			}
		}
		catch
		{

		}

		return CzyGotowe;
	}

	[System.Runtime.Versioning.SupportedOSPlatform("windows")]
	public static bool IsAdministrator()
	{
		bool isElevated;
		using (WindowsIdentity identity = WindowsIdentity.GetCurrent())
		{
			WindowsPrincipal principal = new WindowsPrincipal(identity);
			// With UAC on, this is true only for an elevated process, not merely for a member of
			// Administrators.
			isElevated = principal.IsInRole(WindowsBuiltInRole.Administrator);
		}
		return isElevated;
	}
	[System.Runtime.Versioning.SupportedOSPlatform("windows")]
	public static void ElevateApp()
	{

		// Pobieranie ścieżki do bieżącej aplikacji
		string processPath = Environment.ProcessPath;
		// ProcessPath can be null when the path cannot be determined, and then nothing is
		// restarted.
		if (string.IsNullOrEmpty(processPath))
		{
			MessageBox.Show("Nie można odnaleźć ścieżki do ponownego uruchomienia aplikacji.");
			return;
		}

		// Próba ponownego uruchomienia aplikacji z uprawnieniami administratora
		try
		{
			int numerProcesu = Environment.ProcessId;

			// Shutdown is reached only if starting the new process does not throw; declining the
			// UAC prompt throws, shows the message box and keeps this instance running.
			RunAsElevated(processPath, $"dostosuj {numerProcesu}");

			// Zamknięcie aktualnej aplikacji, jeśli ponowne uruchomienie się powiodło
			Application.Current.Shutdown();
		}
		catch (Exception ex)
		{
			MessageBox.Show("Nie udało się ponownie uruchomić aplikacji z wyższymi uprawnieniami: " + ex.Message);
		}
	}

	/// <summary>
	/// The runas verb triggers the elevation prompt and takes effect only with UseShellExecute set
	/// to true.
	/// </summary>
	[System.Runtime.Versioning.SupportedOSPlatform("windows")]
	private static void RunAsElevated(string path, string args = "")
	{
		// Tworzenie nowego procesu z uprawnieniami administratora
		var processInfo = new ProcessStartInfo(path)
		{
			Arguments = args,
			Verb = "runas",  // Używamy "runas" dla uruchomienia jako administrator
			UseShellExecute = true
		};

		// Uruchomienie procesu
		Process.Start(processInfo);
	}

	
}
