using System.Windows;

namespace NexoImporterFakturXML
{
    /// <summary>
    /// Okienko "proszę czekać" pokazywane podczas uruchamiania Subiekta nexo PRO
    /// </summary>
    public partial class LoadingWindow : Window
    {
        /// <summary>
        /// Holds no logic. Whoever shows this window also closes it.
        /// </summary>
        public LoadingWindow()
        {
            InitializeComponent();
        }
    }
}
