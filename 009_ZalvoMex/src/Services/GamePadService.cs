using Formula.Controller;
using Formula.Controller.GamePads;
using Formula.Controller.Stuffs;
using Formula.Core.Extensions;
using Formula.Services.Log.Handlers;
using System;
using System.Reactive.Disposables;
using System.Windows;
using ZalvoMex.Core.Constants;
using ZalvoMex.Infrastructure;
using ZalvoMex.Models;
using ZalvoMex.Services.Agent;
using ZalvoMex.Services.Session;
using ZalvoMex.Views.Stuffs;
using ReactiveUI;

namespace ZalvoMex.Services
{
    /// <summary>
    /// GamePadService
    /// </summary>
    public class GamePadService : IDisposable, IGamePadService
    {
        #region Constants

        /// <summary>
        /// Upper bound on the number of game pads, fixed at four.
        /// </summary>
        private const int GamePadCountLimit = 4;

        /// <summary>
        /// A folder name, not a path; it has to be combined with a base directory.
        /// </summary>
        private const string PurpleControllerFolder = "purple-controller";

        #endregion Constants

        #region Fields
        private readonly IGamePadHandler _gamePadHandler;

        /// <summary>
        /// Disposing the CompositeDisposable disposes every subscription added to it at once.
        /// </summary>
        private readonly CompositeDisposable _generalEventDisposables;

        private readonly ILogHandler _logHandler;

        private bool _disposed;
        private EventHandler _updatedGamePadInformationHandler;
        private bool _talkWindowActivate = false;
        /// <summary>
        /// Readonly, so test mode is fixed at construction.
        /// </summary>
        private readonly bool _isTest;

        #endregion Fields
    }
}
