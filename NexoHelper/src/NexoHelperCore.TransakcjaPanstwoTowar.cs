/*
 * Maps a VAT transaction kind to one of nexo's default trade transactions, finds a country by name
 * or EU code, and writes imported line data onto an existing assortment item. The three methods do
 * not call each other. Each one works through a static manager field of the partial class
 * (transVatManager, managerPanstw or managerAsortymentow), so that field must be set before the
 * call. The lookups return null when nothing matches, while the item update either saves or
 * throws.
 */
using erpLinker_EDI_XML;
using InsERT.Mox.ObiektyBiznesowe;
using Microsoft.Data.SqlClient;
using zenrilor.PreEncjeERP;
using Funkcje = zenrilor.PreEncjeERP.Funkcje;
using InsERT.Moria.Asortymenty;
using InsERT.Moria.Sfera;
using InsERT.Moria.Dokumenty.Logistyka;
using InsERT.Moria.Klienci;
using InsERT.Moria.ModelDanych;

namespace NexoHelper
{
    public static partial class NexoHelperCore
    {
        #region INSERT
        /// <summary>
        /// Compares the kind with each listed value in turn and returns the matching default from
        /// DaneDomyslne. Several kinds share one target: Usługowa and WSTK both give
        /// SwiadczenieUslugPozaTerytoriumKraju, SprzedażWSTK and WSTKOZ give
        /// OdwrotneObciazenieSprzedaz, Import and ImportWarunkowy give ImportTowarow, WNTZalaczniki
        /// and WSTKZalaczniki give OdwrotneObciazenieZakup, and WNTZwolnienie,
        /// WNTZalacznikiZwolnienie and WNTZalacznik give WewnatrzwspolnotoweNabycieTowarow.
        /// </summary>
        public static TransakcjaHandlowa GetTransakcjaHandlowa(ERodzajTransakcjiVAT type)
        {
            if (type == ERodzajTransakcjiVAT.Krajowa)
            {
                return transVatManager.DaneDomyslne.SprzedazKrajowa;
            }
            else if (type == ERodzajTransakcjiVAT.Usługowa)
            {
                return transVatManager.DaneDomyslne.SwiadczenieUslugPozaTerytoriumKraju;
            }
            else if (type == ERodzajTransakcjiVAT.Eksport)
            {
                return transVatManager.DaneDomyslne.EksportTowarow;
            }
            else if (type == ERodzajTransakcjiVAT.WSTK)
            {
                return transVatManager.DaneDomyslne.SwiadczenieUslugPozaTerytoriumKraju;
            }
            else if (type == ERodzajTransakcjiVAT.SprzedażWSTK)
            {
                return transVatManager.DaneDomyslne.OdwrotneObciazenieSprzedaz;
            }
            else if (type == ERodzajTransakcjiVAT.WSTKOZ)
            {
                return transVatManager.DaneDomyslne.OdwrotneObciazenieSprzedaz;
            }
            else if (type == ERodzajTransakcjiVAT.WNT)
            {
                return transVatManager.DaneDomyslne.WewnatrzwspolnotowaDostawaTowarow;
            }
            else if (type == ERodzajTransakcjiVAT.MałaSprzedażWNT)
            {
                return transVatManager.DaneDomyslne.WewnatrzWspolnotowaSprzedazTowarowNaOdlegloscPonizejLimitu;
            }
            else if (type == ERodzajTransakcjiVAT.OSSWNT)
            {
                return transVatManager.DaneDomyslne.WewnatrzWspolnotowaSprzedazTowarowNaOdlegloscWProcedurzeUproszczonej;
            }
            else if (type == ERodzajTransakcjiVAT.TransakcjaTrójstronna)
            {
                return transVatManager.DaneDomyslne.TransakcjaTrojstronnaDostawa;
            }
            else if (type == ERodzajTransakcjiVAT.ImportU)
            {
                return transVatManager.DaneDomyslne.ImportUslugPodatnikiemUslugobiorca;
            }
            else if (type == ERodzajTransakcjiVAT.Import)
            {
                return transVatManager.DaneDomyslne.ImportTowarow;
            }
            else if (type == ERodzajTransakcjiVAT.ImportWarunkowy)
            {
                return transVatManager.DaneDomyslne.ImportTowarow;
            }
            else if (type == ERodzajTransakcjiVAT.Zakup)
            {
                return transVatManager.DaneDomyslne.ZakupKrajowy;
            }
            else if (type == ERodzajTransakcjiVAT.WNTZalaczniki)
            {
                return transVatManager.DaneDomyslne.OdwrotneObciazenieZakup;
            }
            else if (type == ERodzajTransakcjiVAT.WSTKZalaczniki)
            {
                return transVatManager.DaneDomyslne.OdwrotneObciazenieZakup;
            }
            else if (type == ERodzajTransakcjiVAT.WNTZwolnienie)
            {
                return transVatManager.DaneDomyslne.WewnatrzwspolnotoweNabycieTowarow;
            }
            else if (type == ERodzajTransakcjiVAT.WNTZalacznikiZwolnienie)
            {
                return transVatManager.DaneDomyslne.WewnatrzwspolnotoweNabycieTowarow;
            }
            else if (type == ERodzajTransakcjiVAT.WNTZalacznik)
            {
                return transVatManager.DaneDomyslne.WewnatrzwspolnotoweNabycieTowarow;
            }
            
            else if (type == ERodzajTransakcjiVAT.TransakcjaTrójstronnaZakup)
            {
                return transVatManager.DaneDomyslne.TransakcjaTrojstronnaNabycie;
            }

            // Any kind not matched above ends here, so callers get null rather than an exception
            // and must check for it.
            return null;
        }

        /// <summary>
        /// Null or blank input returns null without touching the manager. Otherwise the text goes
        /// through PrzelumaczKraj, is lower-cased, and is compared with the lower-cased Nazwa and
        /// KodPanstwaUE of each country. The first country that matches either one wins; if none
        /// does, the result is null. For example, if the value comes out as "de", a country whose
        /// KodPanstwaUE is "DE" matches.
        /// </summary>
        public static Panstwo GetPanstwo(string wartosc)
        {
            if (!string.IsNullOrWhiteSpace(wartosc))
            {
                var pl = wartosc.PrzelumaczKraj().ToLower();
                return managerPanstw.Dane.Wszystkie().FirstOrDefault(x => x.Nazwa.ToLower() == pl || x.KodPanstwaUE.ToLower() == pl);
            }
            
            return null;
        }

        /// <summary>
        /// Loads the business object for towarEncja and copies over only the fields the document
        /// line actually carries: blank strings and a missing UnitPrice leave the stored values as
        /// they were. It returns true after a successful save and throws otherwise, so it never
        /// returns false. The using block disposes the object on both paths.
        /// </summary>
        public static bool AktualizujTowar(DocumentItem preTowar, Asortyment towarEncja)
        {
            using (IAsortyment o = managerAsortymentow.Znajdz(towarEncja))
            {
                if (!string.IsNullOrWhiteSpace(preTowar.Name))
                {
                    o.Dane.Nazwa = preTowar.Name;
                }

                if (preTowar.UnitPrice.HasValue)
                {
                    o.Dane.CenaEwidencyjna = preTowar.UnitPrice.Value;
                }

                if (!string.IsNullOrWhiteSpace(preTowar.PKWiU))
                {
                    o.Dane.PKWiU = preTowar.PKWiU;
                }

                if (!string.IsNullOrWhiteSpace(preTowar.CodeCN))
                {
                    o.Dane.KodCN = preTowar.CodeCN;
                }

                if (!string.IsNullOrWhiteSpace(preTowar.CodeGTU))
                {
                    o.Dane.GrupaAsortymentuJpkVat = ZnajdzKodGTU(preTowar.CodeGTU);
                }

                // The EAN is added only when the base unit has no barcode equal to it ignoring
                // case, so importing the same line again adds no duplicate. When the code already
                // exists, the primary barcode is left unchanged.
                if (Funkcje.IsNotEmpty(preTowar.EAN) && o.Dane.PodstawowaJednostkaMiaryAsortymentu.KodyKreskowe.FirstOrDefault(x => x.Kod.Equals(preTowar.EAN, StringComparison.OrdinalIgnoreCase)) == null)
                {
                    var kod = new KodKreskowy()
                    {
                        Kod = preTowar.EAN
                    };

                    o.Dane.PodstawowaJednostkaMiaryAsortymentu.KodyKreskowe.Add(kod);
                    // The newly added code also becomes the base unit's primary barcode, replacing
                    // the one that was primary before.
                    o.Dane.PodstawowaJednostkaMiaryAsortymentu.PodstawowyKodKreskowy = kod;
                }

                // On a failed save the errors are printed first, then their text from
                // Rozszerzenia.getBledy() becomes the exception message.
                if (!o.Zapisz())
                {
                    o.WypiszBledy();
                    throw new Exception(Rozszerzenia.getBledy());
                }
                else
                {
                    return true;
                }
            }
        }
        #endregion
    }
}
