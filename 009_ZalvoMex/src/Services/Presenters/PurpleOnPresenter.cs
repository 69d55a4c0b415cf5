using AutoMapper;
using Formula.Agents.PurpleOn;
using Formula.Core.Extensions;
using Formula.Data.Events.Domain;
using Formula.Data.Models;
using Formula.Services.Log.Handlers;
using Lottie.Schema;
using ZalvoMex.Converters;
using ZalvoMex.Models;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.PurpleOn;
using ZalvoMex.Services.UpdateCenter;
using ReactiveUI;
using Splat;
using System;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;

namespace ZalvoMex.Services.Presenters
{
    /// <summary>
    /// Presents game progress and game state for the companion app; context and service are
    /// resolved lazily through the Lazy fields.
    /// </summary>
    public class PurpleOnPresenter : ProgressPresenterBase, IPresenter, IGameStatePresenter
    {
        #region Private Fields
        private readonly Lazy<PurpleOnContext> _lazyPurpleOnContext;
        private readonly Lazy<IPurpleOnService> _lazyPurpleOnService;

        /// <summary>
        /// Step size used to split progress before it is forwarded.
        /// </summary>
        private readonly int _progressSplit;
        /// <summary>
        /// Last forwarded progress value, compared with new values so the same progress is not sent
        /// twice.
        /// </summary>
        private int _previousProgress;

        private PurpleOnContext _purpleOnContext;
        private IPurpleOnService _purpleOnService;
        #endregion
    }
}
