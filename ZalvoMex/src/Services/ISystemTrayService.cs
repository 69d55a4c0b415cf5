using System;

namespace ZalvoMex.Services
{
    /// <summary>
    /// Disposable tray icon control that creates, minimizes, normalizes and removes the tray and
    /// sets its text, with a Normalized event.
    /// </summary>
    public interface ISystemTrayService : IDisposable
    {
        event EventHandler Normalized;

        void Create();

        void Minimize();

        void Normalize();

        void RemoveSystemTray();

        void SetTrayText();
    }
}
