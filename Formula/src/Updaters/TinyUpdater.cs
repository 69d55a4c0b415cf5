using System;
using System.Threading;
using TinyUpdater.NET;

namespace Formula.Updaters
{
    /// <summary>
    /// One session of the native updater: owns the handle <see cref="USNativeMethods.Create"/> gives
    /// until <see cref="Dispose"/> closes it.
    /// </summary>
    public class TinyUpdater : IDisposable
    {
        private IntPtr _handle;

        public TinyUpdater()
        {
            _handle = USNativeMethods.Create();
            if (_handle == IntPtr.Zero)
            {
                throw new InvalidOperationException("The native updater gave no session.");
            }
        }

        /// <summary>
        /// Raised when the native side has closed the session.
        /// </summary>
        public event EventHandler Closed;

        /// <summary>
        /// The native handle; zero once closed.
        /// </summary>
        public IntPtr Handle => _handle;

        /// <summary>
        /// Closes the session; a running job stops first.
        /// </summary>
        public void Dispose()
        {
            var handle = Interlocked.Exchange(ref _handle, IntPtr.Zero);
            if (handle != IntPtr.Zero)
            {
                USNativeMethods.Close(handle, () => Closed?.Invoke(this, EventArgs.Empty));
            }
        }
    }
}
