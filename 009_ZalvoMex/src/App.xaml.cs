using System;
using System.Net.Http.Headers;
using System.Reactive.Disposables;
using System.Windows;
using Formula.Domain;
using Formula.Services.Log;
using Formula.Services.Log.Handlers;
using ZalvoMex.Models;
using ZalvoMex.Services;
using ZalvoMex.Views;
using Splat;

namespace ZalvoMex
{
    /// <inheritdoc cref="App"/>
    /// <summary>
    ///     App.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class App : IDisposable
    {
        /// <summary>
        /// Raises the per-client connection limit from the default of 2, noted beside it, to 20.
        /// </summary>
        private const int DefaultMaxConnectionsPerClient = 20; // default=2
        /// <summary>
        /// Startup waits up to 5000 ms, that is 5 seconds, for an earlier instance.
        /// </summary>
        private const int WaitForPreviousInstanceTimeoutMilliseconds = 5000;

        private bool _isDisposed;
        private ILogHandler _mLogHandler;

        #region Properties

        /// <inheritdoc />
        public void Dispose()
        {
            // The splash is torn down before the disposed flag is checked, so it runs on every
            // Dispose call and not just the first.
            Views.SplashPlaceholder.DestorySplash();
            if (!_isDisposed)
                _isDisposed = true;
        }

        #endregion
    }
}
