/*
 * Row model for a list of import files. Each row carries a file path, a status and either a parsed
 * PreDokument or an EDocument, and a short document-type code is derived from whichever is set.
 */
using zenrilor.PreEncjeERP;
using System;
using System.Text.Json;
using System.Windows;
using System.Windows.Controls;

namespace NexoImporterFakturXML
{
    public class DgvRow
    {
        public string NazwaPliku { get; set; }
        public string Status { get; set; }
        public string FullSciezka { get; set; }
        public PreDokument PreDokument { get; set; }
        public erpLinker_EDI_XML.EDocument EDocument { get; set; }
        public string TypDokumentu
        {
            get
            {
                // PreDokument takes priority: when it is set but has no type, the result is
                // Niezdefiniowany even if EDocument has one.
                if (PreDokument != null)
                {
                    if (PreDokument.TypDokumentu.HasValue)
                        return PreDokument.TypDokumentu.Value.ToString();
                }
                else if (EDocument != null && EDocument.Type.HasValue)
                {
                    // Known EDocument types map to short codes, for example FakturaZakupu gives
                    // FZ; any other value gives its enum name.
                    switch (EDocument.Type.Value)
                    {
                        case erpLinker_EDI_XML.EDocumentType.FakturaSprzedaży: return "FS";
                        case erpLinker_EDI_XML.EDocumentType.PrzyjęciaZewnętrznego: return "PA";
                        case erpLinker_EDI_XML.EDocumentType.Zamówienia: return "ZK";
                        case erpLinker_EDI_XML.EDocumentType.WydaniaZewnętrznego: return "WZ";
                        case erpLinker_EDI_XML.EDocumentType.Przyjęcia: return "PZ";
                        case erpLinker_EDI_XML.EDocumentType.FakturaZakupu: return "FZ";
                        case erpLinker_EDI_XML.EDocumentType.ZamówieniaDostawcy: return "ZD";
                        case erpLinker_EDI_XML.EDocumentType.FakturaParagon: return "FP";
                        default: return EDocument.Type.Value.ToString();
                    }
                }
                // Also returned when neither object is set or when EDocument has no type.
                return "Niezdefiniowany";
            }
        }
        /// <summary>
        /// Defaults to "---" until a number is assigned.
        /// </summary>
        public string NumerDokumentu { get; set; } = "---";
    }
}
