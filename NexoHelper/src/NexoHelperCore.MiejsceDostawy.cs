/*
 * Fills the delivery-address block of a dynamically typed document from delivery-address data. The
 * main address is passed only to PobierzDostawaNazwa for line one. The country is looked up by
 * name unless it is blank or Polish. Phone and e-mail are appended to the document's remarks.
 */
using erpLinker_EDI_XML;
using InsERT.Moria.ModelDanych;
using System;

namespace NexoHelper
{
    public static partial class NexoHelperCore
    {
        private static void UstawMiejsceDostawy(dynamic dok, AddressData adresDostawy, AddressData adresGlowny)
        {
            try
            {
                dok.Dane.MiejsceDostawyTyp = (byte)64;
                // A new address object replaces any earlier delivery address, so no old fields
                // carry over.
                dok.Dane.MiejsceDostawy = new AdresHistoria();

                if (!string.IsNullOrWhiteSpace(adresDostawy.City))
                {
                    dok.Dane.MiejsceDostawy.Nazwa = adresDostawy.City;
                }
                dok.Dane.MiejsceDostawy.Linia1 = PobierzDostawaNazwa(adresDostawy, adresGlowny);
                dok.Dane.MiejsceDostawy.Linia2 = (adresDostawy.Street + " " + adresDostawy.StreetNumber).Trim();
                // This is not trimmed: a blank post code with city "Kraków" gives " Kraków".
                dok.Dane.MiejsceDostawy.Linia3 = adresDostawy.PostCode + " " + adresDostawy.City;
                // The check is case-insensitive through ToUpper, so "polska" or a blank country
                // falls through to the default PL.
                if (!string.IsNullOrWhiteSpace(adresDostawy.Country) && adresDostawy.Country.ToUpper() != "POLSKA")
                {
                    InsERT.Moria.ModelDanych.Panstwo panstwo = GetPanstwo(adresDostawy.Country);
                    if (panstwo == null)
                        throw new Exception("Nie znaleziono Państwa \"" + adresDostawy.Country + "\" - należy dodać je do Subiekta");
                    dok.Dane.MiejsceDostawy.Panstwo = panstwo;
                }
                else
                    dok.Dane.MiejsceDostawy.Panstwo = managerPanstw.DaneDomyslne.PL;

                if (!string.IsNullOrEmpty(adresDostawy.Phone))
                {
                    // A newline is always prepended, even when the remarks are empty.
                    dok.Dane.Uwagi += Environment.NewLine + "Dostawa tel.: " + adresDostawy.Phone;
                }

                if (!string.IsNullOrEmpty(adresDostawy.Email))
                {
                    dok.Dane.Uwagi += Environment.NewLine + "Dostawa e-mail: " + adresDostawy.Email;
                }
            }
            catch (Exception e)
            {
                // Only the inner message is carried over, with a prefix.
                throw new Exception("Błąd podczas próby ustawienia adresu dostawy: " + e.Message);
            }
        }
    }
}
