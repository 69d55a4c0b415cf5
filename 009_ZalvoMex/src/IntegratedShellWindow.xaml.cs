using System;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using ReactiveUI;
using Splat;
using Formula.Services.Log.Handlers;
using Formula.Storage;
using Formula.View.Core;
using ZalvoMex.Controls;
using ZalvoMex.Cef;
using ZalvoMex.Services;

using ZalvoMex.Views.Bases;

namespace ZalvoMex
{
    public partial class IntegratedShellWindow : IAppShellWindow
    {
        /// <summary>
        /// These services come from the Splat locator on first use, not in the constructor, so the
        /// window can be built before they are registered. A lookup that finds nothing is cached as
        /// null.
        /// </summary>
        private readonly Lazy<AppSettingProcessor> _appSettingProcessor = new Lazy<AppSettingProcessor>(() => Locator.Current.GetService<AppSettingProcessor>());
        private readonly Lazy<ILogHandler> _logHandler = new Lazy<ILogHandler>(() => Locator.Current.GetService<ILogHandler>());
        private readonly Lazy<ISpecialTooltipService> _specialTooltipService = new Lazy<ISpecialTooltipService>(() => Locator.Current.GetService<ISpecialTooltipService>());
        private readonly Lazy<IFileStorageService> _fileStorageService = new Lazy<IFileStorageService>(() => Locator.Current.GetService<IFileStorageService>());
        private readonly Lazy<INavigateService> _navigateService = new Lazy<INavigateService>(() => Locator.Current.GetService<INavigateService>());
        private readonly Lazy<IWindowLayoutController> _windowLayoutController = new Lazy<IWindowLayoutController>(() => Locator.Current.GetService<IWindowLayoutController>());

        /// <summary>
        /// Nullable, so "no saved rect" stays distinct from an empty Rect.
        /// </summary>
        private Rect? _restoreRect;
        private bool _applyWindowLayout;
        /// <summary>
        /// Kept separate from _applyWindowLayout; the two flags are not interchangeable.
        /// </summary>
        private bool _isApplyingWindowPlacement;
    }
}
