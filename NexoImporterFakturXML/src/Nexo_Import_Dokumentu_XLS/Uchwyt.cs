/*
 * Static holder for a shared Uchwyt in sfera and the kluczUpdatu string; both stay null until
 * assigned.
 */
using InsERT.Moria.ModelDanych;
using InsERT.Moria.Sfera;
using System.Runtime.CompilerServices;
using NexoImporterFakturXML;
using ApiNexoDodatki;
using InsERT.Moria.API;

namespace Nexo_Import_Dokumentu_XLS;

public static class Wyszukiwacz
{
	public static Uchwyt sfera { get; set; }

	public static string kluczUpdatu { get; set; }
}
