using System.Reactive.Disposables;
using System.Reactive.Linq;

using Formula.Data.Game;
using Formula.Domain;
using Formula.Services.Log.Handlers;
using Formula.Services.Platform;
using Newtonsoft.Json;
using ZalvoMex.Core.Domain.Services.Generic;
using ZalvoMex.Diagnostics.Logging;
using ZalvoMex.Services.Platform.Chat;
using ZalvoMex.Services.SignIn;
using ZalvoMex.Services.ThirdParty;
using ZalvoMex.Services.WebService;
using ZalvoMex.ViewModels;
using ZalvoMex.Views.Containers;

using Formula.Agents.PurpleOn;

namespace ZalvoMex.Services.Agent
{
    /// <summary>
    /// Dialog states that UpdateDialogStatus passes to the benchmark dialog.
    /// </summary>
    public enum BenchmarkDialogStatus
    {
        Exit,
        Loading,
        Running
    }
}
