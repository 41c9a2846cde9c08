/*
 * Copies the fields of a neutral PreDokument onto a live ERP document object and returns that same
 * object, ready to save. The object is dynamic, so any document kind that exposes the members used
 * here will work. Header settings are applied first. These cover the unit, the numbers,
 * cash-method VAT, split payment, the VAT and OSS transaction data, the subtitle, category,
 * warehouse and currency. Each product line is then added as a one-off service or as a catalog
 * item, optionally tied to a delivery code. Next come the receipt advance, a recalculation, notes
 * and the delivery address, and last the payments, built from the recalculated amount due. Some
 * failures are only logged through the shared Worker, while others throw and abort the whole
 * document.
 */
using System;
using System.Linq;
using zenrilor.PreEncjeERP;
using InsERT.Moria.Dokumenty.Logistyka;
using InsERT.Moria.ModelDanych;
using InsERT.Mox.ObiektyBiznesowe;
using static zenrilor.PreEncjeERP.Funkcje;

namespace NexoHelper
{
    public static partial class NexoHelperCore
    {
        /// <summary>
        /// Przygotowuje dokument do zatwierdzenia (zapisania), nanosząc na niego zadane parametry,
        /// konwertując je z formatu uniwersalnego (PreDokument) na format nexo (np. DokumentHandlowy, DokumentMagazynowy)
        /// </summary>
        public static dynamic PrzygotujDokument(bool demo, dynamic dok, PreDokument preDokument, Magazyn wybranyMagazyn, JednostkaOrganizacyjna jednostkaOrganizacyjna = null)
        {
            // The unit is optional; when it is null, the document keeps whatever
            // MiejsceWprowadzenia it already had.
            if (jednostkaOrganizacyjna != null)
                dok.Dane.MiejsceWprowadzenia = jednostkaOrganizacyjna;

            // With IgnorujNrDokumentu set, the file number is never tried and the document keeps
            // the number the ERP assigned.
            if (!Ustawienia.IgnorujNrDokumentu)
            {
                // Only a positive number is tried, so a null or 0 leaves the automatic number in
                // place.
                if (preDokument.Numer != null && preDokument.Numer > 0)
                {
                    // 1.5.72: próba ustawienia nr wew... jeśli nie powiedzie się, to Subiekt może odrzucić całą zawartość kolekcji dokumentu, a tego byśmy nie chcieli

                    try
                    {
                        // The setter may keep a different value without failing, so the number is
                        // read back below.
                        dok.Dane.NumerWewnetrzny.Numer = preDokument.Numer.Value;

                        // A mismatch after assignment is turned into an exception so that it goes
                        // through the same catch path as a setter that throws.
                        if (dok.Dane.NumerWewnetrzny.Numer != preDokument.Numer.Value)
                        {
                            // The message text ends up in the log line built in the catch block
                            // below.
                            throw new Exception("Numer niemożliwy do nadania");
                        }
                    }
                    catch (Exception e)
                    {
                        try
                        {
                            // Releases whatever number the document holds at this point. A failure
                            // here is swallowed so that the original reason is the one reported.
                            dok.ZwolnijNumer();
                        }
                        catch
                        { }

                        // This is logged as information with progress 0. Unless the next setting
                        // says otherwise, import continues with the document's own number.
                        Worker?.ReportProgress(0, new WiadomoscLoga("Subiekt nie zezwolił na ustawienie numeru \"" + preDokument.Numer + "\": " + e.Message, ERodzajInfo.Informacja));

                        // This setting alone turns a rejected number into a hard failure that
                        // aborts the whole document.
                        if (Ustawienia.NieImportujDokumentyGdyNumerOdrzucony)
                        {
                            throw new Exception("Nie można ustawić zadanego numeru dokumentu, a ustawiono przerwanie importu w takiej sytuacji. Import przerwany.");
                        }
                    }
                }
            }

            if (!string.IsNullOrWhiteSpace(preDokument.NumerZewnetrzny))
            {
                try
                {
                    // The external number is free text. If the document refuses it, the error is
                    // only logged and the import goes on.
                    dok.Dane.NumerZewnetrzny = preDokument.NumerZewnetrzny;
                }
                catch (Exception e)
                {
                    Worker?.ReportProgress(0, new WiadomoscLoga("Błąd podczas ustawiania numeru zewnętrznego: " + e.Message, ERodzajInfo.Informacja));
                }
            }

            // MetodaKasowa is a nullable flag, so only an explicit true acts. A false or null
            // leaves the document default unchanged.
            if (preDokument.MetodaKasowa == true)
            {
                try
                {
                    // The document is asked first whether its type allows cash-method VAT. If it
                    // does not, the field is not touched and only an information line is logged.
                    if (dok.Dane.MozliwaMetodaKasowaVAT() == true)
                    {
                        dok.Dane.MetodaKasowa = true;
                    }
                    else
                    {
                        Worker?.ReportProgress(0, new WiadomoscLoga("Dla tego typu dokumentu nie można ustawić metody kasowej", ERodzajInfo.Informacja));
                    }
                }
                catch (Exception e)
                {
                    Worker?.ReportProgress(0, new WiadomoscLoga("Błąd podczas ustawiania metody kasowej: " + e.Message, ERodzajInfo.Informacja));
                }
            }

            // This is a three-state setting. Null leaves the default, true is applied only when
            // the document allows split payment, and false clears the flag unconditionally.
            if (preDokument.PodzielonaPlatnosc != null)
            {
                try
                {
                    if (preDokument.PodzielonaPlatnosc == true)
                    {
                        if (dok.Dane.DozwolonyDlaPlatnosciPodzielonej() == true)
                        {
                            dok.Dane.WymagaPodzielonejPlatnosci = true;
                        }
                        else
                        {
                            Worker?.ReportProgress(0, new WiadomoscLoga("Dla tego typu dokumentu nie można ustawić podzielonej płatności", ERodzajInfo.Informacja));
                        }
                    }
                    else if (preDokument.PodzielonaPlatnosc == false)
                    {
                        dok.Dane.WymagaPodzielonejPlatnosci = false;
                    }
                }
                catch (Exception e)
                {
                    Worker?.ReportProgress(0, new WiadomoscLoga("Błąd podczas ustawiania podzielonej płatności: " + e.Message, ERodzajInfo.Informacja));
                }
            }

            // The stored value is cast to ERodzajTransakcjiVAT and looked up. A null result leaves
            // the current transaction as it is.
            if (preDokument.RodzajTransakcjiVAT != null)
            {
                try
                {

                    var tran = GetTransakcjaHandlowa((ERodzajTransakcjiVAT)preDokument.RodzajTransakcjiVAT);
                    if (tran != null)
                    {
                        dok.Dane.TransakcjaHandlowa = tran;
                    }
                }
                catch (Exception e)
                {
                    // Unlike the header fields above, an error here aborts the document, with the
                    // original message appended.
                    throw new Exception("Błąd podczas próby ustawienia transakcji handlowej VAT: " + e.Message);
                }
            }

            //RODZAJ TRANSAKCJI VAT OSS/IOSS
            try
            {
                // Each of the three OSS/IOSS fields is applied only when its source text is
                // non-blank.
                if (!string.IsNullOrWhiteSpace(preDokument.PanstwoRozpoczeciaWysylki))
                {
                    // Country names are resolved through GetPanstwo. An unknown name throws, and
                    // the catch below rewraps it as a fatal OSS error.
                    var pan = GetPanstwo(preDokument.PanstwoRozpoczeciaWysylki);
                    if (pan == null)
                    {
                        throw new Exception($"Nie znaleziono w Subiekcie kraju rozpoczęcia o nazwie \"{preDokument.PanstwoRozpoczeciaWysylki}\"");
                    }

                    dok.Dane.InformacjaTransakcjiWSTO.PanstwoRozpoczeciaWysylki = pan;
                }

                if (!string.IsNullOrWhiteSpace(preDokument.PanstwoKonsumenta))
                {
                    var pan = GetPanstwo(preDokument.PanstwoKonsumenta);
                    if (pan == null)
                    {
                        throw new Exception($"Nie znaleziono w Subiekcie kraju zakończenia dostawy o nazwie \"{preDokument.PanstwoKonsumenta}\"");
                    }

                    dok.Dane.InformacjaTransakcjiWSTO.PanstwoKonsumenta = pan;
                }

                if (!string.IsNullOrWhiteSpace(preDokument.InformacjeDodatkowe))
                {
                    // Additional information is copied as it is, with no lookup.
                    dok.Dane.InformacjaTransakcjiWSTO.DodatkoweInformacje = preDokument.InformacjeDodatkowe;
                }
            }
            catch (Exception e)
            {
                throw new Exception("Błąd podczas próby ustawienia transakcji handlowej VAT OSS: " + e.Message);
            }


            // A blank subtitle leaves any existing one in place.
            if (!string.IsNullOrWhiteSpace(preDokument.Podtytul))
            {
                dok.Dane.Podtytul = preDokument.Podtytul;
            }

            // IsNullOrEmpty is used here, so a whitespace-only category still goes to lookup,
            // where it normally finds nothing and is only logged.
            if (!string.IsNullOrEmpty(preDokument.Kategoria))
            {
                // Matching is case-insensitive, done with ToLower on both sides. If several
                // categories share a name, the first one returned wins.
                var kat = managerKategoriDok.Dane.Wszystkie()
                    .FirstOrDefault(x => x.Nazwa.ToLower() == preDokument.Kategoria.ToLower());
                if (kat != null)
                {
                    dok.Dane.KategoriaDokumentu = kat;
                }
                else
                {
                    // A missing category is not fatal; the document is saved without one.
                    Worker?.ReportProgress(0,
                        new WiadomoscLoga($"Nie znaleziono w Subiekcie kategorii dokumentu \"{preDokument.Kategoria}\"",
                            ERodzajInfo.Informacja));
                }
            }

            // The warehouse is set on the header before any lines are added. Any line whose
            // warehouse still differs is corrected inside the loop.
            dok.Dane.Magazyn = wybranyMagazyn;


            // A blank currency, or "pln" or "zł" in any case and with surrounding spaces, keeps
            // the document's default currency. Any other symbol must exist.
            if (!string.IsNullOrWhiteSpace(preDokument.Waluta) && preDokument.Waluta.ToLower().Trim() != "pln" && preDokument.Waluta.ToLower().Trim() != "zł")
            {
                // The symbol is compared trimmed and lowercased, so " eur " matches "EUR". The
                // first match wins.
                var wal = managerWalut.Dane.Wszystkie().Where(w => w.Symbol.ToLower().Trim() == preDokument.Waluta.ToLower().Trim()).FirstOrDefault();
                if (wal != null)
                {
                    dok.Dane.Waluta = wal;
                    try
                    {
                        if (preDokument.WalutaKurs != null)
                        {
                            // A rate of 0 or 1 is treated as not given, and the rate the document
                            // picked on its own stays in force. For example, EUR with 4.30 writes
                            // 4.30 into both the document rate and the VAT rate, while EUR with 1
                            // writes nothing.
                            if (preDokument.WalutaKurs != 0 && preDokument.WalutaKurs != 1)
                            {
                                if (dok.Dane.KursWalutyDokumentu != null)
                                {
                                    dok.Dane.KursWalutyDokumentu.Kurs = preDokument.WalutaKurs.Value;
                                }

                                if (dok.Dane.KursWalutyVat != null)
                                {
                                    dok.Dane.KursWalutyVat.Kurs = preDokument.WalutaKurs.Value;
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        throw new Exception("Błąd podczas ustawiania kursu waluty: " + e.Message);
                    }
                }
                else
                {
                    // An unknown currency symbol is fatal, because prices would otherwise be
                    // booked in the wrong currency.
                    throw new Exception($"Nie znaleziono waluty w Subiekcie o symbolu \"{preDokument.Waluta}\"");
                }
            }

            // UstawJmPozycji sets this flag by ref when a unit could not be matched. The loop
            // keeps going so that every line is tried, and a single exception is raised after the
            // loop.
            bool logObcyUjemnyZera = false;
            for (int i = 0; i < preDokument.Produkty.Count; i++)
            {
                // Progress -1 carries a counter message of the form i+1 of Count, for example 4 of
                // 10, rather than a percentage.
                Worker?.ReportProgress(-1, new WiadomoscLoga(i + 1, preDokument.Produkty.Count, "Nanoszenie pozycji"));

                // Cancellation is checked once per line, before anything is added. Throwing here
                // abandons the whole document.
                if (Worker?.CancellationPending ?? false)
                {
                    throw new Exception("Zatrzymano przez użytkownika");
                }

                // In demo mode only indexes 0 to 2 are added. With 10 lines, 3 are added and the
                // other 7 are logged and skipped.
                if (demo)
                {
                    if (i > 2)
                    {
                        Worker?.ReportProgress(LiczProcent(i, preDokument.Produkty.Count),
                            new WiadomoscLoga(
                                "Wersja testowa - pominięto dodawanie pozycji na dokument [" +
                                preDokument.Produkty[i].Towar.Symbol + "]"));
                        continue;
                    }
                }

                Asortyment asortyment = null;
                try
                {
                    // ZnajdzTowar may return null for an unknown item. Only an exception from the
                    // search itself is rewrapped here.
                    asortyment = ZnajdzTowar(preDokument.Produkty[i].Towar);
                }
                catch (Exception e)
                {
                    throw new Exception("Błąd podczas wyszukiwania asortymentu: " + e.Message);
                }


                // The one-off service path is taken when the line asks for it, or when the item is
                // unknown and the settings map unknown items to one-off services. Any other
                // unknown item reaches the throw at the end of the loop.
                if (preDokument.Produkty[i].UslugaJednorazowa || (asortyment == null && Ustawienia.RodzajAsor == ERodzajAsor.UslugaJednorazowa))
                {
                    PozycjaDokumentu pozycja = null;

                    var naz = preDokument.Produkty[i].UslugaJednorazowaNazwa;
                    if (string.IsNullOrWhiteSpace(naz))
                    {
                        // When the line gives no name of its own, one is derived from the Towar
                        // data.
                        naz = PobierzNazweDlaUslugiJednorazowej(preDokument.Produkty[i].Towar);
                    }

                    // Both name sources are blank, so the line cannot be added. The message uses
                    // the 1-based line number.
                    if (string.IsNullOrWhiteSpace(naz))
                    {
                        throw new Exception($"Nie można dodać usługi jednorazowej bez nazwy. Uzupełnij nazwę usługi jednorazowej (lub podaj nazwę w danych towaru) dla pozycji: {i + 1}");
                    }

                    string jm = null;

                    //1.5.77 kolejność: najpierw JM z towaru
                    if (!string.IsNullOrWhiteSpace(preDokument.Produkty[i].Towar?.JM))
                    {
                        // The item's unit is taken first and serves as the fallback.
                        jm = preDokument.Produkty[i].Towar?.JM;
                    }

                    //a dopiero potem jeśli się ustawiło, to nadpisujemy JM jeżeli mamy taką informację z pliku
                    if (!string.IsNullOrWhiteSpace(preDokument.Produkty[i].JM))
                    {
                        // A unit given on the line overrides the item's unit. For example, Towar
                        // "szt" with line "kg" gives "kg".
                        jm = preDokument.Produkty[i].JM;
                    }

                    string opis = null;

                    if (!string.IsNullOrWhiteSpace(preDokument.Produkty[i].UslugaJednorazowaOpis))
                    {
                        opis = preDokument.Produkty[i].UslugaJednorazowaOpis;
                    }

                    // The overload is chosen by what is present. A description is passed only
                    // together with a unit, so a description without a unit is dropped.
                    if (!string.IsNullOrWhiteSpace(jm) && !string.IsNullOrWhiteSpace(opis))
                    {
                        pozycja = dok.Pozycje.DodajUslugeJednorazowa(naz, preDokument.Produkty[i].Ilosc, jm, opis);
                    }
                    else if (!string.IsNullOrWhiteSpace(jm))
                    {
                        pozycja = dok.Pozycje.DodajUslugeJednorazowa(naz, preDokument.Produkty[i].Ilosc, jm);
                    }
                    else
                    {
                        pozycja = dok.Pozycje.DodajUslugeJednorazowa(naz, preDokument.Produkty[i].Ilosc);
                    }

                    // Both branches run the same order: VAT rate, then prices, then cost for
                    // margin.
                    UstawStawkeVAT(preDokument, i, pozycja);

                    if (!string.IsNullOrWhiteSpace(preDokument.Produkty[i].OpisPozycji))
                    {
                        // The line description is optional and separate from the service
                        // description passed to DodajUslugeJednorazowa.
                        pozycja.Opis = preDokument.Produkty[i].OpisPozycji;
                    }

                    UstawCenyPozycji(preDokument, i, pozycja, preDokument.Produkty[i].Ilosc);
                    // This branch passes the unrounded file quantity. The last flag is true only
                    // for a warehouse transfer, and the service name serves as the label.
                    UstawKosztDlaMarzy(pozycja, preDokument.Produkty[i].KosztDlaMarzyJednostkowy, preDokument.Produkty[i].Ilosc, preDokument.TypDokumentu == ETypDokumentu_HandloMag.PrzesuniecieMagazynowe, naz);
                }
                else if (asortyment != null)
                {
                    PozycjaDokumentu pozycja = null;

                    // UstawJmPozycji creates the line through the ref parameter. If it leaves
                    // pozycja null, this line gets no further processing.
                    UstawJmPozycji(dok, preDokument, ref logObcyUjemnyZera, i, asortyment, ref pozycja);

                    if (pozycja != null)
                    {
                        // The quantity is rounded to the precision of the line's unit, away from
                        // zero. With precision 2, 2.345 becomes 2.35; with precision 0, 2.5
                        // becomes 3.
                        var ilRozm = decimal.Round(preDokument.Produkty[i].Ilosc, pozycja.JednostkaMiaryAs.Precyzja.Value, MidpointRounding.AwayFromZero); //#4447

                        // The warehouse is reassigned only when the line ended up in a different
                        // one. A failed reassignment is ignored, and the quantity is then written
                        // again as the rounded value.
                        if (pozycja.MagazynId != wybranyMagazyn.Id)
                        {
                            try
                            {
                                pozycja.Magazyn = wybranyMagazyn;
                            }
                            catch (Exception)
                            { }

                            pozycja.Ilosc = ilRozm;
                        }

                        UstawStawkeVAT(preDokument, i, pozycja);
                        try
                        {
                            // The rounded quantity is used for prices and cost here, unlike the
                            // service branch. A price error aborts the document.
                            UstawCenyPozycji(preDokument, i, pozycja, ilRozm);
                        }
                        catch (Exception e)
                        {
                            throw new Exception("Błąd podczas nanoszenia cen: " + e.Message);
                        }
                        UstawKosztDlaMarzy(pozycja, preDokument.Produkty[i].KosztDlaMarzyJednostkowy, ilRozm, preDokument.TypDokumentu == ETypDokumentu_HandloMag.PrzesuniecieMagazynowe, asortyment.Symbol);

                        if (!string.IsNullOrWhiteSpace(preDokument.Produkty[i].OpisPozycji))
                        {
                            // When given, the file's line description overwrites whatever
                            // description the line received when it was added.
                            pozycja.Opis = preDokument.Produkty[i].OpisPozycji;
                        }

                        #region DODAWANIE KODU DOSTAWY

                        //kod dostawy, czyli potwierdzenie dyspozycji
                        if (!string.IsNullOrWhiteSpace(preDokument.Produkty[i].KodDostawy))
                        {
                            //na przyjęcie - nadanie kodu dostawy
                            if (preDokument.TypDokumentu == ETypDokumentu_HandloMag.PrzyjecieMiedzymagazynowe ||
                                preDokument.TypDokumentu == ETypDokumentu_HandloMag.PrzyjecieZewnetrzne ||
                                preDokument.TypDokumentu == ETypDokumentu_HandloMag.PrzyjecieWewnetrzne ||
                                preDokument.TypDokumentu == ETypDokumentu_HandloMag.PrzyjecieKaucyjne)
                            {
                                // For receipt types, the line is split, its first disposition gets
                                // the whole rounded quantity, and the delivery code from the file
                                // is set on it.
                                IRozbiciePozycjiPrzyjeciowe roz = null;

                                try
                                {
                                    roz = (IRozbiciePozycjiPrzyjeciowe)dok.ObslugaRozbiciaPozycji.RozpocznijRozbiciePrzyjeciowe(pozycja);

                                    // First throws when there are no dispositions. That exception
                                    // is caught below and only logged.
                                    var dysp = roz.Pozycje.First();
                                    dysp.Ilosc = ilRozm;
                                    dysp.KodDostawy = preDokument.Produkty[i].KodDostawy;

                                    // Closes the split so that the quantity and code take effect
                                    // on the line.
                                    roz.ZakonczRozbicie();
                                }
                                catch (Exception e)
                                {
                                    // A delivery-code failure is not fatal; the line stays as it
                                    // was added, and the item symbol is logged.
                                    Worker?.ReportProgress(0, new WiadomoscLoga("[" + pozycja.AsortymentWybrany?.Symbol + "] błąd dodawania kodu dostawy: " + e.Message, ERodzajInfo.Informacja));
                                }
                                finally
                                {
                                    // The finally block makes sure that the split is closed and
                                    // disposed even after an error. Each call is swallowed so that
                                    // cleanup cannot replace the logged message.
                                    if (roz != null)
                                    {
                                        try { roz.ZakonczRozbicie(); } catch { }
                                        try { roz.Dispose(); } catch { }
                                        roz = null;
                                    }
                                }
                            }

                            //na wydanie - wskazanie dostawy o zadanym kodzie
                            if (preDokument.TypDokumentu == ETypDokumentu_HandloMag.FakturaSprzedazy ||
                                preDokument.TypDokumentu == ETypDokumentu_HandloMag.PrzesuniecieMagazynowe ||
                                preDokument.TypDokumentu == ETypDokumentu_HandloMag.WydanieZewnetrzne ||
                                preDokument.TypDokumentu == ETypDokumentu_HandloMag.ParagonImienny ||
                                preDokument.TypDokumentu == ETypDokumentu_HandloMag.FakturaWewnetrzna ||
                                preDokument.TypDokumentu == ETypDokumentu_HandloMag.FakturaMarza ||
                                preDokument.TypDokumentu == ETypDokumentu_HandloMag.RozchodWewnetrzny ||
                                preDokument.TypDokumentu == ETypDokumentu_HandloMag.RozchodKaucyjny ||
                                preDokument.TypDokumentu == ETypDokumentu_HandloMag.FakturaDetaliczna)
                            {
                                // For issue types, no new code is assigned. Instead the existing
                                // disposition carrying the requested delivery code is chosen.
                                IRozbiciePozycjiRozchodowe roz = null;

                                try
                                {
                                    roz = (IRozbiciePozycjiRozchodowe)dok.ObslugaRozbiciaPozycji.RozpocznijRozbicieRozchodowe(pozycja);

                                    // Only a disposition whose code matches exactly is accepted.
                                    // The first match wins.
                                    var dysp = roz.Pozycje.FirstOrDefault(x => x.KodDostawy == preDokument.Produkty[i].KodDostawy);
                                    if (dysp != null)
                                    {
                                        // Every disposition is set to zero first, so the whole
                                        // quantity lands on the match. For example, A:3 and B:2
                                        // with code B and quantity 5 become A:0 and B:5.
                                        foreach (var item in roz.Pozycje)
                                        {
                                            item.Ilosc = 0m;
                                        }

                                        dysp.Ilosc = ilRozm;
                                        roz.ZakonczRozbicie();
                                    }
                                    else
                                    {
                                        // A missing code is thrown only to reach the logging catch
                                        // below, so the line keeps the dispositions the ERP chose.
                                        throw new Exception($"Nie znaleziono wolnej dyspozycji o kodzie dostawy \"{preDokument.Produkty[i].KodDostawy}\"");
                                    }
                                }
                                catch (Exception e)
                                {
                                    Worker?.ReportProgress(0, new WiadomoscLoga("[" + pozycja.AsortymentWybrany?.Symbol + "] błąd dodawania kodu dostawy: " + e.Message, ERodzajInfo.Informacja));
                                }
                                finally
                                {
                                    // Same cleanup as for receipts: close and dispose, with each
                                    // error swallowed.
                                    if (roz != null)
                                    {
                                        try { roz.ZakonczRozbicie(); } catch { }
                                        try { roz.Dispose(); } catch { }
                                        roz = null;
                                    }
                                }
                            }
                        }

                        #endregion
                    }
                }
                else
                {
                    // The item is unknown and one-off services are not configured, so the whole
                    // document is aborted at this line.
                    throw new Exception("Błąd podczas nanoszenia pozycji [" + preDokument.Produkty[i].Towar.Symbol + "] na dokument: nie znaleziono w bazie towaru");
                }
            }

            // Raised once, after all lines have been tried, when any line had a unit that could
            // not be matched.
            if (logObcyUjemnyZera)
            {
                throw new Exception($"Towar(y) w nexo mają inne jednostki miar niż te w pliku. Należy je dodać do nexo lub ustawić ich mapowanie w importerze lub włączyć ich ignorowanie.");
            }

            #region ZALICZKA

            // funkcja automatycznego rozdzielenia zaliczki na pozycje - np. dla paragonu
            if (preDokument.TypDokumentu == ETypDokumentu_HandloMag.Paragon)
            {
                // The advance applies only to a Paragon with a positive WartoscWplacona. A null
                // value compares as false and is skipped.
                if (preDokument.WartoscWplacona > 0)
                {
                    // The factory is taken from sfera and is used to resolve the distribution
                    // function by its Guid.
                    var fFunkcjiAlgorytmu = sfera.PodajObiektTypu<IFabrykaFunkcjiRozdzielajacychZaliczkeNaPozycje>();
                    var aZali = ((dok as IDokumentSprzedazy).Dane as DokumentHandlowy).AspektZaliczki;
                    // The advance amount is written to the document's advance aspect before the
                    // distribution function is chosen.
                    aZali.Zaliczka = preDokument.WartoscWplacona.Value;

                    //TYLKO KWOTA ZALICZKI != WPROWADZONE 0,00 VAT OD RAZU z rabatem
                    var guidFunkcji = new Guid("FF809F2F-8136-44DC-A088-46C1FFBA114D");

                    //FunkcjaRozdzielajacaZaliczke_5070E2BB-16E7-4D27-B8DD-33D93F35E52D - rabat przed
                    //FunkcjaRozdzielajacaZaliczke_FF809F2F-8136-44DC-A088-46C1FFBA114D - rabat po

                    ((dok as IDokumentSprzedazy).Dane as DokumentHandlowy).AspektZaliczki.FunkcjaRozdzielajacaZaliczke = guidFunkcji;
                    // If the function cannot be found, the advance stays set but is not spread
                    // over the lines.
                    if (fFunkcjiAlgorytmu.SprobujZnalezc(guidFunkcji, out var doRozdzielaniaFunkcja))
                    {
                        doRozdzielaniaFunkcja.RozdzielZaliczke(dok.Dane);
                    }
                }
            }
            #endregion

            // Recalculation runs after all lines and the advance, so the KwotaDoZaplaty read below
            // reflects them.
            dok.Przelicz();

            if (!string.IsNullOrWhiteSpace(preDokument.Uwagi))
            {
                // Notes are set only when non-blank, so existing notes survive an empty field.
                dok.Dane.Uwagi = preDokument.Uwagi;
            }

            // Delivery data is set only for types that support it. The address is applied only
            // when it is present and not empty, and the client name serves as the company name.
            if (CzyTypDokMaSposobDostawy(preDokument.TypDokumentu.Value))
            {
                if (preDokument.AdresDostawy?.CzyPusty() == false)
                    UstawMiejsceDostawy(dok, KonwertujAdresDostawy(preDokument.AdresDostawy), new erpLinker_EDI_XML.AddressData() { CompanyName = preDokument.Klient?.Nazwa });
            }

            if (CzyTypDokMaPlatnosci(preDokument.TypDokumentu.Value))
            {
                // The as-cast yields null for a document without this payment interface, and
                // payment setup is then skipped.
                var platnosciNaDok = dok.Platnosci as IPlatnosciNaDokumencie;

                if (platnosciNaDok != null)
                {
                    // The amount due is multiplied by the document rate, when there is one, and
                    // rounded to the currency's price precision, away from zero. For example,
                    // 100.00 at 4.31255 gives 431.255, which becomes 431.26.
                    decimal kwotaNaPlatnoscInaCzekiemPrzelewem = (decimal)dok.Dane.KwotaDoZaplaty;

                    decimal? kurs = dok.Dane.KursWalutyDokumentu == null ? null : dok.Dane.KursWalutyDokumentu.Kurs;
                    if (kurs.HasValue)
                    {
                        kwotaNaPlatnoscInaCzekiemPrzelewem *= kurs.Value;
                    }

                    kwotaNaPlatnoscInaCzekiemPrzelewem = (decimal)decimal.Round(kwotaNaPlatnoscInaCzekiemPrzelewem, dok.Dane.Waluta.PrecyzjaCeny, MidpointRounding.AwayFromZero);

                    //jeśli to paragon i jest ustawiona zaliczka pasująca to chcemy ustawić kwotę na paragonie na kwotę zaliczki
                    if (preDokument.TypDokumentu == ETypDokumentu_HandloMag.Paragon)
                    {
                        if (preDokument.WartoscWplacona > 0)
                        {
                            kwotaNaPlatnoscInaCzekiemPrzelewem = ((dok as IDokumentSprzedazy).Dane as DokumentHandlowy).AspektZaliczki.Zaliczka;
                        }
                    }

                    // With IgnorujFormePlatnosci set, only the document's default payments are
                    // added.
                    if (!Ustawienia.IgnorujFormePlatnosci)
                    {
                        try
                        {
                            //forma płatności wskazana
                            if (Funkcje.IsNotEmpty(preDokument.RodzajPlatnosci))
                            {
                                // The form is matched by name, case-insensitive, among active
                                // forms only. The first match wins.
                                var plat = managerFormyPlatnosci.Dane.Wszystkie().Where(x => x.Nazwa.ToLower() == preDokument.RodzajPlatnosci.ToLower() && x.Aktywna).FirstOrDefault();
                                if (plat == null)
                                {
                                    //platformy subiekt tego wymaga
                                    if (preDokument.RodzajPlatnosci.ToLower() == "kredyt kupiecki" || preDokument.RodzajPlatnosci.ToLower() == "przelew")
                                    {
                                        // When the file gives no term, the creation date is used
                                        // as the due date.
                                        var termin = preDokument.TerminPlatnosci ?? preDokument.DataUtworzenia;
                                        var przelew = managerFormyPlatnosci.DaneDomyslne.Przelew;
                                        if (przelew != null)
                                        {
                                            // The payment is created with the converted amount.
                                            // Its first entry then gets the term, the header rate
                                            // (errors ignored) and KwotaDokumentu equal to the
                                            // unconverted amount due.
                                            var platnosci = platnosciNaDok.DodajPlatnoscOdroczona(przelew, kwotaNaPlatnoscInaCzekiemPrzelewem);
                                            platnosci.ElementAt(0).Termin = termin;

                                            if (dok.Dane.KursWalutyDokumentu != null)
                                            {
                                                try
                                                {
                                                    var kw = platnosci.ElementAt(0).KursWalutyDokumentu;
                                                    kw.Kurs = dok.Dane.KursWalutyDokumentu.Kurs;
                                                }
                                                catch (Exception) { }
                                            }

                                            platnosci.ElementAt(0).KwotaDokumentu = dok.Dane.KwotaDoZaplaty;
                                        }
                                        else
                                        {
                                            // When there is no default transfer form, the first
                                            // active deferred form whose lowercase name contains
                                            // "przelew" or "odroczony" is used.
                                            var odroczony = managerFormyPlatnosci.Dane.Wszystkie().Where(x =>
                                                x.Aktywna && x.TypPlatnosci.Odroczony == true && (x.Nazwa.ToLower().Contains("przelew") || x.Nazwa.ToLower().Contains("odroczony"))).FirstOrDefault();
                                            if (odroczony != null)
                                            {
                                                var platnosci = platnosciNaDok.DodajPlatnoscOdroczona(odroczony, kwotaNaPlatnoscInaCzekiemPrzelewem);

                                                platnosci.ElementAt(0).Termin = termin;

                                                if (dok.Dane.KursWalutyDokumentu != null)
                                                {
                                                    try
                                                    {
                                                        var kw = platnosci.ElementAt(0).KursWalutyDokumentu;
                                                        kw.Kurs = dok.Dane.KursWalutyDokumentu.Kurs;
                                                    }
                                                    catch (Exception) { }
                                                }

                                                platnosci.ElementAt(0).KwotaDokumentu = dok.Dane.KwotaDoZaplaty;
                                            }
                                            else
                                            {
                                                // No deferred form could be found at all, so the
                                                // whole document is aborted through the outer catch.
                                                throw new Exception("Nie istnieje forma płatności pozwalająca na przypisanie odroczonej płatności. Dodaj formę płatności typu odroczonego o nazwie zawierającej \"Przelew\" lub \"Odoczony\"");
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Any other unknown name is only logged, and the document
                                        // falls back to its default payments.
                                        Worker?.ReportProgress(0, new WiadomoscLoga("Nie znaleziono w nexo formy płatności o nazwie \"" + preDokument.RodzajPlatnosci + "\". Należy dodać go do słownika w Subiekcie", ERodzajInfo.Informacja));
                                        platnosciNaDok.DodajPlatnosciDomyslne();
                                    }
                                }
                                else
                                {
                                    if (plat != null)
                                    {
                                        //informacja, że forma płatności "gotówka","karta"
                                        if (plat.TypPlatnosci.Gotowkowy || plat.TypPlatnosci.Cesyjny)
                                        {
                                            var platnosci = platnosciNaDok.DodajPlatnoscNatychmiastowa(plat, kwotaNaPlatnoscInaCzekiemPrzelewem);


                                            if (dok.Dane.KursWalutyDokumentu != null)
                                            {
                                                try
                                                {
                                                    var kw = platnosci.KursWalutyDokumentu;
                                                    kw.Kurs = dok.Dane.KursWalutyDokumentu.Kurs;
                                                }
                                                catch (Exception) { }
                                            }

                                            platnosci.KwotaDokumentu = dok.Dane.KwotaDoZaplaty;


                                        }
                                        else
                                        {
                                            // Any other matched form creates a deferred payment.
                                            // The file's term is applied only when it is given,
                                            // otherwise the ERP default stays.
                                            var platnosci = platnosciNaDok.DodajPlatnoscOdroczona(plat, kwotaNaPlatnoscInaCzekiemPrzelewem);

                                            if (preDokument.TerminPlatnosci != null)
                                            {
                                                platnosci.ElementAt(0).Termin = preDokument.TerminPlatnosci.Value;
                                            }

                                            if (dok.Dane.KursWalutyDokumentu != null)
                                            {
                                                try
                                                {
                                                    var kw = platnosci.ElementAt(0).KursWalutyDokumentu;
                                                    kw.Kurs = dok.Dane.KursWalutyDokumentu.Kurs;
                                                }
                                                catch (Exception) { }
                                            }

                                            platnosci.ElementAt(0).KwotaDokumentu = dok.Dane.KwotaDoZaplaty;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // With no form named, a deferred payment on the default transfer
                                // form is created. The term, rate and KwotaDokumentu are set only
                                // when a term is given.
                                if (preDokument.TerminPlatnosci != null)
                                {
                                    var platnosci =
                                        platnosciNaDok.DodajPlatnoscOdroczona(managerFormyPlatnosci.DaneDomyslne.Przelew,
                                            kwotaNaPlatnoscInaCzekiemPrzelewem);

                                    platnosci.ElementAt(0).Termin = preDokument.TerminPlatnosci.Value;

                                    if (dok.Dane.KursWalutyDokumentu != null)
                                    {
                                        try
                                        {
                                            var kw = platnosci.ElementAt(0).KursWalutyDokumentu;
                                            kw.Kurs = dok.Dane.KursWalutyDokumentu.Kurs;
                                        }
                                        catch (Exception) { }
                                    }

                                    platnosci.ElementAt(0).KwotaDokumentu = dok.Dane.KwotaDoZaplaty;
                                }
                                else
                                {
                                    platnosciNaDok.DodajPlatnoscOdroczona(managerFormyPlatnosci.DaneDomyslne.Przelew,
                                        kwotaNaPlatnoscInaCzekiemPrzelewem);
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            // Every payment error is rewrapped with its original message and
                            // aborts the document.
                            throw new Exception("Błąd podczas ustawiania formy płatności: " + e.Message);
                        }
                    }
                    else
                    {
                        platnosciNaDok.DodajPlatnosciDomyslne();
                    }
                }
            }

            // Returns the same object that was passed in; it has been changed in place but not
            // saved.
            return dok;
        }
    }
}
