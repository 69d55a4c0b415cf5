// Stands in for Akavache's IBlobCache: a key-value store of bytes with an expiry.
using System;
using System.Reactive;

namespace Akavache
{
    /// <summary>
    /// Keys map to bytes; a value past its expiry reads as missing. Each call gives a cold observable of one value.
    /// </summary>
    public interface IBlobCache : IDisposable
    {
        IObservable<Unit> Insert(string key, byte[] data, DateTimeOffset? absoluteExpiration = null);

        /// <summary>
        /// Errors with KeyNotFoundException when the key is missing or expired.
        /// </summary>
        IObservable<byte[]> Get(string key);
    }
}
