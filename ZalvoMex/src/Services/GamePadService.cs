/*
 * Wraps a game pad handler. Start loads the driver from a purple-controller folder under the app
 * base directory. After a successful load it forwards each GamePadChanged from the handler as
 * GamePadStatusChanged. In test mode the load is skipped and treated as a success.
 * UpdateGamePadCount caps the handler's connected count at four. Dispose ends the subscription,
 * then disposes the handler, and runs only once.
 */
using Formula.Controller;
using Formula.Controller.GamePads;
using Formula.Core.Extensions;
using Formula.Services.Log.Handlers;
using System;
using System.Reactive.Disposables;
using System.Windows;
using ZalvoMex.Infrastructure;
using ZalvoMex.Models;
using ZalvoMex.Services.Agent;
using ReactiveUI;
using System.IO;
using System.Reactive.Linq;

namespace ZalvoMex.Services
{
    /// <summary>
    /// GamePadService
    /// </summary>
    public class GamePadService : IDisposable, IGamePadService
    {
        #region Constants

        /// <summary>
        /// Upper bound used by UpdateGamePadCount. For example, six connected pads are reported as
        /// four.
        /// </summary>
        private const int GamePadCountLimit = 4;

        private const string PurpleControllerFolder = "purple-controller";

        #endregion Constants

        #region Fields
        private readonly IGamePadHandler _gamePadHandler;

        /// <summary>
        /// Owns the subscription made in Start, so Dispose can end it.
        /// </summary>
        private readonly CompositeDisposable _generalEventDisposables;

        private readonly ILogHandler _logHandler;

        private bool _disposed;
        private EventHandler _updatedGamePadInformationHandler;
        private bool _talkWindowActivate = false;
        private readonly bool _isTest;

        #endregion Fields

        /// <param name="isTest">In test mode the pads are used without loading the driver from its folder.</param>
        public GamePadService(IGamePadHandler gamePadHandler, ILogHandler logHandler, bool isTest = false)
        {
            _gamePadHandler = gamePadHandler;
            _generalEventDisposables = new CompositeDisposable();
            _logHandler = logHandler;
            _isTest = isTest;
        }

        /// <summary>
        /// Custom accessors keep subscribers in a private delegate, which Start's subscription
        /// invokes.
        /// </summary>
        public event EventHandler GamePadStatusChanged
        {
            add => _updatedGamePadInformationHandler += value;
            remove => _updatedGamePadInformationHandler -= value;
        }

        public bool IsOccuredLoadError { get; private set; }

        public bool IsEnable { get; private set; }

        /// <summary>
        /// Loads the driver from purple-controller beside the program and follows the pads from then on.
        /// </summary>
        public void Start()
        {
            // A repeat Start after success returns here. After a load error IsEnable stays false,
            // so the next Start tries to load again.
            if (IsEnable)
                return;

            var controllerPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, PurpleControllerFolder);
            // When _isTest is true, the && short-circuits: Load is never called and
            // IsOccuredLoadError becomes false.
            IsOccuredLoadError = !_isTest && !_gamePadHandler.Load(controllerPath);
            if (IsOccuredLoadError)
            {
                _logHandler.WriteError($"Game pad driver not loaded from {controllerPath}");
                return;
            }

            IsEnable = true;
            // Events are relayed only from this point on, so pad changes that happen before Start
            // raise nothing.
            _generalEventDisposables.Add(Observable.FromEventPattern(h => _gamePadHandler.GamePadChanged += h, h => _gamePadHandler.GamePadChanged -= h)
                                                   .Subscribe(_ => _updatedGamePadInformationHandler?.Invoke(this, EventArgs.Empty)));
        }

        /// <summary>
        /// The connected pads, at most four.
        /// </summary>
        public int UpdateGamePadCount() => Math.Min(_gamePadHandler.ConnectedCount, GamePadCountLimit);

        public void Dispose()
        {
            if (_disposed)
                return;

            _disposed = true;
            // The subscription ends before the handler it listens to is disposed.
            _generalEventDisposables.Dispose();
            _gamePadHandler.Dispose();
        }
    }
}
