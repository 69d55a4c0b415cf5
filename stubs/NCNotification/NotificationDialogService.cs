// Stands in for NCNotification's NotificationDialogService: shows a toast as a plain WPF popup at the bottom right of the work area.
using System.Windows;
using System.Windows.Controls;
using NCNotification.Core.Configuration;

namespace NCNotification.Services
{
    public class NotificationDialogService
    {
        private Window _window;

        /// <summary>
        /// Shows the content in the popup, drawn by the configuration's template; one popup at a time.
        /// </summary>
        public void ShowNotificationWindow(object content, NotificationConfiguration configuration)
        {
            ClearNotifications();
            var workArea = SystemParameters.WorkArea;
            _window = new Window
            {
                Width = configuration.Width,
                Height = configuration.Height,
                Left = workArea.Right - configuration.Width - configuration.Margin,
                Top = workArea.Bottom - configuration.Height - configuration.Margin,
                WindowStyle = WindowStyle.None,
                ResizeMode = ResizeMode.NoResize,
                ShowInTaskbar = false,
                ShowActivated = false,
                Topmost = true,
                Content = new ContentControl
                {
                    Content = content,
                    ContentTemplate = Application.Current?.TryFindResource(configuration.TemplateName) as DataTemplate
                }
            };
            _window.Show();
        }

        /// <summary>
        /// Closes the popup on screen.
        /// </summary>
        public void ClearNotifications()
        {
            _window?.Close();
            _window = null;
        }
    }
}
