/*
 * Fills a freshly created nexo document, received as a dynamic object, from an imported EDocument
 * and returns that same object. Header data comes first: issuing unit, internal and external
 * numbers, cash-method VAT, split payment, the VAT transaction and OSS data, subtitle, category,
 * warehouse, and currency with its rate. Each item is then added either as a one-time service or
 * as a catalogue line, which gets a unit, VAT, prices, margin cost, a description and an optional
 * delivery code. After Przelicz the totals drive the payments, and shipping method and delivery
 * address are set last. Depending on the step and on Ustawienia flags, a problem is either logged
 * through Worker and skipped, or thrown as an exception that stops the document.
 */
using zenrilor.PreEncjeERP;
using erpLinker_EDI_XML;
using InsERT;
using InsERT.Moria.Dokumenty.Logistyka;
using InsERT.Moria.ModelDanych;
using InsERT.Mox.ObiektyBiznesowe;
using System;
using System.Linq;

namespace NexoHelper;

public static partial class NexoHelperCore
{
    /// <summary>
    /// dok is bound at run time, so it must expose Dane, Pozycje, Platnosci,
    /// ObslugaRozbiciaPozycji, Przelicz and ZwolnijNumer, and a missing member fails only when that
    /// step is reached. demo limits the document to the first three items. jednostkaOrganizacyjna
    /// and adresGlowny are optional, and a null jednostkaOrganizacyjna leaves MiejsceWprowadzenia
    /// unchanged.
    /// </summary>
    public static dynamic PrzygotujDokument(bool demo, dynamic dok, EDocument preDokument, Magazyn wybranyMagazyn, JednostkaOrganizacyjna jednostkaOrganizacyjna = null, AddressData adresGlowny = null)
    {
        if (jednostkaOrganizacyjna != null)
            dok.Dane.MiejsceWprowadzenia = jednostkaOrganizacyjna;

        // The source number is used only when the settings do not ignore it. After the assignment
        // the value is read back, and if nexo kept a different number the mismatch is thrown, so a
        // refused assignment and a silently changed one reach the same catch.
        if (Ustawienia.IgnorujNrDokumentu == false && preDokument.Number != null)
        {
            try
            {
                dok.Dane.NumerWewnetrzny.Numer = (int)preDokument.Number;
                if (dok.Dane.NumerWewnetrzny.Numer != (int)preDokument.Number)
                    throw new Exception("Numer niemożliwy do nadania");
            }
            catch (Exception ex)
            {
                // Releasing the number is best effort and its own failure is swallowed, so the
                // logged message is the original error. Whether preparation goes on with the
                // automatic number depends on NieImportujDokumentyGdyNumerOdrzucony.
                try { dok.ZwolnijNumer(); } catch { }
                Worker?.ReportProgress(0, new WiadomoscLoga("Subiekt nie zezwolił na ustawienie numeru \"" + preDokument.Number + "\": " + ex.Message, ERodzajInfo.Error));
                if (Ustawienia.NieImportujDokumentyGdyNumerOdrzucony)
                    throw new Exception("Nie można ustawić zadanego numeru dokumentu, a ustawiono przerwanie importu w takiej sytuacji. Import przerwany.");
            }
        }

        // Failures while setting the external number, the cash method and split payment are only
        // logged, and the document is still built.
        if (string.IsNullOrWhiteSpace(preDokument.NumberExternal) == false)
        {
            try
            {
                dok.Dane.NumerZewnetrzny = preDokument.NumberExternal;
            }
            catch (Exception ex)
            {
                Worker?.ReportProgress(0, new WiadomoscLoga("Błąd podczas ustawiania numeru zewnętrznego: " + ex.Message, ERodzajInfo.Error));
            }
        }

        if (preDokument.CashMethod == true)
        {
            try
            {
                // Cash-method VAT is switched on only when the document reports it as possible;
                // otherwise an error is logged and the flag is left as it was. A false or null
                // CashMethod skips this step entirely.
                if (dok.Dane.MozliwaMetodaKasowaVAT() == true)
                    dok.Dane.MetodaKasowa = true;
                else
                    Worker?.ReportProgress(0, new WiadomoscLoga("Dla tego typu dokumentu nie można ustawić metody kasowej", ERodzajInfo.Error));
            }
            catch (Exception ex)
            {
                Worker?.ReportProgress(0, new WiadomoscLoga("Błąd podczas ustawiania metody kasowej: " + ex.Message, ERodzajInfo.Error));
            }
        }

        if (preDokument.SplitPayment.HasValue)
        {
            try
            {
                // Only a present value is copied, so null keeps the document's default while true
                // or false overrides it.
                if (preDokument.SplitPayment == true)
                    dok.Dane.WymagaPodzielonejPlatnosci = true;
                else if (preDokument.SplitPayment == false)
                    dok.Dane.WymagaPodzielonejPlatnosci = false;
            }
            catch (Exception ex)
            {
                Worker?.ReportProgress(0, new WiadomoscLoga("Błąd podczas ustawiania podzielonej płatności: " + ex.Message, ERodzajInfo.Error));
            }
        }

        if (preDokument.VatTransactionType.HasValue)
        {
            try
            {
                // Unlike the steps above, a failure here aborts the whole preparation. A null
                // lookup result leaves the transaction unchanged and logs nothing.
                TransakcjaHandlowa th = GetTransakcjaHandlowa((EDocumentVatTransactionType)preDokument.VatTransactionType);
                if (th != null)
                    dok.Dane.TransakcjaHandlowa = th;
            }
            catch (Exception ex)
            {
                throw new Exception("Błąd podczas próby ustawienia transakcji handlowej VAT: " + ex.Message);
            }
        }

        // The OSS block runs when the source sets VAT_OSS, or when the transaction chosen above
        // already matches one of the two distance-selling transactions from transVatManager's
        // defaults.
        if (preDokument.VAT_OSS == true || dok.Dane.TransakcjaHandlowa?.Id == transVatManager.DaneDomyslne.WewnatrzWspolnotowaSprzedazTowarowNaOdlegloscWProcedurzeUproszczonej?.Id || dok.Dane.TransakcjaHandlowa?.Id == transVatManager.DaneDomyslne.WewnatrzWspolnotowaSprzedazTowarowNaOdlegloscPonizejLimitu?.Id)
        {
            try
            {
                // A below-limit transaction is kept, and anything else is switched to the
                // simplified-procedure one. Example: VAT_OSS true with a domestic transaction ends
                // with the simplified-procedure transaction.
                if (dok.Dane.TransakcjaHandlowa?.Id != transVatManager.DaneDomyslne.WewnatrzWspolnotowaSprzedazTowarowNaOdlegloscPonizejLimitu?.Id)
                    dok.Dane.TransakcjaHandlowa = transVatManager.DaneDomyslne.WewnatrzWspolnotowaSprzedazTowarowNaOdlegloscWProcedurzeUproszczonej;

                // Each country name is resolved through GetPanstwo. An unknown name throws, is
                // rewrapped below and aborts the document, while a blank name leaves the field as
                // it is.
                if (!string.IsNullOrWhiteSpace(preDokument.VAT_OSS_ShippingStartCountry))
                {
                    Panstwo pst = GetPanstwo(preDokument.VAT_OSS_ShippingStartCountry);
                    if (pst == null)
                        throw new Exception("Nie znaleziono w Subiekcie kraju rozpoczęcia o nazwie \"" + preDokument.VAT_OSS_ShippingStartCountry + "\"");
                    dok.Dane.InformacjaTransakcjiWSTO.PanstwoRozpoczeciaWysylki = pst;
                }

                if (!string.IsNullOrWhiteSpace(preDokument.VAT_OSS_ShippingDeliveryCountry))
                {
                    Panstwo pst = GetPanstwo(preDokument.VAT_OSS_ShippingDeliveryCountry);
                    if (pst == null)
                        throw new Exception("Nie znaleziono w Subiekcie kraju zakończenia dostawy o nazwie \"" + preDokument.VAT_OSS_ShippingDeliveryCountry + "\"");
                    dok.Dane.InformacjaTransakcjiWSTO.PanstwoKonsumenta = pst;
                }

                if (!string.IsNullOrWhiteSpace(preDokument.VAT_OSS_AdditionalInformation))
                    dok.Dane.InformacjaTransakcjiWSTO.DodatkoweInformacje = preDokument.VAT_OSS_AdditionalInformation;
            }
            catch (Exception ex)
            {
                throw new Exception("Błąd podczas próby ustawienia transakcji handlowej VAT OSS: " + ex.Message);
            }
        }

        if (string.IsNullOrWhiteSpace(preDokument.Subtitle) == false)
        {
            dok.Dane.Podtytul = preDokument.Subtitle;
        }

        // The category is matched by name with both sides lowercased, and the first match wins; a
        // miss is only logged. IsNullOrEmpty is used here, so a whitespace-only category is
        // searched as well.
        if (string.IsNullOrEmpty(preDokument.Category) == false)
        {
            KategoriaDokumentu kat = managerKategoriDok.Dane.Wszystkie().FirstOrDefault(x => x.Nazwa.ToLower() == preDokument.Category.ToLower());
            if (kat != null)
                dok.Dane.KategoriaDokumentu = kat;
            else
                Worker?.ReportProgress(0, new WiadomoscLoga("Nie znaleziono w Subiekcie kategorii dokumentu \"" + preDokument.Category + "\"", ERodzajInfo.Error));
        }

        // The warehouse is set on the header before any item is added, and each catalogue line's
        // warehouse is later compared against it.
        dok.Dane.Magazyn = wybranyMagazyn;

        // PLN, written as pln or zł in any case and with surrounding spaces allowed, keeps the
        // document's default currency. Any other non-blank code must match a currency symbol,
        // compared trimmed and lowercased, or the whole preparation fails.
        if (string.IsNullOrWhiteSpace(preDokument.Currency) == false && preDokument.Currency.ToLower().Trim() != "pln" && preDokument.Currency.ToLower().Trim() != "zł")
        {
            Waluta wlt = managerWalut.Dane.Wszystkie().Where(w => w.Symbol.ToLower().Trim() == preDokument.Currency.ToLower().Trim()).FirstOrDefault();
            if (wlt != null)
            {
                dok.Dane.Waluta = wlt;
                try
                {
                    // A rate of null, 0 or 1 keeps the rate nexo assigned. Any other value goes to
                    // the document rate and, when one exists, to the VAT rate; for example, 4.35
                    // on a EUR document sets both rates to 4.35.
                    if (preDokument.CurrencyExchangeRate != null && preDokument.CurrencyExchangeRate != 0 && preDokument.CurrencyExchangeRate != 1)
                    {
                        if (dok.Dane.KursWalutyDokumentu != null)
                            dok.Dane.KursWalutyDokumentu.Kurs = (decimal)preDokument.CurrencyExchangeRate;
                        if (dok.Dane.KursWalutyVat != null) // dla Vat o ile ustawiony
                            dok.Dane.KursWalutyVat.Kurs = (decimal)preDokument.CurrencyExchangeRate;
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("Błąd podczas ustawiania kursu waluty: " + ex.Message);
                }
            }
            else
                throw new Exception("Nie znaleziono waluty w Subiekcie o symbolu \"" + preDokument.Currency + "\"");
        }

        // Passed by reference to UstawJmPozycji, which can raise it. It is checked only after the
        // loop, so every item is tried before the document fails.
        bool blednaJM = false;
        for (int i = 0; i < preDokument.Items.Count; i++)
        {
            // ReportProgress gets -1 here, while the message carries i + 1 and the item count, for
            // example 3 and 10 for the third of ten items.
            Worker?.ReportProgress(-1, new WiadomoscLoga(i + 1, preDokument.Items.Count, "Nanoszenie pozycji"));
            // Cancellation is checked once per item, so a pending stop takes effect before the
            // next line is added.
            if (Worker?.CancellationPending == true)
                throw new Exception("Zatrzymano przez użytkownika");
            // In demo mode only indexes 0 to 2 are added. Every later item is logged with a
            // percentage from Funkcje.LiczProcent and skipped, so a ten-item file yields three
            // lines.
            if (demo == true && i > 2)
            {
                Worker?.ReportProgress(Funkcje.LiczProcent(i, preDokument.Items.Count), new WiadomoscLoga("Wersja testowa - pominięto dodawanie pozycji na dokument [" + preDokument.Items[i].SKU + " - " + preDokument.Items[i].Name + "]", ERodzajInfo.Info));
                continue;
            }
            Asortyment asortyment = null;
            try
            {
                asortyment = ZnajdzTowar(preDokument.Items[i]);
            }
            catch (Exception ex)
            {
                throw new Exception("Błąd podczas wyszukiwania asortymentu: " + ex.Message);
            }
            // A line becomes a one-time service when the source marks it as one, or when no
            // article was found and the settings choose one-time services for unknown items. Any
            // other missing article reaches the final else and throws.
            if (preDokument.Items[i].IsOneTimeService == true || (asortyment == null && Ustawienia.RodzajAsor == ERodzajAsor.UslugaJednorazowa))
            {
                PozycjaDokumentu novaPozycja = null;

                // A blank name cannot be added, so the exception names the 1-based item number.
                string nazwaUslugi = PobierzNazweDlaUslugiJednorazowej(preDokument.Items[i]);
                if (string.IsNullOrWhiteSpace(nazwaUslugi))
                    throw new Exception("Nie można dodać usługi jednorazowej bez nazwy. Uzupełnij nazwę usługi jednorazowej (lub podaj nazwę w danych towaru) dla pozycji: " + (i + 1));

                string jakaJM = null;
                if (string.IsNullOrWhiteSpace(preDokument.Items[i].UnitOfMeasure) == false)
                    jakaJM = preDokument.Items[i].UnitOfMeasure;

                string description = null;
                if (string.IsNullOrWhiteSpace(preDokument.Items[i].Description) == false)
                    description = preDokument.Items[i].Description;

                // The overload depends on which optional values exist: unit and description, unit
                // alone, or neither. A description without a unit is not passed here, but it is
                // still written to Opis below.
                if (string.IsNullOrWhiteSpace(jakaJM) == false && string.IsNullOrWhiteSpace(description) == false)
                    novaPozycja = dok.Pozycje.DodajUslugeJednorazowa(nazwaUslugi, preDokument.Items[i].Quantity, jakaJM, description);
                else if (string.IsNullOrWhiteSpace(jakaJM) == false)
                    novaPozycja = dok.Pozycje.DodajUslugeJednorazowa(nazwaUslugi, preDokument.Items[i].Quantity, jakaJM);
                else
                    novaPozycja = dok.Pozycje.DodajUslugeJednorazowa(nazwaUslugi, preDokument.Items[i].Quantity);

                // VAT, then description, prices and margin cost are applied in this order. The
                // source quantity is used unrounded for services, unlike catalogue lines.
                UstawStawkeVAT(preDokument, i, novaPozycja);

                if (string.IsNullOrWhiteSpace(preDokument.Items[i].Description) == false)
                    novaPozycja.Opis = preDokument.Items[i].Description;

                UstawCenyPozycji(preDokument, i, novaPozycja, preDokument.Items[i].Quantity);

                // The last argument is the service name, where catalogue lines pass the article
                // symbol instead.
                UstawKosztDlaMarzy(novaPozycja, preDokument.Items[i].UnitPurchaseCost, preDokument.Items[i].Quantity, preDokument.Type == EDocumentType.InvoiceMargin, nazwaUslugi);
            }
            else if (asortyment != null)
            {
                PozycjaDokumentu novaPozycja = null;
                // UstawJmPozycji is expected to create the line with a matching unit and hand it
                // back through novaPozycja. If it leaves the line null, the rest of this item is
                // skipped.
                UstawJmPozycji(
                    dok,
                    preDokument,
                    ref blednaJM,
                    i,
                    asortyment,
                    ref novaPozycja
                    );
                if (novaPozycja != null)
                {
                    // The source quantity is rounded to the unit's precision, with halves rounded
                    // away from zero: 2.345 at precision 2 becomes 2.35, and 1.5 at precision 0
                    // becomes 2. This rounded value feeds prices, margin cost and delivery splits.
                    decimal wymaganaIlosc = decimal.Round(preDokument.Items[i].Quantity, (int)novaPozycja.JednostkaMiaryAs.Precyzja, MidpointRounding.AwayFromZero);
                    // When nexo placed the line in another warehouse, it is moved to the selected
                    // one, with a failed move ignored. The rounded quantity is written again only
                    // in this case.
                    if (novaPozycja.MagazynId != wybranyMagazyn.Id)
                    {
                        try { novaPozycja.Magazyn = wybranyMagazyn; } catch (Exception) { }
                        novaPozycja.Ilosc = wymaganaIlosc;
                    }

                    UstawStawkeVAT(preDokument, i, novaPozycja);

                    try
                    {
                        // Price errors get a prefix and abort the whole document.
                        UstawCenyPozycji(preDokument, i, novaPozycja, wymaganaIlosc);
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("Błąd podczas nanoszenia cen: " + ex.Message);
                    }

                    UstawKosztDlaMarzy(novaPozycja, preDokument.Items[i].UnitPurchaseCost, wymaganaIlosc, preDokument.Type == EDocumentType.InvoiceMargin, asortyment.Symbol);

                    if (string.IsNullOrWhiteSpace(preDokument.Items[i].Description) == false)
                        novaPozycja.Opis = preDokument.Items[i].Description;

                    // A serial number is used as a delivery code. Receiving document types record
                    // a new delivery on the line, and issuing types pick an existing one; any
                    // other type ignores the serial number.
                    if (string.IsNullOrWhiteSpace(preDokument.Items[i].SerialNumber) == false)
                    {
                        if (preDokument.Type == EDocumentType.PurchaseInvoice || preDokument.Type == EDocumentType.DispatchNote || preDokument.Type == EDocumentType.IssueDocument)
                        {
                            IRozbiciePozycjiPrzyjeciowe rozbPrzyjeciowe = null;
                            try
                            {
                                // The receiving split is taken to have at least one entry, because
                                // First throws on an empty one. The first entry receives the whole
                                // rounded quantity together with the code, description and expiry
                                // date.
                                rozbPrzyjeciowe = (IRozbiciePozycjiPrzyjeciowe)dok.ObslugaRozbiciaPozycji.RozpocznijRozbiciePrzyjeciowe(novaPozycja);
                                var pozycjaRozbicia = rozbPrzyjeciowe.Pozycje.First();
                                pozycjaRozbicia.Ilosc = wymaganaIlosc;
                                pozycjaRozbicia.KodDostawy = preDokument.Items[i].SerialNumber;
                                pozycjaRozbicia.OpisDostawy = preDokument.Items[i].SeriesDescription;
                                pozycjaRozbicia.TerminWaznosci = preDokument.Items[i].ExpirationDate;
                                rozbPrzyjeciowe.ZakonczRozbicie();
                                // continue still runs the finally block. If any step above fails,
                                // the error is logged and the line stays without a delivery code.
                                continue;
                            }
                            catch (Exception ex)
                            {
                                Worker?.ReportProgress(0, new WiadomoscLoga("[" + novaPozycja.AsortymentWybrany?.Symbol + "] błąd dodawania kodu dostawy: " + ex.Message, ERodzajInfo.Error));
                            }
                            finally
                            {
                                // Whether the try succeeded or failed, the split is ended and
                                // disposed with errors swallowed, and then the variable is
                                // cleared.
                                if (rozbPrzyjeciowe != null)
                                {
                                    try { rozbPrzyjeciowe.ZakonczRozbicie(); } catch { }
                                    try { ((IDisposable)rozbPrzyjeciowe).Dispose(); } catch { }
                                    rozbPrzyjeciowe = null;
                                }
                            }
                        }
                        else if (preDokument.Type == EDocumentType.Invoice || preDokument.Type == EDocumentType.InvoiceMargin || preDokument.Type == EDocumentType.Order || preDokument.Type == EDocumentType.Proforma || preDokument.Type == EDocumentType.Receipt || preDokument.Type == EDocumentType.DocumentOPZ || preDokument.Type == EDocumentType.InternalIssueDocument)
                        {
                            IRozbiciePozycjiRozchodowe rozbRozchodowe = null;
                            try
                            {
                                rozbRozchodowe = (IRozbiciePozycjiRozchodowe)dok.ObslugaRozbiciaPozycji.RozpocznijRozbicieRozchodowe(novaPozycja);
                                // Only an entry whose delivery code equals the serial number
                                // exactly is used. If there is none, an exception is thrown, which
                                // is then logged by the catch below rather than stopping the
                                // import.
                                var poz = rozbRozchodowe.Pozycje.FirstOrDefault(x => x.KodDostawy == preDokument.Items[i].SerialNumber);
                                if (poz != null)
                                {
                                    // All entries are zeroed first, so the whole quantity lands on
                                    // the matched one. For example, with code A holding 5, code B
                                    // holding 3, B matched and 4 required, the result is A 0 and B
                                    // 4.
                                    foreach (var p in rozbRozchodowe.Pozycje)
                                        p.Ilosc = 0; // dla pewności ustawienie wszystkim na 0, by wymagana ilość została przydzielona tylko do tej jednej
                                    poz.Ilosc = wymaganaIlosc;
                                    rozbRozchodowe.ZakonczRozbicie();
                                }
                                else
                                    throw new Exception("Nie znaleziono wolnej dyspozycji o kodzie dostawy \"" + preDokument.Items[i].SerialNumber + "\"");
                                continue;
                            }
                            catch (Exception ex)
                            {
                                Worker?.ReportProgress(0, new WiadomoscLoga("[" + novaPozycja.AsortymentWybrany?.Symbol + "] błąd dodawania kodu dostawy: " + ex.Message, ERodzajInfo.Error));
                            }
                            finally
                            {
                                if (rozbRozchodowe != null)
                                {
                                    try { rozbRozchodowe.ZakonczRozbicie(); } catch { }
                                    try { ((IDisposable)rozbRozchodowe).Dispose(); } catch { }
                                    rozbRozchodowe = null;
                                }
                            }
                        }
                    }
                }
            }
            else
                throw new Exception("Błąd podczas nanoszenia pozycji [" + preDokument.Items[i].SKU + " - " + preDokument.Items[i].Name + "] na dokument: nie znaleziono w bazie towaru");
        }
        // Any unit mismatch fails the whole document, even when other lines were added
        // successfully.
        if (blednaJM == true)
        {
            throw new Exception("Towar(y) w nexo mają inne jednostki miar niż te w pliku. Należy je dodać do nexo lub ustawić ich mapowanie w importerze lub włączyć ich ignorowanie.");
        }

        // Recalculation comes before payments because payments are built from KwotaDoZaplaty.
        dok.Przelicz();

        if (string.IsNullOrWhiteSpace(preDokument.Description) == false)
            dok.Dane.Uwagi = preDokument.Description;

        // Payments are set only for document types that CzyTypDokMaPlatnosci accepts, and only
        // when Platnosci implements IPlatnosciNaDokumencie; otherwise the step is silently
        // skipped.
        if (CzyTypDokMaPlatnosci((EDocumentType)preDokument.Type))
        {
            IPlatnosciNaDokumencie plats = dok.Platnosci as IPlatnosciNaDokumencie;
            if (plats != null)
            {
                // When a document rate exists, the amount due is multiplied by it and rounded to
                // the currency's price precision with halves away from zero. For example, 100.00
                // at rate 4.3215 with precision 2 gives 432.15. Each created payment then has
                // KwotaDokumentu set to the unconverted KwotaDoZaplaty.
                decimal kwotaDoZaplaty = dok.Dane.KwotaDoZaplaty;
                decimal? kurs = dok.Dane.KursWalutyDokumentu?.Kurs;
                if (kurs != null)
                    kwotaDoZaplaty *= (decimal)kurs;
                kwotaDoZaplaty = Math.Round(kwotaDoZaplaty, dok.Dane.Waluta.PrecyzjaCeny, MidpointRounding.AwayFromZero);
                
                // When this setting is on, nexo's default payments are added instead of anything
                // from the file.
                if (Ustawienia.IgnorujFormePlatnosci == false)
                {
                    try
                    {
                        if (Funkcje.IsNotEmpty(preDokument.PaymentTypeName))
                        {
                            // The payment method is matched by lowercased name among active
                            // methods only.
                            FormaPlatnosci fp = managerFormyPlatnosci.Dane.Wszystkie().Where(x => x.Nazwa.ToLower() == preDokument.PaymentTypeName.ToLower() && x.Aktywna == true).FirstOrDefault();
                            if (fp == null)
                            {
                                // próba użycia wbudowanych form płatności
                                if (preDokument.PaymentTypeName.ToLower() == "kredyt kupiecki" || preDokument.PaymentTypeName.ToLower() == "przelew")
                                {
                                    // The due date falls back to the creation date. If both are
                                    // null, the cast throws, and the error is rewrapped by the
                                    // outer catch.
                                    DateTime termin = (DateTime)(preDokument.PaymentDueDateField != null ? preDokument.PaymentDueDateField : preDokument.CreationDateField);
                                    // The built-in transfer method is preferred. Without it, the
                                    // first active deferred method whose lowercased name contains
                                    // przelew or odroczony is used, and if none exists the import
                                    // fails.
                                    if (managerFormyPlatnosci.DaneDomyslne.Przelew != null)
                                    {
                                        var odroczona_przelew = plats.DodajPlatnoscOdroczona(managerFormyPlatnosci.DaneDomyslne.Przelew, kwotaDoZaplaty);
                                        // DodajPlatnoscOdroczona returns a sequence, and only its
                                        // first element gets the due date, the rate and the
                                        // document-currency amount.
                                        odroczona_przelew.ElementAt(0).Termin = termin;
                                        if (dok.Dane.KursWalutyDokumentu != null)
                                        {
                                            try { odroczona_przelew.ElementAt(0).KursWalutyDokumentu.Kurs = (decimal)dok.Dane.KursWalutyDokumentu.Kurs; }
                                            catch (Exception) { }
                                        }
                                        odroczona_przelew.ElementAt(0).KwotaDokumentu = dok.Dane.KwotaDoZaplaty;
                                    }
                                    else
                                    {
                                        FormaPlatnosci fpautom = managerFormyPlatnosci.Dane.Wszystkie().Where(x => x.Aktywna == true && x.TypPlatnosci.Odroczony == true && (x.Nazwa.ToLower().Contains("przelew") || x.Nazwa.ToLower().Contains("odroczony"))).FirstOrDefault();
                                        if (fpautom != null)
                                        {
                                            var odroczona = plats.DodajPlatnoscOdroczona(fpautom, kwotaDoZaplaty);
                                            odroczona.ElementAt(0).Termin = termin;
                                            if (dok.Dane.KursWalutyDokumentu != null)
                                            {
                                                try { odroczona.ElementAt(0).KursWalutyDokumentu.Kurs = (decimal)dok.Dane.KursWalutyDokumentu.Kurs; }
                                                catch (Exception) { }
                                            }
                                            odroczona.ElementAt(0).KwotaDokumentu = dok.Dane.KwotaDoZaplaty;
                                        }
                                        else
                                            throw new Exception("Nie istnieje forma płatności pozwalająca na przypisanie odroczonej płatności. Dodaj formę płatności typu odroczonego o nazwie zawierającej \"Przelew\" lub \"Odoczony\"");
                                    }
                                }
                                else
                                {
                                    // A name that matches nothing and is neither of the two
                                    // built-ins is logged, and default payments are added instead
                                    // of failing.
                                    Worker?.ReportProgress(0, new WiadomoscLoga("Nie znaleziono w nexo formy płatności o nazwie \"" + preDokument.PaymentTypeName + "\". Należy dodać go do słownika w Subiekcie", ERodzajInfo.Error));
                                    plats.DodajPlatnosciDomyslne();
                                }
                            }
                            else
                            {
                                // Methods whose TypPlatnosci is Gotowkowy or Cesyjny produce an
                                // immediate payment with no due date. Any other method is
                                // deferred, and its due date is set only when the file supplies
                                // one.
                                if (fp.TypPlatnosci.Gotowkowy == true || fp.TypPlatnosci.Cesyjny == true)
                                {
                                    var natychmiast = plats.DodajPlatnoscNatychmiastowa(fp, kwotaDoZaplaty);
                                    if (dok.Dane.KursWalutyDokumentu != null)
                                    {
                                        try { natychmiast.KursWalutyDokumentu.Kurs = (decimal)dok.Dane.KursWalutyDokumentu.Kurs; }
                                        catch (Exception) { }
                                    }
                                    natychmiast.KwotaDokumentu = dok.Dane.KwotaDoZaplaty;
                                }
                                else
                                {
                                    var odroczona = plats.DodajPlatnoscOdroczona(fp, kwotaDoZaplaty);
                                    if (preDokument.PaymentDueDateField != null)
                                    {
                                        odroczona.ElementAt(0).Termin = (DateTime)preDokument.PaymentDueDateField;
                                    }
                                    if (dok.Dane.KursWalutyDokumentu != null)
                                    {
                                        try { odroczona.ElementAt(0).KursWalutyDokumentu.Kurs = (decimal)dok.Dane.KursWalutyDokumentu.Kurs; }
                                        catch (Exception) { }
                                    }
                                    odroczona.ElementAt(0).KwotaDokumentu = dok.Dane.KwotaDoZaplaty;
                                }
                            }
                        }
                        else
                        {
                            // Without a payment name, a deferred payment using
                            // DaneDomyslne.Przelew is added. Its due date, rate and amount are
                            // adjusted only when the file gives a due date; otherwise nexo's
                            // values stay.
                            if (preDokument.PaymentDueDateField != null)
                            {
                                var odroczona_przelew = plats.DodajPlatnoscOdroczona(managerFormyPlatnosci.DaneDomyslne.Przelew, kwotaDoZaplaty);
                                odroczona_przelew.ElementAt(0).Termin = (DateTime)preDokument.PaymentDueDateField;
                                if (dok.Dane.KursWalutyDokumentu != null)
                                {
                                    try { odroczona_przelew.ElementAt(0).KursWalutyDokumentu.Kurs = (decimal)dok.Dane.KursWalutyDokumentu.Kurs; }
                                    catch (Exception) { }
                                }
                                odroczona_przelew.ElementAt(0).KwotaDokumentu = dok.Dane.KwotaDoZaplaty;
                            }
                            else
                                plats.DodajPlatnoscOdroczona(managerFormyPlatnosci.DaneDomyslne.Przelew, kwotaDoZaplaty);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any failure while building payments aborts the document, with a prefix
                        // added to the message.
                        throw new Exception("Błąd podczas ustawiania formy płatności: " + ex.Message);
                    }
                }
                else
                    plats.DodajPlatnosciDomyslne();
            }
        }

        // Shipping is set only for types that pass CzyTypDokMaSposobDostawy. The carrier comes
        // from Shipping.Carrier, or else from the SKU of the first shipping-cost item.
        if (CzyTypDokMaSposobDostawy((EDocumentType)preDokument.Type))
        {
            try
            {
                string szukanySposobDostawy = null;
                if (string.IsNullOrWhiteSpace(preDokument.Shipping?.Carrier) == false)
                    szukanySposobDostawy = preDokument.Shipping?.Carrier;
                if (string.IsNullOrWhiteSpace(szukanySposobDostawy))
                {
                    var di = preDokument.Items.FirstOrDefault(x => x.Type == EDocumentItemType.ShippingCosts);
                    if (di != null)
                    {
                        if (string.IsNullOrWhiteSpace(di.SKU) == false)
                            szukanySposobDostawy = di.SKU;
                    }
                }
                if (string.IsNullOrWhiteSpace(szukanySposobDostawy) == false)
                {
                    szukanySposobDostawy = szukanySposobDostawy.Trim();
                    // A delivery method matches on its trimmed, lowercased name or operator, and
                    // the first match wins. The tracking number is written only when a method is
                    // found.
                    SposobDostawy sd = sposobyDostawManager.Dane.Wszystkie().Where(x => x.Nazwa.ToLower().Trim() == szukanySposobDostawy.ToLower() || x.Operator.Trim().ToLower() == szukanySposobDostawy.ToLower()).FirstOrDefault();
                    if (sd != null)
                    {
                        dok.Dane.SposobDostawy = sd;
                        if (string.IsNullOrWhiteSpace(preDokument.Shipping?.TrackingCode) == false)
                            dok.Dane.NumerPrzesylki = preDokument.Shipping.TrackingCode;
                    }
                    else
                        Worker?.ReportProgress(0, new WiadomoscLoga("Nie ustawiono sposobu dostawy na dokumencie, ponieważ nie istnieje taki o nazwie \"" + szukanySposobDostawy + "\". Należy dodać go do słownika w Subiekcie", ERodzajInfo.Error));
                }
            }
            catch (Exception ex)
            {
                // Shipping errors are only logged, so preparation continues without a delivery
                // method.
                Worker?.ReportProgress(0, new WiadomoscLoga("Błąd podczas ustawiania sposobu dostawy [" + preDokument.Shipping?.Carrier?.Trim() + "]: " + ex.Message, ERodzajInfo.Error));
            }
            // The delivery address is applied whenever it is present and not empty, whether or not
            // a method was found, with adresGlowny passed on to UstawMiejsceDostawy.
            if (preDokument.DeliveryAddress?.IsEmpty() == false)
                UstawMiejsceDostawy(dok, preDokument.DeliveryAddress, adresGlowny);
        }

        // The same dynamic object that came in is returned, now filled; nothing here saves it.
        return dok;
    }
}
