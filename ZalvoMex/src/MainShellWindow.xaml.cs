/*
 * Code-behind for the main shell window. It has three bool dependency properties named for left,
 * right and window command visibility, and six services wrapped in Lazy. It also keeps an optional
 * restore rectangle and a flag for applying the window layout.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using AutoMapper.Configuration;
using Formula.View.Core;
using Formula.Services.Log;
using Formula.Services.Log.Handlers;
using ZalvoMex.Extensions;
using ZalvoMex.Handlers;
using ZalvoMex.Models;
using ZalvoMex.Services;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.Modules;
using ZalvoMex.Views;
using ZalvoMex.Views.Bases;
using ReactiveUI;

namespace ZalvoMex
{
    public partial class MainShellWindow : MainShellWindowBase
    {
        #region Dependency Properties

        #region IsLeftCommandsVisible

        
        /// <summary>
        /// Defaults to false, unlike the right and window flags, which default to true.
        /// </summary>
        public static readonly DependencyProperty IsLeftCommandsVisibleProperty = DependencyProperty.Register(
            nameof(IsLeftCommandsVisible),
            typeof(bool),
            typeof(MainShellWindow),
            new PropertyMetadata(default(bool)));

        public bool IsLeftCommandsVisible
        {
            // Reads through GetValue so that bindings, styles and animations on the property are
            // seen. Keep logic out of this wrapper, because XAML and bindings set the property
            // without calling it.
            get => (bool)GetValue(IsLeftCommandsVisibleProperty);
            set => SetValue(IsLeftCommandsVisibleProperty, value);
        }
        #endregion IsLeftCommandsVisible

        #region IsRightCommandsVisible

        
        public static readonly DependencyProperty IsRightCommandsVisibleProperty = DependencyProperty.Register(
            nameof(IsRightCommandsVisible),
            typeof(bool),
            typeof(MainShellWindow),
            new PropertyMetadata(true));

        public bool IsRightCommandsVisible
        {
            get => (bool)GetValue(IsRightCommandsVisibleProperty);
            set => SetValue(IsRightCommandsVisibleProperty, value);
        }

        #endregion

        #region IsWindowCommandsVisible

        
        /// <summary>
        /// Default true, like IsRightCommandsVisible.
        /// </summary>
        public static readonly DependencyProperty IsWindowCommandsVisibleProperty = DependencyProperty.Register(
            nameof(IsWindowCommandsVisible),
            typeof(bool),
            typeof(MainShellWindow),
            new PropertyMetadata(true));

        public bool IsWindowCommandsVisible
        {
            get => (bool)GetValue(IsWindowCommandsVisibleProperty);
            set => SetValue(IsWindowCommandsVisibleProperty, value);
        }

        #endregion

        #endregion Dependency Properties

        #region Fields

        /// <summary>
        /// Held in Lazy, so each service value is produced only on the first read of Value.
        /// </summary>
        private readonly Lazy<AppSettingProcessor> _appSettingProcessor;
        private readonly Lazy<ILogHandler> _logHandler;
        private readonly Lazy<ISpecialTooltipService> _specialTooltipService;
        private readonly Lazy<INavigationViewContext> _navigationViewContext;
        private readonly Lazy<INavigateService> _navigateService;
        private readonly Lazy<IWindowLayoutController> _windowLayoutController;

        /// <summary>
        /// Nullable, so null stands for no rectangle held.
        /// </summary>
        private Rect? _restoreRect;

        private bool _applyWindowLayout;
        #endregion Fields

    }
}
