using Formula.Core.Diagnostics;
using Formula.Core.Extensions;
using Formula.Services.Log.Handlers;
using JetBrains.Annotations;
using ZalvoMex.Handlers;
using ZalvoMex.Properties;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows;
using ZalvoMex.Common;
using ZalvoMex.UI.SendReport;
using ZalvoMex.Utility.Extensions;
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

        private EventHandler _shutdownRequested;
    }
}
