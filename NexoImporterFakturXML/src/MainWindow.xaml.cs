/*
 * Declares static state for the main window: a one-second timer with counters for elapsed and
 * configured seconds, a lock object, the folder for automatic operations, a 15-second grace span
 * for files with errors, the import mode and the name of the file being loaded. Being static,
 * these fields are shared by every MainWindow instance.
 */
using System;
using System.Collections.Concurrent;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Net.Mail;
using System.Security;
using System.Security.Principal;
using System.Threading;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml.Serialization;
using DateTime = System.DateTime;
using Point = System.Windows.Point;
using Color = System.Windows.Media.Color;
using erpLinker_EDI_XML;
using GenericParsing;
using InsERT;
using Microsoft.Data.SqlClient;
using Microsoft.Web.WebView2.Core;
using NexoHelper;
using Path = System.IO.Path;
using Application = System.Windows.Application;
using NumberStyles = System.Globalization.NumberStyles;
using RadioButton = System.Windows.Controls.RadioButton;
using zenrilor.PreEncjeERP;

namespace NexoImporterFakturXML
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        private static object timerLock = new object();

        private static bool LadowanieUI = true;
        /// <summary>
        /// The interval is 1000 ms, and System.Timers.Timer raises Elapsed on a thread-pool thread
        /// rather than the WPF UI thread.
        /// </summary>
        private static System.Timers.Timer timerAutoOperacji = new System.Timers.Timer(1000); //1sek.
        private static int timerAutoOperacji_Sekund = 0;
        private static int autoOperUstawionoSekund = 60;
        private static int ileWyswietlonoRazyMsgBoxZTimera = 0;
        private static string autoOperFolder = "";
        private static readonly TimeSpan KarencjaPlikuZBledem = TimeSpan.FromSeconds(15);

        private static ETrybImportu TrybImport = ETrybImportu.Reczny;

        private static string WczytywanyPlik = "";
    }
}
