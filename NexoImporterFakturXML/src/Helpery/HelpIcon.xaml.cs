/*
 * Shows a clickable help icon that opens a popup displaying PopupContent.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace NexoImporterFakturXML
{
    public partial class HelpIcon : UserControl
    {
        /// <summary>
        /// The default is null; the value reaches the popup only when the icon is clicked.
        /// </summary>
        public static readonly DependencyProperty PopupContentProperty =
            DependencyProperty.Register(nameof(PopupContent), typeof(object), typeof(HelpIcon), new PropertyMetadata(null));

        public object PopupContent
        {
            get => GetValue(PopupContentProperty);
            set => SetValue(PopupContentProperty, value);
        }

        public HelpIcon()
        {
            InitializeComponent();
        }

        private void IconBorder_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The popup gets PopupContent through its DataContext, which is set again on every
            // click.
            HelpPopup.DataContext = PopupContent;
            HelpPopup.IsOpen = true;
            // Marks the click as handled so parent elements do not react to it as well.
            e.Handled = true;
        }
    }
}
