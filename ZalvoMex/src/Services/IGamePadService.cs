/*
 * Declares the game pad service that the controller settings read: a status-change event, a
 * load-error flag, an enabled flag, and a recount that returns the number of pads.
 */
using System;

using Formula.Services.Log;
using Formula.Services.Log.Handlers;
using ZalvoMex.Managers;
using ZalvoMex.Models;
using ZalvoMex.Services.WebService;

namespace ZalvoMex.Services
{
    public interface IGamePadService : IDisposable
    {
        event EventHandler GamePadStatusChanged;
        bool IsOccuredLoadError { get; }
        bool IsEnable { get; }
        void Start();
        int UpdateGamePadCount();
    }
}
