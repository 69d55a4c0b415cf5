using System;
using System.Windows;
using System.Windows.Controls;

namespace ZalvoMex.Views
{
    /// <summary>
    /// SplashPlaceholder.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class SplashPlaceholder : UserControl
    {
        /// <summary>
        /// The placeholder the shell shows last; DestorySplash hides it.
        /// </summary>
        private static SplashPlaceholder _current;

        public SplashPlaceholder()
        {
            _current = this;
        }

        /// <summary>
        /// Hides the splash placeholder shown by the shell, if any.
        /// </summary>
        public static void DestorySplash()
        {
            var current = _current;
            _current = null;
            current?.Dispatcher.BeginInvoke(new Action(() => current.Visibility = Visibility.Collapsed));
        }
    }
}
