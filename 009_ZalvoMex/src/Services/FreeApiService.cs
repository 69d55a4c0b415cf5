namespace ZalvoMex.Services
{
    using System;
    using System.Threading.Tasks;

    using Formula.Data.Game;
    using Formula.Domain;
    using Formula.Services.Platform.Services;
    using Formula.Core;

    using ZalvoMex.Infrastructure;
    using ZalvoMex.Common.Shared;

    /// <summary>
    /// Lazily creates one API gate shared by callers; the lock and init task stop two threads from
    /// creating it twice.
    /// </summary>
    public class FreeApiService : IFreeApiService, IDisposable
    {
        private readonly object _gateLock = new object();

        private readonly IGateFactory _gateFactory;

        private readonly IMapLoggerFactory _mapLoggerFactory;

        /// <summary>
        /// Volatile so readers outside the lock see a fully published gate.
        /// </summary>
        private volatile ApiGate _sharedApiGate;

        private volatile Task _gateInitTask;

        private CompanyCode _currentCompany;

        private bool _disposed;
    }
}
