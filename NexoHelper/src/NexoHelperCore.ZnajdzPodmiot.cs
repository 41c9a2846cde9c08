/*
 * Finds business partners and organizational units in the InsERT nexo database through the class's
 * static manager fields, and creates new documents of a requested kind. ZnajdzPodmiot picks a
 * lookup key and, for NIP, hands over to ZnajdzPodmiotWgNIP, which narrows several matches by
 * exact name and then by top-level entity. The Dowolny key chains the other keys in a fixed order
 * and stops at the first hit. The file also has helpers that create documents, check a NIP against
 * the own company, classify EDI document types and collect the newest documents.
 */
using InsERT.Mox.ObiektyBiznesowe;
using InsERT.Moria.API;
using InsERT.Moria.Dokumenty.Logistyka;
using InsERT.Moria.Klienci;
using InsERT.Moria.ModelDanych;
using InsERT.Moria.ModelOrganizacyjny;
using InsERT.Moria.Sfera;
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using zenrilor.PreEncjeERP;
using erpLinker_EDI_XML;

namespace NexoHelper
{
    public static partial class NexoHelperCore
    {
        /// <summary>
        /// Returns the single active partner for a NIP, null when nothing matches, or throws when
        /// the number stays ambiguous. The optional name is used only to break ties among several
        /// matches.
        /// </summary>
        public static Podmiot ZnajdzPodmiotWgNIP(string nip,string nazwa)
        {

            // An empty or null NIP is rejected before any search runs, so callers never get null
            // for missing input.
            if (string.IsNullOrEmpty(nip))
            {
                throw new SystemException("Puste pole NIP");
            }

            // The first search strips dashes and spaces but keeps any prefix: "PL 123-456-78-90"
            // is searched as "PL1234567890". Only active partners count, and the query runs each
            // time Count() or ToList() is called on it.
            var pasujaceDoNip = managerPodmiotow.Dane.WyszukajWgNIP(nip.Trim().Replace("-", "").Replace(" ", ""))
                .Where(x => x.Aktywny);

            // fallback dla "PL"
            if (pasujaceDoNip.Count() == 0)
            {
                // The second search upper-cases the value and removes every "PL", so
                // "pl1234567890" becomes "1234567890".
                pasujaceDoNip = managerPodmiotow.Dane.WyszukajWgNIP(nip.Trim().ToUpper().Replace("-", "").Replace(" ", "").Replace("PL", ""))
                    .Where(x => x.Aktywny);
            }

            // fallback na NIPUE
            if (pasujaceDoNip.Count() == 0)
            {
                // The last fallback scans all partners and compares their EU VAT number with the
                // raw input, ignoring case but not stripping separators. "PL 1234567890" therefore
                // only matches a stored NIPUE written with the same space.
                pasujaceDoNip = managerPodmiotow.Dane.Wszystkie()
                    .Where(x => x.Aktywny && x.NIPUE.ToUpper() == nip.ToUpper());
            }


            // Materializing here runs the chosen query once and lets the checks below work on a
            // fixed list.
            var kandydaci = pasujaceDoNip.ToList();

            // Nie znaleziono
            if (kandydaci.Count == 0)
                return null;

            // Znaleziono jednoznacznie
            if (kandydaci.Count == 1)
                return kandydaci[0];

            // The name filter runs only when there are at least two candidates and a non-blank
            // name was given.
            if (!string.IsNullOrWhiteSpace(nazwa))
            {
                var szukana = nazwa.Trim();

                // A candidate matches when its short name or its current full name equals the
                // trimmed text, ignoring case. Null names are treated as no match.
                var poNazwie = kandydaci.Where(x =>
                        string.Equals(x.NazwaSkrocona?.Trim(), szukana, StringComparison.OrdinalIgnoreCase) ||
                         string.Equals(x.Aktualny?.Nazwa?.Trim(), szukana, StringComparison.OrdinalIgnoreCase)).ToList();

                // If two or more candidates share the name, or none has it, the code goes on to
                // the parent-entity rule instead of returning.
                if (poNazwie.Count == 1)
                {
                    return poNazwie[0];
                }
            }

            // doprecyzowanie, jeżeli w sfera jest podmiot A i jego oddział to żeby dokument szedł na A

            var bezNadrzednego = kandydaci.Where(x => x.PodmiotNadrzedny == null).ToList();
            // Exactly one candidate without a parent wins, so a company is chosen over its
            // branches that use the same NIP. If there are zero or several such candidates, the
            // exception below is thrown.
            if (bezNadrzednego.Count == 1)
                return bezNadrzednego[0];

            // Wciąż wiele kandydatów
            throw new SystemException(
                "Istnieje " + kandydaci.Count + " podmiotów o takim samym nr NIP ("+nip+") - wskaż właściwy symbolem albo dokładną nazwą.\n"
            );
        }
        /// <summary>
        /// Returns the first active partner for the chosen key, or null when none is found. For
        /// most keys an empty value throws, and ambiguous NIP or name matches also throw.
        /// </summary>
        public static Podmiot ZnajdzPodmiot(string wartosc, ERozpoznajKontrahentaWg klucz)
        {
            switch (klucz)
            { 
                case ERozpoznajKontrahentaWg.Symbol:
                    // Symbol matching compares the full signature ignoring case, and the first
                    // active hit is returned.
                    if (!string.IsNullOrEmpty(wartosc))
                        return managerPodmiotow.Dane.Wszystkie().Where(x => x.Sygnatura.PelnaSygnatura.ToLower() == wartosc.ToLower() && x.Aktywny).FirstOrDefault();
                    else
                        throw new SystemException("Puste pole symbol kontrahenta");
                case ERozpoznajKontrahentaWg.Nazwa:
                    // Exactly one active match for the name is returned. Several matches throw,
                    // and none breaks out of the switch, so the method returns null at its end.
                    if (!string.IsNullOrEmpty(wartosc))
                    { 
                        var podmioty = managerPodmiotow.Dane.WyszukajWgNazwy(wartosc).Where(x => x.Aktywny);
                        if (podmioty != null && podmioty.Count() == 1)
                            return podmioty.First();
                        else if(podmioty.Count() > 1)
                            throw new SystemException("Istnieje " + podmioty.Count() + " podmiotów o takiej samej nazwie (" + wartosc + ").\n");
                    }
                    else
                        throw new SystemException("Puste pole Nazwa Kontrahenta");
                    break;
                case ERozpoznajKontrahentaWg.NIP:
                    // No name is passed, so a NIP with several matches can only be resolved by the
                    // parent-entity rule.
                    return ZnajdzPodmiotWgNIP(wartosc, null);

                case ERozpoznajKontrahentaWg.PESEL:
                    // Compares the person's PESEL exactly, with no trimming.
                    if (!string.IsNullOrEmpty(wartosc))
                        return managerPodmiotow.Dane.Wszystkie().Where(x => x.Osoba.PESEL == wartosc).Where(x => x.Aktywny).FirstOrDefault();
                    else
                        throw new SystemException("Puste pole PESEL");
                case ERozpoznajKontrahentaWg.EMail:
                    // Only contacts whose type is named "e-mail" are checked, and both sides are
                    // lower-cased and trimmed before the comparison.
                    if (!string.IsNullOrEmpty(wartosc))
                        return managerPodmiotow.Dane.Wszystkie().Where(p => p.Kontakty.Any(c => c.Rodzaj.Nazwa == "e-mail" && c.Wartosc.ToLower().Trim() == wartosc.ToLower().Trim())).Where(p => p.Aktywny).FirstOrDefault();
                    else
                        throw new SystemException("Puste pole E-mail");
                // Tries Symbol, NIP, EMail, PESEL and Nazwa in that order and keeps the first
                // non-null result. An exception from an ambiguous NIP or name ends the chain, and
                // an empty value returns null without throwing.
                case ERozpoznajKontrahentaWg.Dowolny:
                    Podmiot _podmiot=null;
                    if (!string.IsNullOrEmpty(wartosc))
                    {
                        _podmiot = ZnajdzPodmiot(wartosc, ERozpoznajKontrahentaWg.Symbol);

                        if (_podmiot == null)
                           _podmiot = ZnajdzPodmiot(wartosc, ERozpoznajKontrahentaWg.NIP);

                        if (_podmiot == null)
                           _podmiot = ZnajdzPodmiot(wartosc,ERozpoznajKontrahentaWg.EMail);

                        if (_podmiot == null)
                           _podmiot = ZnajdzPodmiot(wartosc,ERozpoznajKontrahentaWg.PESEL);

                        if (_podmiot == null)
                           _podmiot = ZnajdzPodmiot(wartosc,ERozpoznajKontrahentaWg.Nazwa);
                       
                    }
                    return _podmiot;
            }
            return null;
        }
        /// <summary>
        /// Creates a new, unsaved document from the default configuration for the given kind. The
        /// return type is dynamic because each manager returns its own document type. Kinds without
        /// a case return null.
        /// </summary>
        private static dynamic UtworzDokument(ETypDokumentu_HandloMag rodzaj)
        {
            switch (rodzaj)
            {
                // Both PZ kinds create a purchase VAT invoice, not a warehouse receipt.
                case ETypDokumentu_HandloMag.PZ:
                case ETypDokumentu_HandloMag.PZ_BezFakturyIFZ:
                    return zakDokManager.Utworz(konfiguracjeManager.DaneDomyslne.FakturaZakupuVAT);
                case ETypDokumentu_HandloMag.ZK:
                    return zkManager.Utworz(konfiguracjeManager.DaneDomyslne.ZamowienieOdKlienta);
                case ETypDokumentu_HandloMag.FA_KOREKTA:
                    var konfigKor = konfiguracjeManager.DaneDomyslne.FakturaProForma;
                    return zkManager.Utworz(konfigKor);

                #region Dokumenty sprzedaży
                case ETypDokumentu_HandloMag.FA:
                    return spDokManager.Utworz(konfiguracjeManager.DaneDomyslne.FakturaVAT);
                case ETypDokumentu_HandloMag.FA_VAT_MARZA:
                    return spDokManager.Utworz(konfiguracjeManager.DaneDomyslne.FakturaVATMarza);
                case ETypDokumentu_HandloMag.FA_VAT_UPR:
                    return spDokManager.Utworz(konfiguracjeManager.DaneDomyslne.FakturaUproszczona);
                case ETypDokumentu_HandloMag.PA:
                    return spDokManager.Utworz(konfiguracjeManager.DaneDomyslne.ParagonImienny);
                case ETypDokumentu_HandloMag.PTK:
                    return spDokManager.Utworz(konfiguracjeManager.DaneDomyslne.Paragon);
                #endregion

                #region Dokumenty magazynowe
                case ETypDokumentu_HandloMag.PRZYJECIEZEWNETRZNE:
                    return pzManager.Utworz(konfiguracjeManager.DaneDomyslne.PrzyjecieZewnetrzne);
                case ETypDokumentu_HandloMag.PRZYJECIEZEWNETRZNEZVAT:
                    return pzManager.Utworz(konfiguracjeManager.DaneDomyslne.PrzyjecieZewnetrzneZVAT);
                case ETypDokumentu_HandloMag.WYDANIEZEWNETRZNE_ZVAT:
                    return wzManager.Utworz(konfiguracjeManager.DaneDomyslne.WydanieZewnetrzneZVAT);
                case ETypDokumentu_HandloMag.WYDANIEZEWNETRZNE:
                    return wzManager.Utworz(konfiguracjeManager.DaneDomyslne.WydanieZewnetrzne);
                #region RW & PW
                case ETypDokumentu_HandloMag.PRZYJECIEWEWNETRZNE:
                    return pwManager.Utworz(konfiguracjeManager.DaneDomyslne.PrzychodWewnetrzny);
                case ETypDokumentu_HandloMag.WYDANIEWEWNETRZNE:
                    return rwManager.Utworz(konfiguracjeManager.DaneDomyslne.RozchodWewnetrzny);
                case ETypDokumentu_HandloMag.ZD:
                    return zdManager.Utworz(konfiguracjeManager.DaneDomyslne.ZamowienieDoDostawcy);

                #endregion

                #region Faktura zaliczkowa sprzedaży (mamy wprost dedykowane pole w danych domyślnych więc taka składnia )

                case ETypDokumentu_HandloMag.ERS_FA_ZAL:
                    return spDokManager.Utworz(konfiguracjeManager.DaneDomyslne.FakturaVATZaliczkowa);

                #endregion

                #region Faktura zakupu RR

                case ETypDokumentu_HandloMag.ERS_FZ_RR:
                    return zakDokManager.Utworz(konfiguracjeManager.DaneDomyslne.FakturaZakupuRR);

                    #endregion
            }
            #endregion

            return null;
        }

        /// <summary>
        /// Looks for a head office with the symbol first and then for a branch, ignoring case. A
        /// head office with the same symbol as a branch therefore always wins.
        /// </summary>
        public static JednostkaOrganizacyjna ZnajdzJednostkeOrganizacyjna(string symbol)
        {
            var _centrala = centraleManager.Dane.Wszystkie().Where(c => c.Symbol.ToLower() == symbol.ToLower()).FirstOrDefault();
            if (_centrala != null)
                return _centrala;
            var _oddzial = oddzialyManager.Dane.Wszystkie().Where(x => x.Symbol.ToLower() == symbol.ToLower()).FirstOrDefault();
            if (_oddzial != null)
                return _oddzial;
            return null;
        }

        /// <summary>
        /// Tells whether the given NIP belongs to the own company by checking the formatted NIP and
        /// then the EU NIP, with spaces and dashes removed.
        /// </summary>
        public static bool czyNipPoprawny(string nip)
        {
            nip = nip.Replace(" ", "").Replace("-", "").ToString();
            // The test uses Contains, so it is a substring check: with a stored "1234567890", the
            // input "45678" also returns true.
            var firma = managerPodmiotow.ZnajdzMojaFirme();

            //sprawdz format
            if (!string.IsNullOrWhiteSpace(firma.Dane.NIPSformatowany))
                if (firma.Dane.NIPSformatowany.Replace(" ", "").Replace("-", "").Contains(nip))
                    return true;

            //sprawdź NIP UE
            if (!string.IsNullOrWhiteSpace(firma.Dane.NIPUE))
                if (firma.Dane.NIPUE.Replace(" ", "").Replace("-", "").Contains(nip))
                    return true;
            return false;
        }

        /// <summary>
        /// Maps each EDI document type to an outgoing (true) or incoming (false) flag. Any type not
        /// listed counts as outgoing.
        /// </summary>
        private static bool CzyTypDokWychodzacy(erpLinker_EDI_XML.EDocumentType eDocumentType)
        {
            switch (eDocumentType)
            {
                case erpLinker_EDI_XML.EDocumentType.DokSerScannerzyd: return false;
                case erpLinker_EDI_XML.EDocumentType.DokSerScannerzyo: return true;
                case erpLinker_EDI_XML.EDocumentType.DokSerSklep: return false;
                case erpLinker_EDI_XML.EDocumentType.DokSerSklepAnonim: return true;
                case erpLinker_EDI_XML.EDocumentType.DokSerSklepWE: return false;
                case erpLinker_EDI_XML.EDocumentType.DokSerSklepWeProformy: return true;
                case erpLinker_EDI_XML.EDocumentType.DokSerSklepWeProformyScan: return true;
                case erpLinker_EDI_XML.EDocumentType.Sprzedawca: return true;
                default: return true;
            }
        }

        /// <summary>
        /// Usuwa wszystkie litery zostawiając same cyfry - dzięki temu unikamy powtórzonych NIPów zapisanych w formatach takich jak 123-12-12-123 czy PL123-12-12-123
        /// </summary>
        /// <param name="nip"></param>
        /// <returns></returns>
        private static string NIP_SameCyfry(string nip)
        {
            // Null or blank input gives null rather than an empty string.
            if (!string.IsNullOrWhiteSpace(nip))
            {
                var nipmod = nip.Trim().Replace("-", "").Replace(" ", "");
                // Only ASCII letters are removed, so other characters such as dots stay: "PL
                // 12.34-5" becomes "12.345".
                Regex rgx = new Regex(@"[a-zA-Z]");
                return rgx.Replace(nipmod, "");
            }
            return null;
        }

        /// <summary>
        /// Builds a set of up to nine documents: the three highest-Id sales documents, then
        /// purchase documents, then customer orders. Each group keeps its descending Id order in
        /// the result.
        /// </summary>
        public static ErpLinkerDocuments GetDocuments()
        {
            ErpLinkerDocuments erpLinkerDocuments = new ErpLinkerDocuments();
            var documents = spDokManager.Dane.Wszystkie().OrderByDescending(x => x.Id).Take(3).ToList();
            var documentsIn = zakDokManager.Dane.Wszystkie().OrderByDescending(x => x.Id).Take(3).ToList();
            var documentsOffer = zkManager.Dane.Wszystkie().OrderByDescending(x => x.Id).Take(3).ToList();

            foreach (var item in documents)
            {
                erpLinkerDocuments.Documents.Add(GetDocument(item));
            }

            foreach (var item in documentsIn)
            {
                erpLinkerDocuments.Documents.Add(GetDocument(item));
            }

            foreach (var item in documentsOffer)
            {
                erpLinkerDocuments.Documents.Add(GetDocument(item));
            }

            return erpLinkerDocuments;
        }
    }
}
