/*
 * Makes a given number the primary phone contact of a party entity when the setting allows it. It
 * edits the entity's business object, reusing a matching phone contact or adding one, then saves
 * and returns the entity read again; on failure it logs and returns the input unchanged.
 */
using zenrilor.PreEncjeERP;
using InsERT.Moria.API;
using InsERT.Moria.Klienci;
using InsERT.Moria.ModelDanych;
using InsERT.Mox.ObiektyBiznesowe;

using Microsoft.Data.SqlClient;
using System.Linq;

namespace NexoHelper;

public static partial class NexoHelperCore
{
    private static Podmiot UstawTelefonPodstawowy(Podmiot encja, string telefon)
    {
        if (!Ustawienia.TelefonJakoPodstawowy || encja == null || string.IsNullOrWhiteSpace(telefon))
        {
            return encja;
        }

        // Both this number and stored values are stripped of spaces and dashes before comparing,
        // so "600 123-456" matches "600123456".
        var numer = telefon.Replace(" ", "").Replace("-", "");
        // The Id is kept so the entity can be looked up again after saving.
        var podmiot = encja.Id;
        try
        {
            using var podmiotObiektBiznesowy = managerPodmiotow.Znajdz(encja);
            var telefony = podmiotObiektBiznesowy.Dane.Kontakty.Where(k => k.Rodzaj.Nazwa == "telefon").ToList();
            var istniejacyKontakt = telefony.FirstOrDefault(k => k.Wartosc.Replace(" ", "").Replace("-", "") == numer);

            if (istniejacyKontakt != null && istniejacyKontakt.Podstawowy)
            {
                return encja;
            }
            if (istniejacyKontakt == null)
            {
                istniejacyKontakt = new Kontakt();
                podmiotObiektBiznesowy.Dane.Kontakty.Add(istniejacyKontakt);
                istniejacyKontakt.Rodzaj = rodzajeKontaktuManager.Telefon;
                istniejacyKontakt.Wartosc = numer;
            }

            // The list was built before any new contact was added, so only existing phones are
            // cleared here.
            foreach (var kontakt in telefony)
            {
                kontakt.Podstawowy = false;
            }
            istniejacyKontakt.Podstawowy = true;
            if (!podmiotObiektBiznesowy.Zapisz())
            {
                podmiotObiektBiznesowy.WypiszBledy();
                throw new Exception(Rozszerzenia.getBledy());
            }
        }
        catch (Exception ex)
        {
            Worker?.ReportProgress(0, new WiadomoscLoga("Błąd podczas ustawiania telefonu " + telefon + " jako podstawowego dla podmiotu " + encja.NazwaSkrocona + ": " + ex.Message, ERodzajInfo.eError));
            return encja;
        }

        Worker?.ReportProgress(0, new WiadomoscLoga("Ustawiono telefon " + numer + " jako podstawowy dla podmiotu " + encja.NazwaSkrocona, ERodzajInfo.eOK));
        // Returns null if no entity with the kept Id is found.
        return managerPodmiotow.Dane.Wszystkie().FirstOrDefault(x => x.Id == podmiot);
    }
}
