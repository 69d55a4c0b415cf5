/*
 * A dialog view model that hosts a web page in a Chromium browser. Load gives each call a fresh
 * view id, records the address, and gets or creates a browser keyed by that id from the shared
 * browser manager before starting to load. Disposal removes that browser from the manager. Minimum
 * width and height start at 300 and are checked when set: negative, NaN or infinite values are
 * logged and replaced by the default. Every other property raises its notice only when its value
 * changes.
 */
using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Threading;
using CefSharp;
using Formula.Core.Extensions;
using Formula.Data;
using Formula.Data.Game;
using Formula.Services.Log.Handlers;
using Formula.Utilities;
using Formula.View.Core;
using MvvmDialogs;
using ZalvoMex.Cef;
using ZalvoMex.Models;
using ZalvoMex.Services.WebService;
using ZalvoMex.ViewModels.Bases;
using ReactiveUI;

namespace ZalvoMex.ViewModels
{
    public partial class WebformViewModel : DialogViewModelBase
    {
        private const string AboutBlank = "about:blank";

        /// <summary>
        /// Lower bound used as the starting minimum window size.
        /// </summary>
        private const int DefaultMinWidth = 300;

        /// <summary>
        /// Also used as the fallback when an invalid MinHeight is set.
        /// </summary>
        private const int DefaultMinHeight = 300;

        private readonly ChromiumWebBrowserManager _chromiumWebBrowserManager;

        private readonly ILogHandler _logHandler;

        private readonly IWebContentsController _webContentsController;

        private double _devicePixelRatio;

        private Point _windowLocation;

        public WebformViewModel(ILogHandlerProvider logHandlerProvider,
            ChromiumWebBrowserManager chromiumWebBrowserManager,
            IWebContentsController webContentsController)
        {
            // The handler is named after this class and is used to log rejected minimum sizes.
            _logHandler = logHandlerProvider.CreateLogHandler(nameof(WebformViewModel));
            _chromiumWebBrowserManager = chromiumWebBrowserManager;
            _webContentsController = webContentsController;

            // Sets the countdown text of the base dialog as soon as the form exists.
            ShowWindowCountdownMessage = WebFormLocalize.CenterOpenCountdownMessage;
        }

        #region Disposed

        /// <summary>
        /// The form's browser goes with it.
        /// </summary>
        protected override void DisposeManagedResource()
        {
            // BrowserContext stays null until Load runs, so a form that was never loaded has
            // nothing to remove.
            if (BrowserContext != null)
                _chromiumWebBrowserManager.Remove(BrowserContext.Key);
            // The browser is removed before the base releases its own resources.
            base.DisposeManagedResource();
        }

        #endregion
        
        #region NotifyProperty

        private string _address;

        private bool _isLobbyWebPopup;

        private bool _isPreloadHidden;

        /// <summary>
        /// Starting at the defaults means the getters return 300 before anything is set.
        /// </summary>
        private double _minHeight = DefaultMinHeight;

        private double _minWidth = DefaultMinWidth;

        private bool _showDevTools;

        private Uri _targetUri;

        private string _viewId;

        #endregion

        #region Properties

        public WebBrowserContext BrowserContext { get; private set; }

        public override double MinHeight
        {
            get => _minHeight;
            set
            {
                // Equal values are skipped before validation, so an unchanged size raises no
                // notification.
                if (_minHeight == value)
                    return;

                // For example -5 is logged and stored as 300, while 450 is stored as given.
                _minHeight = ValidateMinSize(value, nameof(MinHeight));
                // Raised even when validation replaced the value. Because the equality test uses
                // the raw input, setting an invalid value while already at 300 still raises a
                // notice.
                OnPropertyChanged();
            }
        }

        public override double MinWidth
        {
            get => _minWidth;
            set
            {
                if (_minWidth == value)
                    return;

                _minWidth = ValidateMinSize(value, nameof(MinWidth));
                OnPropertyChanged();
            }
        }

        public ReactiveCommand<System.ComponentModel.CancelEventArgs, System.Reactive.Unit> Command { get; }

        /// <summary>
        /// Gets the address for <see cref="TargetUri"/>.
        /// </summary>
        public string Address
        {
            get => _address;
            private set
            {
                if (_address == value)
                {
                    return;
                }
                _address = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets the target URI for <see cref="WebBrowser"/>.
        /// </summary>
        public Uri TargetUri
        {
            get => _targetUri;
            private set
            {
                // Uri's == compares the addresses by value, so an equal Uri raises no notice.
                if (_targetUri == value)
                {
                    return;
                }
                _targetUri = value;
                OnPropertyChanged();
            }
        }

        public string ViewId
        {
            get => _viewId;
            private set
            {
                if (_viewId == value)
                {
                    return;
                }
                _viewId = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets a value indicating whether its JavaScript communication is available.
        /// </summary>
        public bool CanExecuteJavaScript { get; private set; }

        public bool ShowDevTools
        {
            get => _showDevTools;
            private set
            {
                if (_showDevTools == value)
                {
                    return;
                }
                _showDevTools = value;
                OnPropertyChanged();
            }
        }

        public bool IsLobbyWebPopup
        {
            get => _isLobbyWebPopup;
            set
            {
                if (_isLobbyWebPopup == value)
                {
                    return;
                }
                _isLobbyWebPopup = value;
                OnPropertyChanged();
            }
        }

        public bool IsPreloadHidden
        {
            get => _isPreloadHidden;
            set
            {
                if (_isPreloadHidden == value)
                {
                    return;
                }

                _isPreloadHidden = value;
                OnPropertyChanged();
            }
        }
        #endregion

        /// <summary>
        /// Loads the address in a popup browser of the form's own.
        /// </summary>
        public void Load(string address)
        {
            // The "N" format gives 32 hex digits with no hyphens. A new id on every call means
            // each load gets its own browser key.
            ViewId = Guid.NewGuid().ToString("N");
            // An address that is not an absolute URI makes this constructor throw, after ViewId
            // has already changed but before Address and BrowserContext do.
            TargetUri = new Uri(address);
            Address = address;
            // An existing browser for the key is reused; otherwise the manager creates one, and
            // disposal later removes it by this key.
            BrowserContext = _chromiumWebBrowserManager.GetOrCreate(new WebBrowserKey(ViewId, true, BrowserPlatform.Wpf));
            // Loading starts on the browser context; TargetUri and Address only record what was
            // asked for.
            BrowserContext.Load(address);
        }

        /// <summary>
        /// A minimum size that is not a size is logged, and the default minimum kept.
        /// </summary>
        private double ValidateMinSize(double value, string propertyName)
        {
            // NaN fails value >= 0, so it is rejected together with negative and infinite values.
            if (value >= 0 && !double.IsInfinity(value))
                return value;

            _logHandler.WriteError($"{propertyName} {value} is not a size.");
            // Any property name other than MinWidth gets the height default.
            return propertyName == nameof(MinWidth) ? DefaultMinWidth : DefaultMinHeight;
        }
    }
}
