using System.Windows;
using System.Windows.Controls;
using ZalvoMex.Views.Bases;

namespace ZalvoMex.Views
{
    /// <summary>
    /// GeneralWebView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class GeneralWebView : UserControl
    {
        /// <summary>
        /// A plain dependency property with no change callback, so assigning new settings does not
        /// by itself rebuild anything here.
        /// </summary>
        public static readonly DependencyProperty BrowserSettingsProperty =
            DependencyProperty.Register(
                nameof(BrowserSettings),
                typeof(PurpleBrowserSettings),
                typeof(GeneralWebView),
                new PropertyMetadata(default(PurpleBrowserSettings)));

        public PurpleBrowserSettings BrowserSettings
        {
            get => (PurpleBrowserSettings)GetValue(BrowserSettingsProperty);
            set => SetValue(BrowserSettingsProperty, value);
        }
    }
}
