using System;
using System.Net.Http;
using System.Threading;
using ZalvoMex.Core;
using System.Collections.Concurrent;
using ZalvoMex.Infrastructure.Extensions;
using ZalvoMex.Models;
using ZalvoMex.Services;

namespace ZalvoMex.Controls.Cache
{
    internal sealed class FileLock
    {
        #region Fields

        private readonly SemaphoreSlim _semaphore;

        /// <summary>
        /// Counts the callers holding this lock, so that the entry can be dropped from the shared
        /// map only once the last one releases it.
        /// </summary>
        private int _referenceCount;

        /// <summary>
        /// Set once the semaphore is disposed; after that the lock must not be handed out again.
        /// </summary>
        private bool _disposed;

        #endregion
    }

    public partial class ImageFileCache
    {
        #region Fields

        /// <summary>
        /// One lock entry per cache key, shared by every ImageFileCache user in the process, so
        /// that two loads of the same file never write it at the same time.
        /// </summary>
        private static readonly ConcurrentDictionary<string, FileLock> _fileLocks = new ConcurrentDictionary<string, FileLock>();

        /// <summary>
        /// A single HttpClient is created on first use and then reused for every download, instead
        /// of one client per request.
        /// </summary>
        private static readonly Lazy<HttpClient> _lazyHttpClient = new Lazy<HttpClient>(CreateHttpClient);

        private static string _cacheDirectory;

        #endregion
    }
}
