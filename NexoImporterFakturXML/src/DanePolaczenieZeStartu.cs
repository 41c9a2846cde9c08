/// <summary>
/// Holds the server, database, nexo login and password, authentication flag and database user and
/// password as static state that only this assembly can set. Ustaw assigns all seven at once, with
/// autentykacja defaulting to true and user to "sa".
/// </summary>
internal static class DanePolaczeniaZeStartu
{
	public static string Serwer { get; internal set; }

	public static string Baza { get; internal set; }

	public static string LoginNexo { get; internal set; }

	public static string HasloNexo { get; internal set; }

	public static bool Autentykacja { get; internal set; }

	public static string BazaUser { get; internal set; }

	public static string BazaPassword { get; internal set; }

	public static void Ustaw(string serwer, string baza, string login, string loginPass, bool autentykacja = true, string user = "sa", string pass = "")
	{
		Serwer = serwer;
		Baza = baza;
		LoginNexo = login;
		HasloNexo = loginPass;
		Autentykacja = autentykacja;
		BazaUser = user;
		BazaPassword = pass;
	}
}
