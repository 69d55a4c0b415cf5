using Formula.Core.Extensions;
using Formula.Services.Log.Handlers;
using JetBrains.Annotations;
using ZalvoMex.Handlers;
using ZalvoMex.Properties;
using System;
using System.Linq;
using System.Reflection;
using ZalvoMex.Controls;
using Formula.Core.IoC;
using ZalvoMex.Helpers;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using System.Threading.Tasks;
using Formula.Storage.Blob;
using MvvmDialogs;
using ZalvoMex.ViewModels;
using System.Drawing;
using System.Windows;
using ZalvoMex.Common;
using Application = System.Windows.Application;

namespace ZalvoMex.Services
{
    /// <summary>
    /// TrayMenu
    /// </summary>
    [SuppressMessage("ReSharper", "LocalizableElement", Justification = "Targeted from all languages")]
    public class SystemTrayService : ISystemTrayService, IDisposable
    {
        private const string SendInternalErrorReportKey = "SendInternalErrorReportWindowTitle";

        /// <summary>
        /// Resource keys for the tray menu texts.
        /// </summary>
        private const string PurpleOpenKey = "PURPLEOpen";

        private const string ShutdownKey = "ShutdownApp";

        private readonly AppManager _appManager;

        private readonly Icon _ico;

        private readonly ILogHandler _logHandler;

        private readonly MaintenanceRoleCheckHandler _maintenanceRoleCheckHandler;

        private bool _disposed;

        /// <summary>
        /// Whether the menu item for sending an error report is offered.
        /// </summary>
        private bool _isEnableReport;

        /// <summary>
        /// Tray icon; it must be disposed or the icon stays in the tray after exit.
        /// </summary>
        private System.Windows.Forms.NotifyIcon _notify;

        /// <summary>
        /// The tray menu's shutdown: it ends the program after the modules and the agent.
        /// </summary>
        private EventHandler _shutdownRequested;

        public SystemTrayService(AppManager appManager, ILogHandler logHandler, MaintenanceRoleCheckHandler maintenanceRoleCheckHandler)
        {
            _appManager = appManager;
            _ico = Icon.ExtractAssociatedIcon(Assembly.GetEntryAssembly().Location);
            _logHandler = logHandler;
            _maintenanceRoleCheckHandler = maintenanceRoleCheckHandler;
            _shutdownRequested = (sender, args) => _ = _appManager.ShutdownAsync();
        }

        public event EventHandler Normalized;

        /// <summary>
        /// Puts the icon in the tray with its menu: open, shutdown, and for maintenance roles the
        /// error report.
        /// </summary>
        public void Create()
        {
            if (_notify != null)
                return;

            var menu = new System.Windows.Forms.ContextMenu(new System.Windows.Forms.MenuItem[]
            {
                new TrayMenuItem(PurpleOpenKey, (sender, args) => Normalize()),
                new TrayMenuItem(ShutdownKey, _shutdownRequested)
            });
            _notify = new System.Windows.Forms.NotifyIcon { Icon = _ico, ContextMenu = menu, Text = $"PURPLE {VersionHelper.Version}", Visible = true };
            _notify.DoubleClick += (sender, args) => Normalize();
            SetTrayText();
            _ = OfferErrorReportAsync();
        }

        // The error report item.
        /// <summary>
        /// Adds the error report item at the top of the menu once the user is known to hold a
        /// maintenance role; it opens the report dialog over the main window.
        /// </summary>
        private async Task OfferErrorReportAsync()
        {
            _isEnableReport = await _maintenanceRoleCheckHandler.HasNonSessionMaintenanceRoleAsync();
            if (!_isEnableReport || _notify == null)
                return;

            var l10NService = IoC.Resolve<IL10NService>();
            var item = new TrayMenuItem(SendInternalErrorReportKey, (sender, args) => IoC.Resolve<IDialogService>().ShowDialog(
                Application.Current.MainWindow?.DataContext as INotifyPropertyChanged,
                new ErrorReportViewModel(IoC.Resolve<IBlobStorageService>(), IoC.Resolve<ILogDHandler>(), ErrorReportViewModel.DefaultFileSizeLimit)
                {
                    Title = l10NService.GetValueOrKey(SendInternalErrorReportKey)
                }));
            item.UpdateText(l10NService);
            _notify.ContextMenu.MenuItems.Add(0, item);
        }

        /// <summary>
        /// Hides the main window; the tray icon brings it back. Both run on the window's thread, whichever
        /// thread asks (a game's start or close, the close button).
        /// </summary>
        public void Minimize() => Application.Current.Dispatcher.Invoke(() =>
        {
            Create();
            Application.Current.MainWindow?.Hide();
        });

        public void Normalize() => Application.Current.Dispatcher.Invoke(() =>
        {
            var window = Application.Current.MainWindow;
            if (window != null)
            {
                window.Show();
                window.WindowState = WindowState.Normal;
                window.Activate();
            }

            Normalized?.Invoke(this, EventArgs.Empty);
        });

        public void RemoveSystemTray()
        {
            if (_notify == null)
                return;

            _notify.Visible = false;
            _notify.Dispose();
            _notify = null;
        }

        /// <summary>
        /// The menu's texts in the launcher's language, again after it changes.
        /// </summary>
        public void SetTrayText()
        {
            if (_notify == null)
                return;

            var l10NService = IoC.Resolve<IL10NService>();
            foreach (var item in _notify.ContextMenu.MenuItems.OfType<TrayMenuItem>())
                item.UpdateText(l10NService);
        }

        public void Dispose()
        {
            if (_disposed)
                return;

            _disposed = true;
            RemoveSystemTray();
            _ico.Dispose();
        }
    }
}
