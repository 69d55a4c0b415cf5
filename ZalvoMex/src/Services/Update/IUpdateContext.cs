/*
 * Generic update context contract, TStatus constrained to Enum: read-only game id; settable mode,
 * status, disabled type and last error handler.
 */
using ZalvoMex.ViewModels.Bases;
using System;
using ZalvoMex.Models;

namespace ZalvoMex.Services.Update
{
    public interface IUpdateContext<TStatus>
        where TStatus : Enum
    {
        UpdateMode UpdateMode { get; set; }

        string GameId { get; }

        TStatus ServiceStatus { get; set; }

        DisabledUpdateType DisabledUpdateType { get; set; }

        ZalvoMex.Handlers.IUpdateErrorHandler LastErrorHandler { get; set; }
    }
}
