// Stands in for Akavache's persistent blob cache: one file per key in a folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reactive;
using System.Reactive.Linq;
using System.Text;

namespace Akavache
{
    /// <summary>
    /// Keeps each key in a file of the folder: the expiry (UTC ticks, 0 for none) on the first line, then the bytes in base64.
    /// </summary>
    public sealed class PersistentBlobCache : IBlobCache
    {
        private readonly string _directory;
        private readonly object _lock = new object();

        public PersistentBlobCache(string directory)
        {
            _directory = directory;
            Directory.CreateDirectory(directory);
        }

        public IObservable<Unit> Insert(string key, byte[] data, DateTimeOffset? absoluteExpiration = null) => Observable.Start(() => {
            lock (_lock)
                File.WriteAllText(PathOf(key), (absoluteExpiration?.UtcTicks ?? 0) + "\n" + Convert.ToBase64String(data));
        });

        public IObservable<byte[]> Get(string key) => Observable.Start(() => {
            lock (_lock) {
                var path = PathOf(key);
                var lines = File.Exists(path) ? File.ReadAllLines(path) : null;
                var expiry = lines == null ? 0 : long.Parse(lines[0]);
                if (lines == null || expiry != 0 && expiry < DateTimeOffset.UtcNow.UtcTicks)
                    throw new KeyNotFoundException(key);
                return Convert.FromBase64String(lines.Length > 1 ? lines[1] : string.Empty);
            }
        });

        public void Dispose()
        {
        }

        private string PathOf(string key) => Path.Combine(_directory, Convert.ToBase64String(Encoding.UTF8.GetBytes(key)).Replace('/', '_'));
    }
}
