using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Concurrent;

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

        public FileLock()
        {
            _semaphore = new SemaphoreSlim(1, 1);
        }

        /// <summary>
        /// Counts one more holder; false once the lock is disposed, when the caller must take a new
        /// one from the map.
        /// </summary>
        public bool TryAddReference()
        {
            lock (this)
            {
                if (_disposed)
                {
                    return false;
                }

                _referenceCount++;
                return true;
            }
        }

        public Task WaitAsync(CancellationToken cancellationToken) => _semaphore.WaitAsync(cancellationToken);

        public void Release() => _semaphore.Release();

        /// <summary>
        /// Drops one holder; true when it was the last, and the lock is disposed.
        /// </summary>
        public bool RemoveReference()
        {
            lock (this)
            {
                if (--_referenceCount > 0)
                {
                    return false;
                }

                _disposed = true;
                _semaphore.Dispose();
                return true;
            }
        }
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

        /// <summary>
        /// The folder of the dedicated cache; it is made on the first store.
        /// </summary>
        public static string CacheDirectory
        {
            get => _cacheDirectory;
            set => _cacheDirectory = value;
        }

        /// <summary>
        /// The path of the cached file of the image at url, fetched into the cache folder when it
        /// is not there yet.
        /// </summary>
        public static async Task<string> GetImageFileAsync(string url, CancellationToken cancellationToken = default)
        {
            var path = Path.Combine(_cacheDirectory, CacheKeyOf(url));
            var fileLock = AcquireLock(path);
            try
            {
                await fileLock.WaitAsync(cancellationToken).ConfigureAwait(false);
                try
                {
                    if (!File.Exists(path))
                    {
                        await DownloadAsync(url, path, cancellationToken).ConfigureAwait(false);
                    }
                }
                finally
                {
                    fileLock.Release();
                }
            }
            finally
            {
                if (fileLock.RemoveReference())
                {
                    ((ICollection<KeyValuePair<string, FileLock>>)_fileLocks).Remove(new KeyValuePair<string, FileLock>(path, fileLock));
                }
            }

            return path;
        }

        private static FileLock AcquireLock(string key)
        {
            while (true)
            {
                var fileLock = _fileLocks.GetOrAdd(key, _ => new FileLock());
                if (fileLock.TryAddReference())
                {
                    return fileLock;
                }

                // The last holder is removing this one: wait for it to leave the map.
                ((ICollection<KeyValuePair<string, FileLock>>)_fileLocks).Remove(new KeyValuePair<string, FileLock>(key, fileLock));
            }
        }

        /// <summary>
        /// Writes the body to a temporary file first, so that a failed download leaves no partial
        /// image under the cached name.
        /// </summary>
        private static async Task DownloadAsync(string url, string path, CancellationToken cancellationToken)
        {
            using (var response = await _lazyHttpClient.Value.GetAsync(url, cancellationToken).ConfigureAwait(false))
            {
                response.EnsureSuccessStatusCode();
                Directory.CreateDirectory(_cacheDirectory);
                var temporaryPath = path + ".tmp";
                using (var file = File.Create(temporaryPath))
                {
                    await response.Content.CopyToAsync(file).ConfigureAwait(false);
                }

                File.Move(temporaryPath, path);
            }
        }

        private static string CacheKeyOf(string url)
        {
            using (var sha = SHA256.Create())
            {
                return BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(url))).Replace("-", string.Empty);
            }
        }

        private static HttpClient CreateHttpClient() => new HttpClient();
    }
}
