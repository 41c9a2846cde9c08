/*
 * Shows error balloons from a tray icon that is hidden except while a balloon is displayed. The
 * constructor and ShowNotification both marshal their work onto the WPF application dispatcher, so
 * they can be called from worker threads but need Application.Current to exist.
 */
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Resources;
using Application = System.Windows.Application;

namespace NexoImporterFakturXML
{
    public class NotificationManager
    {
        private System.Windows.Forms.NotifyIcon _notifyIcon;

        public NotificationManager()
        {
            // Ikona zasobu
            Application.Current.Dispatcher.Invoke(() =>
            {
                _notifyIcon = new System.Windows.Forms.NotifyIcon();
                var stream = Application.GetResourceStream(new Uri("pack://application:,,,/ikonka2.ico"));
                // If no resource stream comes back, the stock error icon is used instead.
                if (stream != null)
                {
                    _notifyIcon.Icon = new Icon(stream.Stream);
                    stream.Stream.Dispose(); // zamknij strumien
                }
                else
                {
                    _notifyIcon.Icon = SystemIcons.Error; // fallback
                }
                _notifyIcon.Visible = false; // ukryta na start
            });
        }

        /// <summary>
        /// The message must not be null. Text over 200 characters is cut to 200 plus an ellipsis,
        /// so 250 characters become 203.
        /// </summary>
        public void ShowNotification(string title, string message, ToolTipIcon iconType = ToolTipIcon.Error)
        {
            // Skrócenie długiego tekstu => Windows wyrzuca wyjątek (ArgumentOutOfRangeException) przy zbyt długich tekstach
            string shortMessage = message.Length > 200 ? message.Substring(0, 200) + "..." : message;

            Application.Current.Dispatcher.Invoke(() =>
            {
                if (_notifyIcon == null) return;

                _notifyIcon.Visible = true;
                _notifyIcon.ShowBalloonTip(5000, title, shortMessage, iconType);

                // The timer fires one second after the 5000 ms balloon, hides the icon and stops
                // itself; each call creates its own timer.
                var timer = new System.Windows.Threading.DispatcherTimer { Interval = TimeSpan.FromSeconds(6) };
                timer.Tick += (sender, args) =>
                {
                    _notifyIcon.Visible = false;
                    ((System.Windows.Threading.DispatcherTimer)sender).Stop();
                };
                timer.Start();
            });
        }

        ~NotificationManager()
        {
            // The tray icon is released only when this instance is finalised.
            _notifyIcon?.Dispose();
        }
    }
}
