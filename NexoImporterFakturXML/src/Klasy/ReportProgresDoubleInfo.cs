using zenrilor.PreEncjeERP;

namespace NexoImporterFakturXML
{
    /// <summary>
    /// Postęp dla dwóch pasków postępu; opis null i procent spoza 0-100 oznaczają "bez zmian"
    /// </summary>
    public class ReportProgresDoubleInfo
    {
        public string Desc1 { get; set; }
        public string Desc2 { get; set; }
        public int Percentage1 { get; set; }
        /// <summary>
        /// The index/total constructor always passes -1 here and null for Desc2, so only the first
        /// bar changes.
        /// </summary>
        public int Percentage2 { get; set; }

        /// <summary>
        /// Postęp pierwszego paska: wykonano <paramref name="index"/> z <paramref name="total"/>
        /// </summary>
        public ReportProgresDoubleInfo(string desc, int index, int total) : this(desc, null, Funkcje.LiczProcent(index, total), -1)
        {
        }

        public ReportProgresDoubleInfo(string desc1, string desc2, int percentage1, int percentage2)
        {
            Desc1 = desc1;
            Desc2 = desc2;
            Percentage1 = percentage1;
            Percentage2 = percentage2;
        }
    }
}
