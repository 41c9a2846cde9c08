using System.Collections.Generic;

namespace NexoImporterFakturXML
{
    /// <summary>
    /// Maps English column names, the keys, to Polish column names, the values. Keys use the
    /// default case-sensitive comparer, so "sku" does not find "SKU".
    /// </summary>
    public class SlownikNazwKolumn
    {
        /// <summary>
        /// Builds a new dictionary on every call, so a caller may add or remove entries without
        /// affecting other callers. Indexing with a name not listed throws KeyNotFoundException,
        /// while TryGetValue returns false instead.
        /// </summary>
        public Dictionary<string, string> Pobierz()
        {
            // The collection initializer calls Add for each pair, so a key listed twice throws
            // ArgumentException when Pobierz runs, not at compile time. Header fields come first.
            // They are followed by party fields prefixed Buyer_, DeliveryAddress_, Payer_,
            // Recipient_ and Seller_, which share suffixes such as _TaxID, _Street and _PostCode.
            // Entries from SKU onward describe document items. Not every party has every suffix:
            // only Payer and Recipient have _InternalID, and DeliveryAddress has no _PESEL or
            // _Reference. A few names, such as VAT_OSS, PKWiU and KSeF_ID, are identical on both
            // sides.
            return new Dictionary<string, string>()
            {
                {"DocumentType","TypDokumentu"},//NP. Faktura VAT, Faktura korygująca, Faktura pro-forma, Paragon, Nota korygująca, Faktura marża
                {"Number","Numer"},
                {"NumberFull","NumerPelny"},
                {"NumberExternal","NumerZewnetrzny"},
                {"VatTransactionType","TransakcjaVAT"},//NP. Sprzedaż opodatkowana polską stawką VAT, Import usług, Wewnątrzwspólnotowa dostawa towarów
                {"VAT_OSS","VAT_OSS"},
                {"VAT_OSS_ShippingStartCountry","VAT_OSS_KrajRozpoczecia" },
                {"VAT_OSS_ShippingDeliveryCountry","VAT_OSS_KrajKonsumpcji"},
                {"VAT_OSS_AdditionalInformation","VAT_OSS_DodatkoweInformacje"},
                {"Subtitle","Podtytul"},
                {"Category","Kategoria"},//Kategoria dokumentów musi występować w systemie, nie tworzymy nowej. Do wykorzystania przy przypisywaniu serii.
                {"Warehouse","Magazyn"},//Wymagane przypisanie jednego z magazynów dla kasy fiskalnej, nie jest wymagane dla archiwalnych dokumentów w których ustawiony jest magazyn centralny.
                {"CreationDate","DataUtworzenia"},
                {"DeliveryDate","DataDostarczenia"},//Wymagana jest jednocześnie daty dostarczenia zgodnie z ustawą o VAT.
                {"Currency","Waluta"},//PLN, EUR, USD, CHF, GBP
                {"CurrencyRate","WalutaKurs"},
                {"PaymentTypeName","RodzajPlatnosci"},//Rodzaj płatności jest wymagany do obsługi windykacji
                {"PaymentDueDate","TerminPlatnosci"},//Nie ustawia się, jeżeli w systemie jest włączony termin na podstawie płatności na podstawie typu płatności.
                {"Carrier","SposobDostawy"},//Sposoby dostaw muszą występować w systemie, nie tworzymy nowego.
                {"CarrierTrackingCode","NumerPrzesylki"},
                {"Description","Uwagi"},
                {"Summary_Subtotal","WartoscNettoDokumentu"}, //Paragony nierelalizujące nie wymagają podania wartości.
                {"Summary_TotalWithTax","WartoscBruttoDokumentu"}, //Paragony nierelalizujące nie wymagają podania wartości.
                {"Buyer_Reference","Kupujacy_Symbol"},
                {"Buyer_CompanyName","Kupujacy_Nazwa"},//Po uzupełnieniu kompletu definicji NIP, PESEL, ulica, nr domu, miejścowość, kod pocztowy, kraj, adres e-mail, adres www, telefon kontrahenta, sprawdzane jest czy dany kontrahent istnieje w bazie danych w oparciu o podzbiór słownika określony w "Konfiguracji importu" w pozycji "Rozpoznawanie kontrahentów na podstawie". Kontrahent jest podstawowy składnik dokumentu.
                {"Buyer_TaxID","Kupujacy_NIP"},
                {"Buyer_PESEL","Kupujacy_PESEL"},
                {"Buyer_Street","Kupujacy_Ulica"},
                {"Buyer_StreetNumber","Kupujacy_UlicaNumer"},
                {"Buyer_City","Kupujacy_Miejscowosc"},
                {"Buyer_PostCode","Kupujacy_KodPocztowy"},
                {"Buyer_Country","Kupujacy_Panstwo"},
                {"Buyer_Email","Kupujacy_Email"},
                {"Buyer_Phone","Kupujacy_Telefon"},
                {"DeliveryAddress_CompanyName","AdresDostawy_Nazwa"},
                {"DeliveryAddress_TaxID","AdresDostawy_NIP"},
                {"DeliveryAddress_Street","AdresDostawy_Ulica"},
                {"DeliveryAddress_StreetNumber","AdresDostawy_UlicaNumer"},
                {"DeliveryAddress_City","AdresDostawy_Miejscowosc"},
                {"DeliveryAddress_PostCode","AdresDostawy_KodPocztowy"},
                {"DeliveryAddress_Country","AdresDostawy_Panstwo"},
                {"DeliveryAddress_Email","AdresDostawy_Email"},
                {"DeliveryAddress_Phone","AdresDostawy_Telefon"},
                {"Payer_CompanyName","Platnik_Nazwa"},
                {"Payer_TaxID","Platnik_NIP"},
                {"Payer_PESEL","Platnik_PESEL"},
                {"Payer_Reference","Platnik_Symbol"},
                {"Payer_Street","Platnik_Ulica"},
                {"Payer_StreetNumber","Platnik_UlicaNumer"},
                {"Payer_City","Platnik_Miejscowosc"},
                {"Payer_PostCode","Platnik_KodPocztowy"},
                {"Payer_Country","Platnik_Panstwo"},
                {"Payer_Email","Platnik_Email"},
                {"Payer_Phone","Platnik_Telefon"},
                {"Payer_InternalID","Platnik_IdWewnetrzny"},
                {"Recipient_CompanyName","Odbiorca_Nazwa"},
                {"Recipient_TaxID","Odbiorca_NIP"},
                {"Recipient_PESEL","Odbiorca_PESEL"},
                {"Recipient_Reference","Odbiorca_Symbol"},
                {"Recipient_Street","Odbiorca_Ulica"},
                {"Recipient_StreetNumber","Odbiorca_UlicaNumer"},
                {"Recipient_City","Odbiorca_Miejscowosc"},
                {"Recipient_PostCode","Odbiorca_KodPocztowy"},
                {"Recipient_Country","Odbiorca_Panstwo"},
                {"Recipient_Email","Odbiorca_Email"},
                {"Recipient_Phone","Odbiorca_Telefon"},
                {"Recipient_InternalID","Odbiorca_IdWewnetrzny"},
                {"Seller_CompanyName","Sprzedawca_Nazwa"},
                {"Seller_TaxID","Sprzedawca_NIP"},
                {"Seller_PESEL","Sprzedawca_PESEL"},
                {"Seller_Reference","Sprzedawca_Symbol"},
                {"Seller_Street","Sprzedawca_Ulica"},
                {"Seller_StreetNumber","Sprzedawca_UlicaNumer"},
                {"Seller_City","Sprzedawca_Miejscowosc"},
                {"Seller_PostCode","Sprzedawca_KodPocztowy"},
                {"Seller_Country","Sprzedawca_Panstwo"},
                {"Seller_Email","Sprzedawca_Email"},
                {"Seller_Phone","Sprzedawca_Telefon"},
                {"SKU","Symbol"}, //Poszczególne kolumny pozycji dokumentu
                {"EAN","KodKreskowy"},
                {"CodeCN","KodCN"},
                {"CodeGTU","KodGTU"},
                {"PKWiU","PKWiU"},
                {"Name","Nazwa"},
                {"UnitOfMeasure","JednostkaMiary"},
                {"Quantity","Ilosc"},
                {"UnitPrice","CenaNetto"},
                {"UnitPriceWithTax","CenaBrutto"},
                {"TaxRate","StawkaVat"},
                {"TaxCode","StawkaVatSymbol"},
                {"Amount","WartoscNetto"},
                {"AmountWithTax","WartoscBrutto"},
                {"ItemDescription","OpisPozycji"},
                {"ItemType","Rodzaj"},//ST-symbol, KO-uwagi
                {"SerialNumber","KodDostawy"},
                {"SeriesDescription","OpisDostawy"},
                {"ExpirationDate","TerminWaznosci"},
                {"IsOneTimeService","UslugaJednorazowa"},//True lub False
                {"KSeF_ID","KSeF_ID"},
                {"KSeF_Date","KSeF_Data"},
                {"MarginProcedureType","RodzajProceduryMarzy"},
                {"UnitPurchaseCost","KosztDlaMarzy"}
            };
        }
    }
}
