/*
 * Reads one import file into one or more PreDokument objects by trying a fixed series of readers
 * until one succeeds. Each XML attempt opens the file afresh, deserializes it with XmlSerializer
 * into one format-specific type and converts the result through PreDokumentConverter. Every
 * exception except OperationCanceledException (and BladDanychPliku in the second attempt) is
 * swallowed, and the next reader is tried. The last two attempts handle .csv and .xls names as
 * delimited text and choose a converter from the fourth row's first cell. Each attempt first
 * reports progress on a scale of 50, and if none succeeds the method throws with the file name.
 */
using erpLinker_EDI_XML;
using GenericParsing;
using Microsoft.Data.SqlClient;
using Microsoft.Web.WebView2.Core;
using NexoHelper;
using NexoImporterFakturXML.XMLs;
using OfficeOpenXml;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Net.Http;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Windows;
using System.Windows.Media.Animation;
using System.Xml.Serialization;
namespace NexoImporterFakturXML
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// zaczytano is the one success flag guarding every later attempt, so the first reader that
        /// gets through wins and none after it runs. XmlSerializer throws when the root element
        /// does not match the type it was built for, and it ignores unknown child content. The
        /// order of attempts therefore decides how a file is read whenever two types would both
        /// accept it, and inserting a new reader earlier can take over files that used to reach a
        /// later one.
        /// </summary>
        private List<zenrilor.PreEncjeERP.PreDokument> PobierzXML(string sciezka)
        {
            // Only the scale passed to ReportProgresChecking. There are 46 attempts, so the value
            // passed stops at 46 when every reader fails.
            int maxIterations = 50;
            // Post-incremented at each report, so the first attempt passes 1 and the second passes
            // 2.
            int iteration = 1;
            List<zenrilor.PreEncjeERP.PreDokument> d1 = new List<zenrilor.PreEncjeERP.PreDokument>();
            bool zaczytano = false;

            try
            {
                // The first attempt deserializes straight into the common PreDokument type, so
                // files already in that shape need no converter.
                this.ReportProgresChecking((iteration++), maxIterations);
                // FileShare.ReadWrite lets the file be opened even while another process holds it
                // open for writing. The using block closes the stream, which is why every later
                // attempt opens it again.
                using (FileStream fs = new System.IO.FileStream(sciezka, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
                {
                    XmlSerializer npp = new XmlSerializer(typeof(zenrilor.PreEncjeERP.PreDokument));
                    zenrilor.PreEncjeERP.PreDokument tt2 = (zenrilor.PreEncjeERP.PreDokument)npp.Deserialize(fs);
                    d1.Add(tt2);

                    zaczytano = true;
                }
            }
            catch (Exception ex)
            {
                // Cancellation is the only failure that escapes. Any other exception, whether from
                // opening, deserializing or converting, leaves zaczytano false and passes control
                // to the next attempt.
                if (ex is OperationCanceledException) throw;
            }
            // Every later block repeats this guard, so after a success the rest of the method only
            // reaches the final check and the return.
            if (!zaczytano)
            {
                try
                {
                    this.ReportProgresChecking((iteration++), maxIterations);
                    using (FileStream fs = new System.IO.FileStream(sciezka, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
                    {
                        // The second attempt reads the PreDokumentStr variant of the document and
                        // converts it into PreDokument.
                        XmlSerializer npp = new XmlSerializer(typeof(NexoImporterFakturXML.XMLs.PreDokumentStr.PreDokument));
                        zenrilor.PreEncjeERP.PreDokument tt2 = XMLs.PreDokumentConverter.Convert((NexoImporterFakturXML.XMLs.PreDokumentStr.PreDokument)npp.Deserialize(fs));
                        d1.Add(tt2);

                        zaczytano = true;
                    }
                }
                catch (Exception ex)
                {
                    // BladDanychPliku also escapes here. If it is raised while reading this
                    // format, the whole read ends instead of falling through to the other formats.
                    if (ex is OperationCanceledException ||
                        ex is BladDanychPliku) throw;
                }
            }
            if (!zaczytano)
            {
                try
                {
                    // The three ComarchXL attempts differ only in how bytes become text. This
                    // first one hands XmlSerializer the raw stream, so the encoding comes from the
                    // XML declaration or the byte order mark.
                    this.ReportProgresChecking((iteration++), maxIterations);
                    using (FileStream fs = new System.IO.FileStream(sciezka, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
                    {
                        XmlSerializer npp = new XmlSerializer(typeof(NexoImporterFakturXML.XMLs.ComarchXL));
                        zenrilor.PreEncjeERP.PreDokument tt2 = XMLs.PreDokumentConverter.Convert((NexoImporterFakturXML.XMLs.ComarchXL)npp.Deserialize(fs));
                        d1.Add(tt2);

                        zaczytano = true;
                    }
                }
                catch (Exception ex)
                {
                    if (ex is OperationCanceledException) throw;
                }
            }
            if (!zaczytano)
            {
                try
                {
                    this.ReportProgresChecking((iteration++), maxIterations);
                    // The second ComarchXL try reads through a StreamReader decoding UTF-8, with
                    // byte order mark detection on. Text from a TextReader is already decoded, so
                    // the declaration's encoding attribute no longer decides how bytes are read.
                    using (StreamReader fs = new StreamReader(sciezka, System.Text.Encoding.UTF8, true))
                    {
                        XmlSerializer npp = new XmlSerializer(typeof(NexoImporterFakturXML.XMLs.ComarchXL));
                        zenrilor.PreEncjeERP.PreDokument tt2 = XMLs.PreDokumentConverter.Convert((NexoImporterFakturXML.XMLs.ComarchXL)npp.Deserialize(fs));
                        d1.Add(tt2);
                        zaczytano = true;
                    }
                }
                catch (Exception ex)
                {
                    if (ex is OperationCanceledException) throw;
                }
            }
            if (!zaczytano)
            {
                try
                {
                    this.ReportProgresChecking((iteration++), maxIterations);
                    // The third ComarchXL try decodes with Encoding.Default, with byte order mark
                    // detection still on.
                    using (StreamReader fs = new StreamReader(sciezka, System.Text.Encoding.Default, true))
                    {
                        XmlSerializer npp = new XmlSerializer(typeof(NexoImporterFakturXML.XMLs.ComarchXL));
                        zenrilor.PreEncjeERP.PreDokument tt2 = XMLs.PreDokumentConverter.Convert((NexoImporterFakturXML.XMLs.ComarchXL)npp.Deserialize(fs));
                        d1.Add(tt2);
                        zaczytano = true;
                    }
                }
                catch (Exception ex)
                {
                    if (ex is OperationCanceledException) throw;
                }
            }
            if (!zaczytano)
            {
                try
                {
                    // From here on, each attempt repeats the FileStream pattern with one more
                    // target type, and each XmlSerializer is built from a Type, a constructor that
                    // caches its generated serializer per type.
                    this.ReportProgresChecking((iteration++), maxIterations);
                    using (FileStream fs = new System.IO.FileStream(sciezka, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
                    {
                        XmlSerializer npp = new XmlSerializer(typeof(NexoImporterFakturXML.XMLs.ComarchOptima));
                        zenrilor.PreEncjeERP.PreDokument tt2 = XMLs.PreDokumentConverter.Convert((NexoImporterFakturXML.XMLs.ComarchOptima)npp.Deserialize(fs));
                        d1.Add(tt2);

                        zaczytano = true;
                    }
                }
                catch (Exception ex)
                {
                    if (ex is OperationCanceledException) throw;
                }
            }
            if (!zaczytano)
            {
                try
                {
                    this.ReportProgresChecking((iteration++), maxIterations);
                    using (FileStream fs = new System.IO.FileStream(sciezka, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
                    {
                        // The reader for ComarchOptimaBezNameSpace runs only after the
                        // ComarchOptima reader has rejected the file.
                        XmlSerializer npp = new XmlSerializer(typeof(NexoImporterFakturXML.XMLs.ComarchOptimaBezNameSpace.ComarchOptimaBezNameSpace));
                        zenrilor.PreEncjeERP.PreDokument tt2 = XMLs.PreDokumentConverter.Convert((NexoImporterFakturXML.XMLs.ComarchOptimaBezNameSpace.ComarchOptimaBezNameSpace)npp.Deserialize(fs));
                        d1.Add(tt2);

                        zaczytano = true;
                    }
                }
                catch (Exception ex)
                {
                    if (ex is OperationCanceledException) throw;
                }
            }
            if (!zaczytano)
            {
                try
                {
                    this.ReportProgresChecking((iteration++), maxIterations);
                    using (FileStream fs = new System.IO.FileStream(sciezka, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
                    {
                        // Attempt 8, which passes 8 to the progress report.
                        XmlSerializer npp = new XmlSerializer(typeof(NexoImporterFakturXML.XMLs.InterCars));
                        zenrilor.PreEncjeERP.PreDokument tt2 = XMLs.PreDokumentConverter.Convert((NexoImporterFakturXML.XMLs.InterCars)npp.Deserialize(fs));
                        d1.Add(tt2);

                        zaczytano = true;
                    }
                }
                catch (Exception ex)
                {
                    if (ex is OperationCanceledException) throw;
                }
            }
            if (!zaczytano)
            {
                try
                {
                    this.ReportProgresChecking((iteration++), maxIterations);
                    using (FileStream fs = new System.IO.FileStream(sciezka, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
                    {
                        XmlSerializer npp = new XmlSerializer(typeof(NexoImporterFakturXML.XMLs.GreenMail24));
                        zenrilor.PreEncjeERP.PreDokument tt2 = XMLs.PreDokumentConverter.Convert((NexoImporterFakturXML.XMLs.GreenMail24)npp.Deserialize(fs));
                        d1.Add(tt2);

                        zaczytano = true;
                    }
                }
                catch (Exception ex)
                {
                    if (ex is OperationCanceledException) throw;
                }
            }
            if (!zaczytano)
            {
                try
                {
                    this.ReportProgresChecking((iteration++), maxIterations);
                    using (FileStream fs = new System.IO.FileStream(sciezka, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
                    {
                        // Several readers target classes named Invoice in different namespaces:
                        // Latex, Invoice2, Also, InvoiceHydro and ISDOC_CZ. If their expected
                        // roots coincide, only the earliest of them is ever reached for such
                        // files.
                        XmlSerializer npp = new XmlSerializer(typeof(NexoImporterFakturXML.XMLs.Latex.Invoice));
                        zenrilor.PreEncjeERP.PreDokument tt2 = XMLs.PreDokumentConverter.Convert((NexoImporterFakturXML.XMLs.Latex.Invoice)npp.Deserialize(fs));
                        d1.Add(tt2);

                        zaczytano = true;
                    }
                }
                catch (Exception ex)
                {
                    if (ex is OperationCanceledException) throw;
                }
            }
            if (!zaczytano)
            {
                try
                {
                    this.ReportProgresChecking((iteration++), maxIterations);
                    using (FileStream fs = new System.IO.FileStream(sciezka, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
                    {
                        // Attempt 11 reads the Wapro type.
                        XmlSerializer npp = new XmlSerializer(typeof(NexoImporterFakturXML.XMLs.Wapro.Wapro));
                        zenrilor.PreEncjeERP.PreDokument tt2 = XMLs.PreDokumentConverter.Convert((NexoImporterFakturXML.XMLs.Wapro.Wapro)npp.Deserialize(fs));
                        d1.Add(tt2);

                        zaczytano = true;
                    }
                }
                catch (Exception ex)
                {
                    if (ex is OperationCanceledException) throw;
                }
            }
            if (!zaczytano)
            {
                try
                {
                    this.ReportProgresChecking((iteration++), maxIterations);
                    using (FileStream fs = new System.IO.FileStream(sciezka, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
                    {
                        XmlSerializer npp = new XmlSerializer(typeof(NexoImporterFakturXML.XMLs.Firmatec.Firmatec));
                        zenrilor.PreEncjeERP.PreDokument tt2 = XMLs.PreDokumentConverter.Convert((NexoImporterFakturXML.XMLs.Firmatec.Firmatec)npp.Deserialize(fs));
                        d1.Add(tt2);

                        zaczytano = true;
                    }
                }
                catch (Exception ex)
                {
                    if (ex is OperationCanceledException) throw;
                }
            }
            if (!zaczytano)
            {
                try
                {
                    this.ReportProgresChecking((iteration++), maxIterations);
                    using (FileStream fs = new System.IO.FileStream(sciezka, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
                    {
                        // Attempt 13 reads the SageSymfonia type.
                        XmlSerializer npp = new XmlSerializer(typeof(NexoImporterFakturXML.XMLs.Sage.SageSymfonia));
                        zenrilor.PreEncjeERP.PreDokument tt2 = XMLs.PreDokumentConverter.Convert((NexoImporterFakturXML.XMLs.Sage.SageSymfonia)npp.Deserialize(fs));
                        d1.Add(tt2);

                        zaczytano = true;
                    }
                }
                catch (Exception ex)
                {
                    if (ex is OperationCanceledException) throw;
                }
            }
            if (!zaczytano)
            {
                try
                {
                    this.ReportProgresChecking((iteration++), maxIterations);
                    using (FileStream fs = new System.IO.FileStream(sciezka, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
                    {
                        // XMLs.Document is tried before DocumentOrder.Document, the second class
                        // with the same name.
                        XmlSerializer npp = new XmlSerializer(typeof(NexoImporterFakturXML.XMLs.Document));
                        zenrilor.PreEncjeERP.PreDokument tt2 = XMLs.PreDokumentConverter.Convert((NexoImporterFakturXML.XMLs.Document)npp.Deserialize(fs));
                        d1.Add(tt2);

                        zaczytano = true;
                    }
                }
                catch (Exception ex)
                {
                    if (ex is OperationCanceledException) throw;
                }
            }
            if (!zaczytano)
            {
                try
                {
                    this.ReportProgresChecking((iteration++), maxIterations);
                    using (FileStream fs = new System.IO.FileStream(sciezka, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
                    {
                        XmlSerializer npp = new XmlSerializer(typeof(NexoImporterFakturXML.XMLs.Kamsoft.Kamsoft));
                        // Kamsoft conversion yields a collection that is added whole with
                        // AddRange. Even an empty collection counts as success, so the search
                        // stops and the returned list can be empty.
                        var dokumenty = XMLs.PreDokumentConverter.Convert((NexoImporterFakturXML.XMLs.Kamsoft.Kamsoft)npp.Deserialize(fs));
                        d1.AddRange(dokumenty);

                        zaczytano = true;
                    }
                }
                catch (Exception ex)
                {
                    if (ex is OperationCanceledException) throw;
                }
            }
            if (!zaczytano)
            {
                try
                {
                    this.ReportProgresChecking((iteration++), maxIterations);
                    using (FileStream fs = new System.IO.FileStream(sciezka, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
                    {
                        // Attempt 16 reads the Softwork type.
                        XmlSerializer npp = new XmlSerializer(typeof(NexoImporterFakturXML.XMLs.Softwork.Softwork));
                        zenrilor.PreEncjeERP.PreDokument tt2 = XMLs.PreDokumentConverter.Convert((NexoImporterFakturXML.XMLs.Softwork.Softwork)npp.Deserialize(fs));
                        d1.Add(tt2);

                        zaczytano = true;
                    }
                }
                catch (Exception ex)
                {
                    if (ex is OperationCanceledException) throw;
                }
            }
            if (!zaczytano)
            {
                try
                {
                    this.ReportProgresChecking((iteration++), maxIterations);
                    using (FileStream fs = new System.IO.FileStream(sciezka, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
                    {
                        // The Invoice2.Invoice reader is reached only after the Latex.Invoice
                        // reader has rejected the file.
                        XmlSerializer npp = new XmlSerializer(typeof(NexoImporterFakturXML.XMLs.Invoice2.Invoice));
                        zenrilor.PreEncjeERP.PreDokument tt2 = XMLs.PreDokumentConverter.Convert((NexoImporterFakturXML.XMLs.Invoice2.Invoice)npp.Deserialize(fs));
                        d1.Add(tt2);

                        zaczytano = true;
                    }
                }
                catch (Exception ex)
                {
                    if (ex is OperationCanceledException) throw;
                }
            }
            if (!zaczytano)
            {
                try
                {
                    this.ReportProgresChecking((iteration++), maxIterations);
                    using (FileStream fs = new System.IO.FileStream(sciezka, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
                    {
                        // Mistral.Faktura is the first of several Faktura classes tried;
                        // Faktura.Faktura, Diamond.Faktura and Azymut.Faktura follow later in this
                        // order.
                        XmlSerializer npp = new XmlSerializer(typeof(NexoImporterFakturXML.XMLs.Mistral.Faktura));
                        zenrilor.PreEncjeERP.PreDokument tt2 = XMLs.PreDokumentConverter.Convert((NexoImporterFakturXML.XMLs.Mistral.Faktura)npp.Deserialize(fs));
                        d1.Add(tt2);

                        zaczytano = true;
                    }
                }
                catch (Exception ex)
                {
                    if (ex is OperationCanceledException) throw;
                }
            }
            if (!zaczytano)
            {
                try
                {
                    this.ReportProgresChecking((iteration++), maxIterations);
                    using (FileStream fs = new System.IO.FileStream(sciezka, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
                    {
                        // Attempt 19 reads the Inv type.
                        XmlSerializer npp = new XmlSerializer(typeof(NexoImporterFakturXML.XMLs.Inv.Inv));
                        zenrilor.PreEncjeERP.PreDokument tt2 = XMLs.PreDokumentConverter.Convert((NexoImporterFakturXML.XMLs.Inv.Inv)npp.Deserialize(fs));
                        d1.Add(tt2);

                        zaczytano = true;
                    }
                }
                catch (Exception ex)
                {
                    if (ex is OperationCanceledException) throw;
                }
            }
            if (!zaczytano)
            {
                try
                {
                    this.ReportProgresChecking((iteration++), maxIterations);
                    using (FileStream fs = new System.IO.FileStream(sciezka, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
                    {
                        XmlSerializer npp = new XmlSerializer(typeof(NexoImporterFakturXML.XMLs.Also.Invoice));
                        zenrilor.PreEncjeERP.PreDokument tt2 = XMLs.PreDokumentConverter.Convert((NexoImporterFakturXML.XMLs.Also.Invoice)npp.Deserialize(fs));
                        d1.Add(tt2);

                        zaczytano = true;
                    }
                }
                catch (Exception ex)
                {
                    if (ex is OperationCanceledException) throw;
                }
            }
            if (!zaczytano)
            {
                try
                {
                    this.ReportProgresChecking((iteration++), maxIterations);
                    using (FileStream fs = new System.IO.FileStream(sciezka, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
                    {
                        // Faktura.Faktura is reached only after the Mistral.Faktura reader has
                        // failed.
                        XmlSerializer npp = new XmlSerializer(typeof(NexoImporterFakturXML.XMLs.Faktura.Faktura));
                        zenrilor.PreEncjeERP.PreDokument tt2 = XMLs.PreDokumentConverter.Convert((NexoImporterFakturXML.XMLs.Faktura.Faktura)npp.Deserialize(fs));
                        d1.Add(tt2);

                        zaczytano = true;
                    }
                }
                catch (Exception ex)
                {
                    if (ex is OperationCanceledException) throw;
                }
            }
            if (!zaczytano)
            {
                try
                {
                    this.ReportProgresChecking((iteration++), maxIterations);
                    using (FileStream fs = new System.IO.FileStream(sciezka, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
                    {
                        // The DocumentOrder.Document reader runs only after the XMLs.Document
                        // reader has failed.
                        XmlSerializer npp = new XmlSerializer(typeof(NexoImporterFakturXML.XMLs.DocumentOrder.Document));
                        zenrilor.PreEncjeERP.PreDokument tt2 = XMLs.PreDokumentConverter.Convert((NexoImporterFakturXML.XMLs.DocumentOrder.Document)npp.Deserialize(fs));
                        d1.Add(tt2);

                        zaczytano = true;
                    }
                }
                catch (Exception ex)
                {
                    if (ex is OperationCanceledException) throw;
                }
            }
            if (!zaczytano)
            {
                try
                {
                    this.ReportProgresChecking((iteration++), maxIterations);
                    using (FileStream fs = new System.IO.FileStream(sciezka, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
                    {
                        // InvoiceHydro.Invoice is the fourth reader in the series to target a
                        // class named Invoice.
                        XmlSerializer npp = new XmlSerializer(typeof(NexoImporterFakturXML.XMLs.InvoiceHydro.Invoice));
                        zenrilor.PreEncjeERP.PreDokument tt2 = XMLs.PreDokumentConverter.Convert((NexoImporterFakturXML.XMLs.InvoiceHydro.Invoice)npp.Deserialize(fs));
                        d1.Add(tt2);

                        zaczytano = true;
                    }
                }
                catch (Exception ex)
                {
                    if (ex is OperationCanceledException) throw;
                }
            }
            if (!zaczytano)
            {
                try
                {
                    this.ReportProgresChecking((iteration++), maxIterations);
                    using (FileStream fs = new System.IO.FileStream(sciezka, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
                    {
                        XmlSerializer npp = new XmlSerializer(typeof(NexoImporterFakturXML.XMLs.Diamond.Faktura));
                        zenrilor.PreEncjeERP.PreDokument tt2 = XMLs.PreDokumentConverter.Convert((NexoImporterFakturXML.XMLs.Diamond.Faktura)npp.Deserialize(fs));
                        d1.Add(tt2);

                        zaczytano = true;
                    }
                }
                catch (Exception ex)
                {
                    if (ex is OperationCanceledException) throw;
                }
            }
            if (!zaczytano)
            {
                try
                {
                    this.ReportProgresChecking((iteration++), maxIterations);
                    using (FileStream fs = new System.IO.FileStream(sciezka, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
                    {
                        // Carrefour.DocumentOrder is a separate class from the DocumentOrder
                        // namespace tried before it.
                        XmlSerializer npp = new XmlSerializer(typeof(NexoImporterFakturXML.XMLs.Carrefour.DocumentOrder));
                        zenrilor.PreEncjeERP.PreDokument tt2 = XMLs.PreDokumentConverter.Convert((NexoImporterFakturXML.XMLs.Carrefour.DocumentOrder)npp.Deserialize(fs));
                        d1.Add(tt2);

                        zaczytano = true;
                    }
                }
                catch (Exception ex)
                {
                    if (ex is OperationCanceledException) throw;
                }
            }
            if (!zaczytano)
            {
                try
                {
                    this.ReportProgresChecking((iteration++), maxIterations);
                    using (FileStream fs = new System.IO.FileStream(sciezka, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
                    {
                        // Attempt 26 reads the Makro TAS type.
                        XmlSerializer npp = new XmlSerializer(typeof(NexoImporterFakturXML.XMLs.Makro.TAS));
                        zenrilor.PreEncjeERP.PreDokument tt2 = XMLs.PreDokumentConverter.Convert((NexoImporterFakturXML.XMLs.Makro.TAS)npp.Deserialize(fs));
                        d1.Add(tt2);

                        zaczytano = true;
                    }
                }
                catch (Exception ex)
                {
                    if (ex is OperationCanceledException) throw;
                }
            }
            if (!zaczytano)
            {
                try
                {
                    this.ReportProgresChecking((iteration++), maxIterations);
                    using (FileStream fs = new System.IO.FileStream(sciezka, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
                    {
                        XmlSerializer npp = new XmlSerializer(typeof(NexoImporterFakturXML.XMLs.AB.Root));
                        // Like Kamsoft, AB conversion returns several documents, and all of them
                        // are appended with AddRange.
                        var dokumenty = XMLs.PreDokumentConverter.Convert((NexoImporterFakturXML.XMLs.AB.Root)npp.Deserialize(fs));
                        d1.AddRange(dokumenty);

                        zaczytano = true;
                    }
                }
                catch (Exception ex)
                {
                    if (ex is OperationCanceledException) throw;
                }
            }
            if (!zaczytano)
            {
                try
                {
                    this.ReportProgresChecking((iteration++), maxIterations);
                    using (FileStream fs = new System.IO.FileStream(sciezka, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
                    {
                        // Attempt 28 reads the DokPozycjaBezKh DOK type.
                        XmlSerializer npp = new XmlSerializer(typeof(NexoImporterFakturXML.XMLs.DokPozycjaBezKh.DOK));
                        zenrilor.PreEncjeERP.PreDokument tt2 = XMLs.PreDokumentConverter.Convert((NexoImporterFakturXML.XMLs.DokPozycjaBezKh.DOK)npp.Deserialize(fs));
                        d1.Add(tt2);

                        zaczytano = true;
                    }
                }
                catch (Exception ex)
                {
                    if (ex is OperationCanceledException) throw;
                }
            }
            if (!zaczytano)
            {
                try
                {
                    this.ReportProgresChecking((iteration++), maxIterations);
                    using (FileStream fs = new System.IO.FileStream(sciezka, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
                    {
                        XmlSerializer npp = new XmlSerializer(typeof(NexoImporterFakturXML.XMLs.Azymut.Faktura));
                        zenrilor.PreEncjeERP.PreDokument tt2 = XMLs.PreDokumentConverter.Convert((NexoImporterFakturXML.XMLs.Azymut.Faktura)npp.Deserialize(fs));
                        d1.Add(tt2);

                        zaczytano = true;
                    }
                }
                catch (Exception ex)
                {
                    if (ex is OperationCanceledException) throw;
                }
            }
            if (!zaczytano)
            {
                try
                {
                    this.ReportProgresChecking((iteration++), maxIterations);
                    using (FileStream fs = new System.IO.FileStream(sciezka, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
                    {
                        // Attempt 30 reads the PdmSuw DocumentElement type.
                        XmlSerializer npp = new XmlSerializer(typeof(NexoImporterFakturXML.XMLs.PdmSuw.DocumentElement));
                        zenrilor.PreEncjeERP.PreDokument tt2 = XMLs.PreDokumentConverter.Convert((NexoImporterFakturXML.XMLs.PdmSuw.DocumentElement)npp.Deserialize(fs));
                        d1.Add(tt2);

                        zaczytano = true;
                    }
                }
                catch (Exception ex)
                {
                    if (ex is OperationCanceledException) throw;
                }
            }
            if (!zaczytano)
            {
                try
                {
                    this.ReportProgresChecking((iteration++), maxIterations);
                    using (FileStream fs = new System.IO.FileStream(sciezka, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
                    {
                        // ISDOC_CZ.Invoice is the last reader in the series to target a class
                        // named Invoice.
                        XmlSerializer npp = new XmlSerializer(typeof(NexoImporterFakturXML.XMLs.ISDOC_CZ.Invoice));
                        zenrilor.PreEncjeERP.PreDokument tt2 = XMLs.PreDokumentConverter.Convert((NexoImporterFakturXML.XMLs.ISDOC_CZ.Invoice)npp.Deserialize(fs));
                        d1.Add(tt2);

                        zaczytano = true;
                    }
                }
                catch (Exception ex)
                {
                    if (ex is OperationCanceledException) throw;
                }
            }
            if (!zaczytano)
            {
                try
                {
                    this.ReportProgresChecking((iteration++), maxIterations);
                    using (FileStream fs = new System.IO.FileStream(sciezka, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
                    {
                        // WortmannInvoice.INVOICES converts into a single document, whereas the
                        // OracleReportInvoices.INVOICES reader further down returns a list.
                        XmlSerializer npp = new XmlSerializer(typeof(NexoImporterFakturXML.XMLs.WortmannInvoice.INVOICES));
                        zenrilor.PreEncjeERP.PreDokument tt2 = XMLs.PreDokumentConverter.Convert((NexoImporterFakturXML.XMLs.WortmannInvoice.INVOICES)npp.Deserialize(fs));
                        d1.Add(tt2);

                        zaczytano = true;
                    }
                }
                catch (Exception ex)
                {
                    if (ex is OperationCanceledException) throw;
                }
            }
            if (!zaczytano)
            {
                try
                {
                    this.ReportProgresChecking((iteration++), maxIterations);
                    using (FileStream fs = new System.IO.FileStream(sciezka, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
                    {
                        // Attempt 33 reads the Delha DOKUMENT type.
                        XmlSerializer npp = new XmlSerializer(typeof(NexoImporterFakturXML.XMLs.Delha.DOKUMENT));
                        zenrilor.PreEncjeERP.PreDokument tt2 = XMLs.PreDokumentConverter.Convert((NexoImporterFakturXML.XMLs.Delha.DOKUMENT)npp.Deserialize(fs));
                        d1.Add(tt2);

                        zaczytano = true;
                    }
                }
                catch (Exception ex)
                {
                    if (ex is OperationCanceledException) throw;
                }
            }
            if (!zaczytano)
            {
                try
                {
                    this.ReportProgresChecking((iteration++), maxIterations);
                    using (FileStream fs = new System.IO.FileStream(sciezka, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
                    {
                        // Ceneo.List and CeneoOffers.Offers are two separate readers tried one
                        // after the other.
                        XmlSerializer npp = new XmlSerializer(typeof(NexoImporterFakturXML.XMLs.Ceneo.List));
                        zenrilor.PreEncjeERP.PreDokument tt2 = XMLs.PreDokumentConverter.Convert((NexoImporterFakturXML.XMLs.Ceneo.List)npp.Deserialize(fs));
                        d1.Add(tt2);

                        zaczytano = true;
                    }
                }
                catch (Exception ex)
                {
                    if (ex is OperationCanceledException) throw;
                }
            }
            if (!zaczytano)
            {
                try
                {
                    this.ReportProgresChecking((iteration++), maxIterations);
                    using (FileStream fs = new System.IO.FileStream(sciezka, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
                    {
                        XmlSerializer npp = new XmlSerializer(typeof(NexoImporterFakturXML.XMLs.CeneoOffers.Offers));
                        zenrilor.PreEncjeERP.PreDokument tt2 = XMLs.PreDokumentConverter.Convert((NexoImporterFakturXML.XMLs.CeneoOffers.Offers)npp.Deserialize(fs));
                        d1.Add(tt2);

                        zaczytano = true;
                    }
                }
                catch (Exception ex)
                {
                    if (ex is OperationCanceledException) throw;
                }
            }
            if (!zaczytano)
            {
                try
                {
                    this.ReportProgresChecking((iteration++), maxIterations);
                    using (FileStream fs = new System.IO.FileStream(sciezka, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
                    {
                        // Attempt 36 reads the MarkoBabyProducts PRODUCTS type.
                        XmlSerializer npp = new XmlSerializer(typeof(NexoImporterFakturXML.XMLs.MarkoBabyProducts.PRODUCTS));
                        zenrilor.PreEncjeERP.PreDokument tt2 = XMLs.PreDokumentConverter.Convert((NexoImporterFakturXML.XMLs.MarkoBabyProducts.PRODUCTS)npp.Deserialize(fs));
                        d1.Add(tt2);

                        zaczytano = true;
                    }
                }
                catch (Exception ex)
                {
                    if (ex is OperationCanceledException) throw;
                }
            }
            if (!zaczytano)
            {
                try
                {
                    this.ReportProgresChecking((iteration++), maxIterations);
                    using (FileStream fs = new System.IO.FileStream(sciezka, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
                    {
                        // Attempt 37 reads the OasisInvoice type.
                        XmlSerializer npp = new XmlSerializer(typeof(NexoImporterFakturXML.XMLs.OasisInvoice.OasisInvoice));
                        zenrilor.PreEncjeERP.PreDokument tt2 = XMLs.PreDokumentConverter.Convert((NexoImporterFakturXML.XMLs.OasisInvoice.OasisInvoice)npp.Deserialize(fs));
                        d1.Add(tt2);

                        zaczytano = true;
                    }
                }
                catch (Exception ex)
                {
                    if (ex is OperationCanceledException) throw;
                }
            }
            if (!zaczytano)
            {
                try
                {
                    this.ReportProgresChecking((iteration++), maxIterations);
                    using (FileStream fs = new System.IO.FileStream(sciezka, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
                    {
                        // Dallenia.Root shares its class name with AB.Root, which is tried
                        // earlier.
                        XmlSerializer npp = new XmlSerializer(typeof(NexoImporterFakturXML.XMLs.Dallenia.Root));
                        zenrilor.PreEncjeERP.PreDokument tt2 = XMLs.PreDokumentConverter.Convert((NexoImporterFakturXML.XMLs.Dallenia.Root)npp.Deserialize(fs));
                        d1.Add(tt2);

                        zaczytano = true;
                    }
                }
                catch (Exception ex)
                {
                    if (ex is OperationCanceledException) throw;
                }
            }
            if (!zaczytano)
            {
                try
                {
                    this.ReportProgresChecking((iteration++), maxIterations);
                    using (FileStream fs = new System.IO.FileStream(sciezka, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
                    {
                        // Attempt 39 reads the ElveLor WYMIANA_DANYCH type.
                        XmlSerializer npp = new XmlSerializer(typeof(NexoImporterFakturXML.XMLs.ElveLor.WYMIANA_DANYCH));
                        zenrilor.PreEncjeERP.PreDokument tt2 = XMLs.PreDokumentConverter.Convert((NexoImporterFakturXML.XMLs.ElveLor.WYMIANA_DANYCH)npp.Deserialize(fs));
                        d1.Add(tt2);

                        zaczytano = true;
                    }
                }
                catch (Exception ex)
                {
                    if (ex is OperationCanceledException) throw;
                }
            }
            if (!zaczytano)
            {
                try
                {
                    this.ReportProgresChecking((iteration++), maxIterations);
                    using (FileStream fs = new System.IO.FileStream(sciezka, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
                    {
                        XmlSerializer npp = new XmlSerializer(typeof(NexoImporterFakturXML.XMLs.OracleReportInvoices.INVOICES));
                        // OracleReportInvoices conversion returns a collection, added whole with
                        // AddRange.
                        var dokumenty = XMLs.PreDokumentConverter.Convert((NexoImporterFakturXML.XMLs.OracleReportInvoices.INVOICES)npp.Deserialize(fs));
                        d1.AddRange(dokumenty);

                        zaczytano = true;
                    }
                }
                catch (Exception ex)
                {
                    if (ex is OperationCanceledException) throw;
                }
            }
            if (!zaczytano)
            {
                try
                {
                    this.ReportProgresChecking((iteration++), maxIterations);
                    using (FileStream fs = new System.IO.FileStream(sciezka, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
                    {
                        XmlSerializer npp = new XmlSerializer(typeof(NexoImporterFakturXML.XMLs.XmlOne));
                        // XmlOne is the last of the four readers (with Kamsoft, AB and
                        // OracleReportInvoices) that can return several documents.
                        var dokumenty = XMLs.PreDokumentConverter.Convert((NexoImporterFakturXML.XMLs.XmlOne)npp.Deserialize(fs));
                        d1.AddRange(dokumenty);

                        zaczytano = true;
                    }
                }
                catch (Exception ex)
                {
                    if (ex is OperationCanceledException) throw;
                }
            }
            if (!zaczytano)
            {
                try
                {
                    this.ReportProgresChecking((iteration++), maxIterations);
                    using (FileStream fs = new System.IO.FileStream(sciezka, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
                    {
                        // Platon.DocumentInvoice is tried before PromonotesCrm.DocumentInvoice,
                        // the other class with that name.
                        XmlSerializer npp = new XmlSerializer(typeof(NexoImporterFakturXML.XMLs.Platon.DocumentInvoice));
                        zenrilor.PreEncjeERP.PreDokument tt2 = XMLs.PreDokumentConverter.Convert((NexoImporterFakturXML.XMLs.Platon.DocumentInvoice)npp.Deserialize(fs));
                        d1.Add(tt2);

                        zaczytano = true;
                    }
                }
                catch (Exception ex)
                {
                    if (ex is OperationCanceledException) throw;
                }
            }

            if (!zaczytano)
            {
                try
                {
                    this.ReportProgresChecking((iteration++), maxIterations);
                    using (FileStream fs = new System.IO.FileStream(sciezka, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
                    {
                        // Attempt 43 reads PromonotesCrm.DocumentInvoice and runs only after the
                        // Platon reader has failed.
                        XmlSerializer npp = new XmlSerializer(typeof(NexoImporterFakturXML.XMLs.PromonotesCrm.DocumentInvoice));
                        zenrilor.PreEncjeERP.PreDokument tt2 = XMLs.PreDokumentConverter.Convert((NexoImporterFakturXML.XMLs.PromonotesCrm.DocumentInvoice)npp.Deserialize(fs));
                        d1.Add(tt2);

                        zaczytano = true;
                    }
                }
                catch (Exception ex)
                {
                    if (ex is OperationCanceledException) throw;
                }
            }
            if (!zaczytano)
            {
                try
                {
                    this.ReportProgresChecking((iteration++), maxIterations);
                    using (FileStream fs = new System.IO.FileStream(sciezka, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
                    {
                        // Liber.Import is the last XML reader, the 44th progress step.
                        XmlSerializer npp = new XmlSerializer(typeof(NexoImporterFakturXML.XMLs.Liber.Import));
                        zenrilor.PreEncjeERP.PreDokument tt2 = XMLs.PreDokumentConverter.Convert((NexoImporterFakturXML.XMLs.Liber.Import)npp.Deserialize(fs));
                        d1.Add(tt2);

                        zaczytano = true;
                    }
                }
                catch (Exception ex)
                {
                    if (ex is OperationCanceledException) throw;
                }
            }
            if (!zaczytano)
            {
                // Progress is reported before the extension check, so a file that is not a CSV
                // still advances the count.
                this.ReportProgresChecking((iteration++), maxIterations);
                // The extension test is case-insensitive through ToLower. The file is read as
                // semicolon-separated, double-quoted text in Windows-1250.
                if (sciezka.ToLower().EndsWith(".csv"))
                {
                    try
                    {
                        DataTable tab = GetDataTableFromCsv(sciezka, ';', '\"', "Windows-1250", false);
                        // The layout is recognised from the first cell of the fourth row (index
                        // 3). "sprzedawca" in any letter case selects ConvertBrw, and exactly "FP"
                        // selects ConvertFromEurocash. A table with fewer than four rows throws,
                        // and the catch turns that into a fall-through.
                        if (tab.Rows[3][0].ToString().ToLower() == "sprzedawca")
                        {
                            var dok = XMLs.PreDokumentConverter.ConvertBrw(tab);
                            d1.Add(dok);
                            zaczytano = true;
                        }
                        else if (tab.Rows[3][0].ToString() == "FP")
                        {
                            // Neither value matching leaves zaczytano false, so the .xls check and
                            // then the final error follow.
                            d1.Add(XMLs.PreDokumentConverter.ConvertFromEurocash(tab));
                            zaczytano = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        if (ex is OperationCanceledException) throw;
                    }
                }
            }
            if (!zaczytano)
            {
                this.ReportProgresChecking((iteration++), maxIterations);
                // Names ending in ".xls" go through the same reader as tab-separated text, and
                // only the BRW layout is recognised. A name ending in ".xlsx" does not pass this
                // test.
                if (sciezka.ToLower().EndsWith(".xls"))
                {
                    try
                    {
                        DataTable tab = GetDataTableFromCsv(sciezka, '\t', '\"', "Windows-1250", false);
                        // The same fourth-row test as for CSV, but only the "sprzedawca" marker is
                        // checked here.
                        if (tab.Rows[3][0].ToString().ToLower() == "sprzedawca")
                        {
                            var dok = XMLs.PreDokumentConverter.ConvertBrw(tab);
                            d1.Add(dok);
                            zaczytano = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        if (ex is OperationCanceledException) throw;
                    }
                }
            }

            if (!zaczytano)
            {
                // Reached only when every reader failed or found no known layout; the message
                // names just the file, not its folder.
                throw new Exception("Błąd podczas wczytywania pliku " + Path.GetFileName(sciezka) + ": nierozpoznany schemat pliku");
            }
            // Usually holds one document; the four collection readers can contribute several or
            // none.
            return d1;
        }
    }
}
