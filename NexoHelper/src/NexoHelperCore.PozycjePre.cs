/*
 * Fills one document position from row i of a PreDokument read from an import file. UstawJmPozycji
 * creates the position in the matching unit of measure with a rounded quantity and hands it back
 * through its ref parameter. UstawStawkeVAT chooses the VAT rate, and UstawCenyPozycji writes the
 * discount type, unit prices and line values onto that position. If the unit cannot be found,
 * UstawJmPozycji only sets bladJednostek and returns without adding anything. The global
 * Ustawienia settings decide the discount type and whether file units are ignored, and VAT rates
 * are looked up through the shared managerVat.
 */
using System;
using System.Globalization;
using System.Linq;
using zenrilor.PreEncjeERP;
using InsERT.Moria.ModelDanych;

namespace NexoHelper
{
    public static partial class NexoHelperCore
    {
        /// <summary>
        /// A price or net line value from the row is applied only when it is non-null and greater
        /// than -1, so -1 marks it absent while 0 is accepted. The gross line value must be above
        /// 0. Prices are written first and the line values last, and ilosc is the quantity the
        /// position must end up with.
        /// </summary>
        private static void UstawCenyPozycji(PreDokument preDokument, int i, PozycjaDokumentu poz, decimal ilosc)
        {
            // ustaw rodzaj rabatu
            if (Ustawienia.RodzajRabatu == ERodzajRabatu.ProcentowyOdCeny)
                poz.Cena.RodzajRabatu = InsERT.Moria.Sfera.TRodzajRabatu.ProcentowyOdCeny;
            else if (Ustawienia.RodzajRabatu == ERodzajRabatu.ProcentowyOdWartosci)
                poz.Cena.RodzajRabatu = InsERT.Moria.Sfera.TRodzajRabatu.ProcentowyOdWartosci;
            else if (Ustawienia.RodzajRabatu == ERodzajRabatu.KwotowyOdCeny)
                poz.Cena.RodzajRabatu = InsERT.Moria.Sfera.TRodzajRabatu.KwotowyOdCeny;
            else if (Ustawienia.RodzajRabatu == ERodzajRabatu.KwotowyOdWartosci)
                poz.Cena.RodzajRabatu = InsERT.Moria.Sfera.TRodzajRabatu.KwotowyOdWartosci;

            // ustawia ceny netto i brutto, przed rabatem i po rabacie
            if (preDokument.Produkty[i].CenaNettoPrzedRabatem != null && preDokument.Produkty[i].CenaNettoPrzedRabatem > -1)
                poz.Cena.NettoPrzedRabatem = (decimal)preDokument.Produkty[i].CenaNettoPrzedRabatem;
            if (preDokument.Produkty[i].CenaBruttoPrzedRabatem != null && preDokument.Produkty[i].CenaBruttoPrzedRabatem > -1)
                poz.Cena.BruttoPrzedRabatem = (decimal)preDokument.Produkty[i].CenaBruttoPrzedRabatem;

            if (preDokument.Produkty[i].CenaNettoPoRabacie != null && preDokument.Produkty[i].CenaNettoPoRabacie > -1)
            {
                // When the row gives only an after-discount net price, it is copied into the
                // before-discount price too. For example, a lone CenaNettoPoRabacie of 10 gives 10
                // before and 10 after, i.e. no discount.
                if (poz.Cena.NettoPrzedRabatem == 0)
                    poz.Cena.NettoPrzedRabatem = (decimal)preDokument.Produkty[i].CenaNettoPoRabacie;
                poz.Cena.NettoPoRabacie = (decimal)preDokument.Produkty[i].CenaNettoPoRabacie;
            }

            if (preDokument.Produkty[i].CenaBruttoPoRabacie != null && preDokument.Produkty[i].CenaBruttoPoRabacie > -1)
            {
                // Same fill-in rule for gross prices when the before-discount gross is still 0.
                if (poz.Cena.BruttoPrzedRabatem == 0)
                    poz.Cena.BruttoPrzedRabatem = (decimal)preDokument.Produkty[i].CenaBruttoPoRabacie;
                poz.Cena.BruttoPoRabacie = (decimal)preDokument.Produkty[i].CenaBruttoPoRabacie;
            }

            decimal? wartoscPozycjiNettoZRabatem = preDokument.Produkty[i].WartoscCalejPozycjiNettoZRabatem;
            // A zero or negative discounted line value is replaced by the undiscounted line value
            // when that one is positive. For example, discounted 0 and undiscounted 120 makes 120
            // the value used.
            if (wartoscPozycjiNettoZRabatem != null && wartoscPozycjiNettoZRabatem <= 0 && preDokument.Produkty[i].WartoscCalejPozycjiNetto > 0)
                wartoscPozycjiNettoZRabatem = preDokument.Produkty[i].WartoscCalejPozycjiNetto;
            if (wartoscPozycjiNettoZRabatem != null && (wartoscPozycjiNettoZRabatem > -1)) // jeżeli wartość dokumentu jest podana
            {
                // The unit price is derived by dividing the line value by ilosc: 100 over a
                // quantity of 4 sets a net after-discount price of 25. An ilosc of 0 makes this
                // decimal division throw DivideByZeroException.
                if (poz.Cena.NettoPrzedRabatem <= 0) // ale nie ma cen netto ustawionych to je sztucznie ustawi
                    poz.Cena.NettoPoRabacie = (decimal)wartoscPozycjiNettoZRabatem / ilosc; // ceny dla ilości = 1 żeby wartość pozycji zmieściła się na dokumencie
                if (poz.Wartosc.NettoPoRabacie != wartoscPozycjiNettoZRabatem)
                    poz.Wartosc.NettoPoRabacie = (decimal)wartoscPozycjiNettoZRabatem;
            }

            decimal? wartoscPozycjiBruttoZRabatem = preDokument.Produkty[i].WartoscCalejPozycjiBruttoZRabatem;
            // Same substitution as for net: a non-positive discounted gross value falls back to a
            // positive undiscounted gross value.
            if (wartoscPozycjiBruttoZRabatem != null && wartoscPozycjiBruttoZRabatem <= 0 && preDokument.Produkty[i].WartoscCalejPozycjiBrutto > 0)
                wartoscPozycjiBruttoZRabatem = preDokument.Produkty[i].WartoscCalejPozycjiBrutto;
            // Unlike the net block, this one needs a value strictly above 0, so a gross line value
            // of 0 is ignored.
            if (wartoscPozycjiBruttoZRabatem != null && wartoscPozycjiBruttoZRabatem > 0) // jeżeli ceny po rabacie wartość dokumentu jest podana
            {
                // The quantity is forced back to ilosc both before and after the gross
                // before-discount write. This means the final gross after-discount value is
                // written while the position holds the requested quantity.
                if (poz.Ilosc != ilosc) // ilość nie zmieniona
                    poz.Ilosc = ilosc;
                if (poz.Wartosc.BruttoPrzedRabatem <= 0) // ale nie ma cen brutto ustawionych to je sztucznie ustawi
                    poz.Wartosc.BruttoPrzedRabatem = (decimal)wartoscPozycjiBruttoZRabatem;
                if (poz.Ilosc != ilosc) // ilość nie zmieniona
                    poz.Ilosc = ilosc;
                if (poz.Wartosc.BruttoPoRabacie != wartoscPozycjiBruttoZRabatem)
                    poz.Wartosc.BruttoPoRabacie = (decimal)wartoscPozycjiBruttoZRabatem;
            }
        }

        /// <summary>
        /// Adds the position through dok's dynamic Pozycje.Dodaj, which is bound at run time, and
        /// returns the new position through ref poz. The unit text comes from the row's JM, or from
        /// its Towar's JM when the row's is empty. Ustawienia.IgnorujJm discards it so the
        /// assortment's base unit is used instead.
        /// </summary>
        private static void UstawJmPozycji(dynamic dok, PreDokument preDokument, ref bool bladJednostek, int i, Asortyment asor, ref PozycjaDokumentu poz)
        {
            string jmPlik = preDokument.Produkty[i].JM.IsNotEmpty() ? preDokument.Produkty[i].JM : preDokument.Produkty[i].Towar.JM;
            if (Ustawienia.IgnorujJm)
                jmPlik = null;
            if (jmPlik.IsNotEmpty())
            {
                // The unit's symbol or name is compared lower-cased against the trimmed file
                // value. The alias search that follows compares lower-cased but untrimmed text, so
                // " szt" can match a symbol "szt" here but not an alias "szt".
                JednostkaMiaryAsortymentu jm = asor.JednostkiMiar.Where(x => x.JednostkaMiary.Symbol.ToLower() == jmPlik.ToLower().Trim() || x.JednostkaMiary.Nazwa.ToLower() == jmPlik.ToLower().Trim()).FirstOrDefault();
                if (jm is null)
                    jm = asor.JednostkiMiar.Where(x => x.JednostkaMiary.Aliasy.Any(a => a.Alias.ToLower() == jmPlik.ToLower())).FirstOrDefault();

                // With no match, bladJednostek is set for the caller, an error is logged through
                // Worker when one exists, and the method returns with poz unchanged and no
                // position added.
                if (jm is null)
                {
                    bladJednostek = true;
                    Worker?.ReportProgress(0, new WiadomoscLoga($@"Błąd podczas dodawania pozycji [{asor.Symbol}] na dokument: asortyment nie posiada jednostki miary ""{jmPlik}"". Należy ją zdefiniować w Subiekcie dla tego asortymentu.", ERodzajInfo.Blad));
                    return;
                }

                // The quantity is rounded to the unit's Precyzja decimal places, with halves away
                // from zero: 2.345 with precision 2 becomes 2.35. Precyzja.Value throws
                // InvalidOperationException if the unit has no precision.
                var iloscDoWpisania = Math.Round(preDokument.Produkty[i].Ilosc, jm.Precyzja.Value, MidpointRounding.AwayFromZero);
                poz = dok.Pozycje.Dodaj(asor, iloscDoWpisania, jm);
            }
            else
            {
                // With no file unit, the same rounding uses the precision of the assortment's base
                // unit, and the position is added in that unit.
                var iloscDoWpisania = Math.Round(preDokument.Produkty[i].Ilosc, asor.PodstawowaJednostkaMiaryAsortymentu.Precyzja.Value, MidpointRounding.AwayFromZero);
                poz = dok.Pozycje.Dodaj(asor, iloscDoWpisania, asor.PodstawowaJednostkaMiaryAsortymentu);
            }
        }

        /// <summary>
        /// Resolves the VAT rate in stages. It first looks up VatSymbol by symbol or name. If that
        /// fails and the row has no Vat number, it parses a number out of VatSymbol. Finally it
        /// looks up the row's Vat number. Any rate that is sought but not found throws. A row with
        /// neither a non-blank symbol nor a Vat value leaves the position's rate as it was.
        /// </summary>
        private static void UstawStawkeVAT(PreDokument preDokument, int i, PozycjaDokumentu poz)
        {
            StawkaVat stawka = null;
            if (!String.IsNullOrWhiteSpace(preDokument.Produkty[i].VatSymbol)) // jeżeli taki symbol podany to szukamy w Subiekcie jego
            {
                var stawkaStr = preDokument.Produkty[i].VatSymbol.ToLower();
                stawka = managerVat.Dane.Wszystkie()
                    .Where(x => x.Symbol.ToLower() == stawkaStr || x.Nazwa.ToLower() == stawkaStr)
                    .FirstOrDefault();
                if (stawka is null) // nie udało się odszukać przez symbol lub nazwę stawki
                {
                    // zobacz czy przypisano procent
                    if (!preDokument.Produkty[i].Vat.HasValue) // brak przypisanego procentu więc parsuj symbol
                    {
                        decimal taxCodeParsed = -1;
                        // Parsing uses the invariant culture after turning a comma into a dot and
                        // removing "%", so "23%" and "23,0" both give 23. Values above 1 are taken
                        // as percent and divided by 100: 23 becomes 0.23, while 0.23 stays as it
                        // is. Among equal rates, the one with the highest Id is chosen.
                        if (decimal.TryParse(stawkaStr.Trim().Replace(",", ".").Replace("%", ""), NumberStyles.Number, CultureInfo.InvariantCulture, out taxCodeParsed))
                        {
                            if (taxCodeParsed > 1)
                                taxCodeParsed = taxCodeParsed / 100;
                            stawka = managerVat.Dane.Wszystkie()
                            .Where(x => x.Stawka == taxCodeParsed).OrderByDescending(x => x.Id)
                            .FirstOrDefault();
                        }
                    }
                }
                // Reaching this point with no rate but a Vat number on the row does not throw; the
                // search continues by percentage below.
                if (stawka is null) // nie udało się odszukać po 'robaczkach'
                {
                    // zobacz czy przypisano procent
                    if (!preDokument.Produkty[i].Vat.HasValue)
                    {
                        throw new Exception($@"Nie znaleziono w Subiekcie stawki VAT ""{preDokument.Produkty[i].VatSymbol}""");
                    }
                }
            }
            if (stawka is null) // jeżeli nadal nie mamy to po % z pliku
            {
                if (preDokument.Produkty[i].Vat != null) // jeżeli taki procent podany to szukamy w Subiekcie symbolu
                {
                    // The row's Vat is tried in both scales. Both 0.23 and 23 give stawka1 = 23
                    // and stawka2 = 0.23, and a rate matches if it equals either one. A value of
                    // exactly 1 stays 1 in both.
                    decimal stawka1 = (decimal)preDokument.Produkty[i].Vat;
                    decimal stawka2 = (decimal)preDokument.Produkty[i].Vat;
                    if (stawka1 < 1)
                        stawka1 = stawka1 * 100; // np. 0.23 * 100 = 23 (%)
                    if (stawka2 > 1)
                        stawka2 = stawka2 / 100; // np. 23 / 100 = 0.23 (%)

                    stawka = managerVat.Dane.Wszystkie()
                        .Where(x => x.Stawka == stawka1 || x.Stawka == stawka2)
                        .FirstOrDefault();
                    if (stawka is null) // nie udało się odszukać po procencie stawki
                    {
                        if (preDokument.Produkty[i].Vat.HasValue)
                        {
                            // The message shows stawka1, the percent form of the value sought.
                            throw new Exception($@"Nie znaleziono w Subiekcie stawki VAT ""{stawka1}""");
                        }
                    }
                }

            }
            // Null here only when neither a non-blank symbol nor a Vat value was given, because
            // every other miss has already thrown.
            if (stawka is not null)
                poz.StawkaVat = stawka;
        }
    }
}
