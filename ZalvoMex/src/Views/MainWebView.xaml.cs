using System.Windows;
using System.Windows.Controls;
using CefSharp;
using CefSharp.WinForms;
using Formula.Infrastructure.Logging;
using Formula.View.Core;
using ZalvoMex.Infrastructure;
using ZalvoMex.Services.Chromium;
using ZalvoMex.Services.Multilingual;
using ZalvoMex.Services.UI;
using ZalvoMex.Utilities;
using ZalvoMex.Views.Bases;

namespace ZalvoMex.Views
{
    /// <summary>
    /// MainWebView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class MainWebView : MainWebViewBase
    {
        /// <summary>
        /// The property name is given as a literal rather than nameof, so the string must match the
        /// wrapper name exactly. It defaults to null, and OnAddressChanged runs on every change.
        /// </summary>
        public static readonly DependencyProperty AddressProperty = DependencyProperty.Register(
            "Address", typeof(string), typeof(MainWebView),
            new UIPropertyMetadata(null, OnAddressChanged));

        /// <summary>
        /// There is no metadata, so the default is null and no callback runs when the value
        /// changes.
        /// </summary>
        public static readonly DependencyProperty BrowserContextProperty = DependencyProperty.Register(
            nameof(BrowserContext), typeof(BrowserContextHandler),
            typeof(MainWebView));

        /// <summary>
        /// Bubbles up from the view, so handlers on ancestor elements also receive it unless it is
        /// marked handled.
        /// </summary>
        public static readonly RoutedEvent BrowserLoadedEvent =
            EventManager.RegisterRoutedEvent("BrowserLoaded", RoutingStrategy.Bubble, typeof(NativeRoutedEventHandler), typeof(MainWebView));

        /// <summary>
        /// Defaults to false; OnShowDevToolsPropertyChanged runs only when the value actually
        /// changes.
        /// </summary>
        public static readonly DependencyProperty ShowDevToolsProperty = DependencyProperty.Register(
            nameof(ShowDevTools), typeof(bool), typeof(MainWebView),
            new PropertyMetadata(default(bool), OnShowDevToolsPropertyChanged));

        /// <summary>
        /// Unlike the copy on GeneralWebView, this one has a change callback, so assigning settings
        /// has an effect here.
        /// </summary>
        public static readonly DependencyProperty BrowserSettingsProperty =
            DependencyProperty.Register(
                nameof(BrowserSettings),
                typeof(PurpleBrowserSettings),
                typeof(MainWebView),
                new PropertyMetadata(default(PurpleBrowserSettings), OnBrowserSettingsPropertyChanged));
    }
}
