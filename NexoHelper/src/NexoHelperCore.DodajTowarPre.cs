/*
 * Creates an inventory item in the nexo ERP from a PreTowar record. It resolves the VAT rate from
 * free text and the unit of measure by symbol, name or alias, creating the unit when none matches.
 * It then builds the item from the default template for the configured item kind and copies over
 * symbol, name, CN code, barcode, record price and PKWiU before saving. Shared managers and the
 * Worker progress reporter are static members of the partial NexoHelperCore class.
 */
using System;
using zenrilor.PreEncjeERP;
using InsERT;
using InsERT.Moria.Asortymenty;
using InsERT.Moria.ModelDanych;
using InsERT.Moria.Slowniki;
using erpLinker_EDI_XML;
using InsERT.Moria.Sfera;
using System.Linq;
using Microsoft.Data.SqlClient;
using InsERT.Moria.DaneDomyslne;

namespace NexoHelper
{
    public static partial class NexoHelperCore
    {
        /// <summary>
        /// Returns true only when the item is saved; any failure to resolve VAT, create a unit or
        /// save the item is thrown as an Exception whose message comes from nexo.
        /// </summary>
        public static bool DodajTowar(PreTowar preTowar)
        {
            StawkaVat vatZNexo;

            if (!string.IsNullOrWhiteSpace(preTowar.Vat))
            {
                // Normalises the rate text so it can match a symbol or name. For example, "23.00%"
                // loses "%", becomes "23,00", and the ",00" replacement leaves "23". The
                // replacements run longest-first, so a longer zero run is removed whole before a
                // shorter pattern can split it.
                string podstStawkaVAT = preTowar.Vat;
                podstStawkaVAT = podstStawkaVAT.Replace("%", "");
                podstStawkaVAT = podstStawkaVAT.Replace(".", ",");
                podstStawkaVAT = podstStawkaVAT.Replace(",000000", "");
                podstStawkaVAT = podstStawkaVAT.Replace(",00000", "");
                podstStawkaVAT = podstStawkaVAT.Replace(",0000", "");
                podstStawkaVAT = podstStawkaVAT.Replace(",000", "");
                podstStawkaVAT = podstStawkaVAT.Replace(",00", "");
                podstStawkaVAT = podstStawkaVAT.Replace(",0", "");
                podstStawkaVAT = podstStawkaVAT.Replace("00", "");
                podstStawkaVAT = podstStawkaVAT.Replace("0,", "");

                // Symbol and name are compared case-insensitively, and the first match wins.
                vatZNexo = managerVat.Dane.Wszystkie().FirstOrDefault(
                    x =>
                    x.Symbol.ToLower() == podstStawkaVAT.ToLower() ||
                    x.Nazwa.ToLower() == podstStawkaVAT.ToLower());

                if (vatZNexo == null)
                {
                    try
                    {
                        // decimal.Parse uses the current culture. A parse failure is swallowed in
                        // the catch below, which leaves vatZNexo null so the missing-rate
                        // exception further down is thrown.
                        decimal stawka1 = decimal.Parse(podstStawkaVAT);
                        decimal stawka2 = stawka1;

                        // Tries both the percentage and the fraction form of the number. "23"
                        // gives stawka1 = 23 and stawka2 = 0.23, and "0.23" gives the same pair. A
                        // value of exactly 1 stays unchanged in both.
                        if (stawka1 < 1)
                            stawka1 = stawka1 * 100;
                        if (stawka2 > 1)
                            stawka2 = stawka2 / 100;

                        vatZNexo = managerVat.Dane.Wszystkie().Where(x => x.Stawka == stawka1 || x.Stawka == stawka2).FirstOrDefault();
                    }
                    catch (Exception)
                    {

                    }
                }
            }
            else
            {
                // Blank input falls back to the database's basic VAT rate.
                vatZNexo = managerVat.Podstawowa;
            }


            // A blank unit defaults to "szt", and that value is written back onto preTowar.
            if (string.IsNullOrWhiteSpace(preTowar.JM))
                preTowar.JM = "szt";

            JednostkaMiary jednostkaMiary =
                   managerJM.Dane.Wszystkie().Where(x => x.Symbol.ToLower() == preTowar.JM.ToLower() || x.Nazwa.ToLower() == preTowar.JM.ToLower()).FirstOrDefault();

            // Aliases are only searched when no symbol or name matches.
            if (jednostkaMiary == null)
                jednostkaMiary =
                    managerJM.Dane.Wszystkie().Where(x => x.Aliasy.Any(a => a.Alias.ToLower() == preTowar.JM.ToLower())).FirstOrDefault();

            var asortyment = managerAsortymentow.Utworz();


            // The kind and the template defaults are applied before the input fields, so the
            // values set below override the template. A RodzajAsor value without a case leaves the
            // template-created defaults untouched.
            switch (Ustawienia.RodzajAsor)
            {
                case ERodzajAsor.Towar:
                    asortyment.Dane.Rodzaj = managerRodzajuAsortymentu.DaneDomyslne.Towar;
                    asortyment.WypelnijNaPodstawieSzablonu(szablony.DaneDomyslne.Towar);
                    break;
                case ERodzajAsor.Komplet:
                    asortyment.Dane.Rodzaj = managerRodzajuAsortymentu.DaneDomyslne.Komplet;
                    asortyment.WypelnijNaPodstawieSzablonu(szablony.DaneDomyslne.Komplet);
                    break;
                case ERodzajAsor.Usluga:
                    asortyment.Dane.Rodzaj = managerRodzajuAsortymentu.DaneDomyslne.Usluga;
                    asortyment.WypelnijNaPodstawieSzablonu(szablony.DaneDomyslne.Usluga);
                    break;
                case ERodzajAsor.Opakowanie:
                    asortyment.Dane.Rodzaj = managerRodzajuAsortymentu.DaneDomyslne.Opakowanie;
                    asortyment.WypelnijNaPodstawieSzablonu(szablony.DaneDomyslne.Opakowanie);
                    break;
                case ERodzajAsor.Oplata:
                    asortyment.Dane.Rodzaj = managerRodzajuAsortymentu.DaneDomyslne.Oplata;
                    asortyment.WypelnijNaPodstawieSzablonu(szablony.DaneDomyslne.Oplata);
                    break;
            }


            if (!string.IsNullOrWhiteSpace(preTowar.Symbol))
                asortyment.Dane.Symbol = preTowar.Symbol;
            if (!string.IsNullOrWhiteSpace(preTowar.Nazwa))
                asortyment.Dane.Nazwa = preTowar.Nazwa;

            try
            {
                // Assigning the CN code can throw. The error is only logged and the item is still
                // created without it.
                if (!string.IsNullOrWhiteSpace(preTowar.KodCN))
                    asortyment.Dane.KodCN = preTowar.KodCN;
            }
            catch (Exception ex)
            {           
                Worker?.ReportProgress(-1, new WiadomoscLoga($"Błąd podczas ustawiania kodu CN dla pozycji [{asortyment.Dane.Symbol}]: {ex.Message}", ERodzajInfo.Error));
            }
            


            if (vatZNexo != null)
            {
                asortyment.Dane.StawkaVatSprzedaz = vatZNexo;
                asortyment.Dane.StawkaVatKupno = vatZNexo;
            }
            else
            {
                // Only affects the text of the error message.
                if (preTowar.Vat == null)
                    preTowar.Vat = "";
                throw new Exception("Stawka VAT: " + preTowar.Vat + " nie istnieje w bazie nexo. Dodaj stawkę.");
            }

            if (jednostkaMiary != null)
            {
                // The template already supplies a base unit, so it is replaced only when it
                // differs from the resolved one.
                if (asortyment.Dane.PodstawowaJednostkaMiaryAsortymentu.JednostkaMiary.Id != jednostkaMiary.Id)
                {
                    asortyment.JednostkiMiary.UstawPodstawowaJednostkeMiary(jednostkaMiary);
                }
            }
            else
            {
                // The new unit uses the input text as both symbol and name with precision 0. It is
                // saved before being set as the item's base unit, and it is disposed when the
                // block ends.
                using (InsERT.Moria.Asortymenty.IJednostkaMiary jm = managerJM.Utworz())
                {
                    jm.Dane.Symbol = preTowar.JM;
                    jm.Dane.Nazwa = preTowar.JM;
                    jm.Dane.Precyzja = 0;

                    if (jm.Zapisz())
                    {
                        asortyment.JednostkiMiary.UstawPodstawowaJednostkeMiary(jm.Dane);
                    }
                    else
                    {
                        // Writes nexo's errors so that Rozszerzenia.getBledy can put them into the
                        // exception message.
                        jm.WypiszBledy();
                        throw new Exception("Nie udało się dodać jednostki miary \"" + preTowar.JM + "\". Błąd z nexo: " + Rozszerzenia.getBledy());
                    }
                }
            }

            if (preTowar.KodKreskowy.IsNotEmpty())
            {
                // The barcode goes into the base unit's collection and also becomes that unit's
                // primary barcode.
                var kk = new InsERT.Moria.ModelDanych.KodKreskowy();
                kk.Kod = preTowar.KodKreskowy;
                asortyment.Dane.PodstawowaJednostkaMiaryAsortymentu.KodyKreskowe.Add(kk);
                asortyment.Dane.PodstawowaJednostkaMiaryAsortymentu.PodstawowyKodKreskowy = kk;
            }

            if (preTowar.CenaKartotekowaNetto.HasValue)
            {
                asortyment.Dane.CenaEwidencyjna = (decimal)preTowar.CenaKartotekowaNetto;
            }

            try
            {
                // Any failure while setting PKWiU is ignored silently and not logged.
                if (!string.IsNullOrWhiteSpace(preTowar.PKWiU))
                    asortyment.Dane.PKWiU = preTowar.PKWiU;
            }
            catch (Exception)
            {
            }

            // On a failed save, the errors are collected and the item is disposed before throwing,
            // so no open object is left behind.
            if (!asortyment.Zapisz())
            {
                asortyment.WypiszBledy();
                asortyment.Dispose();
                asortyment = null;

                throw new System.Exception(Rozszerzenia.getBledy());
            }
            // Success is reported with progress -1, the same value used for the CN error log
            // above.
            if (Worker != null)
            {
                Worker.ReportProgress(-1, new WiadomoscLoga(string.Format("Dodano asortyment: [{0}] {1}", asortyment.Dane.Symbol, asortyment.Dane.Nazwa), ERodzajInfo.Nexo));
            }
            asortyment.Dispose();
            asortyment = null;

            return true;
        }
    }
}
