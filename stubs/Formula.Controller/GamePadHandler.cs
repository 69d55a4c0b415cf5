// Stands in for the in-house game pad driver: the pads are played by Connect and Disconnect.
using System;
using System.IO;
using System.Threading;

namespace Formula.Controller.GamePads
{
    public class GamePadHandler : IGamePadHandler
    {
        private int _connectedCount;

        public event EventHandler GamePadChanged;

        public int ConnectedCount => _connectedCount;

        /// <summary>
        /// The driver loads when its folder is there.
        /// </summary>
        public bool Load(string controllerPath) => Directory.Exists(controllerPath);

        public void Connect()
        {
            Interlocked.Increment(ref _connectedCount);
            GamePadChanged?.Invoke(this, EventArgs.Empty);
        }

        public void Disconnect()
        {
            Interlocked.Decrement(ref _connectedCount);
            GamePadChanged?.Invoke(this, EventArgs.Empty);
        }

        public void Dispose() => GamePadChanged = null;
    }
}
