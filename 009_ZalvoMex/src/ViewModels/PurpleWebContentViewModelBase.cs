using System;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Security.Cryptography.X509Certificates;
using ZalvoMex.Core.Enums;
using ZalvoMex.Core.Js;
using ZalvoMex.Core.Util;
using ZalvoMex.Messages;
using ZalvoMex.Models;
using ZalvoMex.Services.Mapping;
using ZalvoMex.Services.Agent;
using ZalvoMex.Services.Tracking;
using ZalvoMex.Services.WebService;
using Splat;
using Timer = System.Windows.Forms.Timer;

namespace ZalvoMex.ViewModels
{
    /// <summary>
    /// Web content base; the home URI change handler is stored in a field so subscribers can be
    /// added and removed.
    /// </summary>
    public class PurpleWebContentViewModelBase : CALVENIXContentViewModelBase, IWebContentMenuViewModel
    {
        private EventHandler<EventArgs> _homeUriChanged;

        /// <summary>
        /// Whether the web view is attached; it is kept apart from the path it shows.
        /// </summary>
        private bool _isAttached;

        private string _path;

        private readonly ILogger _logger;
    }
}
