using System;

namespace Formula.Controller
{
    /// <summary>
    /// The game pads attached to the machine, through the controller driver.
    /// </summary>
    public interface IGamePadHandler : IDisposable
    {
        /// <summary>
        /// Raised when a pad is connected or disconnected.
        /// </summary>
        event EventHandler GamePadChanged;

        int ConnectedCount { get; }

        /// <summary>
        /// Loads the driver from the controller folder; false when it can't.
        /// </summary>
        bool Load(string controllerPath);
    }
}
