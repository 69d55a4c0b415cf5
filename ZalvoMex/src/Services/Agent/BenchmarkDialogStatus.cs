/*
 * Names the three states that IBenchmarkService.UpdateDialogStatus can set on the benchmark
 * dialog: closed, loading and running.
 */
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Formula.Data.Game;
using Formula.Domain;
using Formula.Services.Log.Handlers;
using Formula.Services.Platform;
using Newtonsoft.Json;
using ZalvoMex.Services.SignIn;
using ZalvoMex.Services.WebService;
using ZalvoMex.ViewModels;
using Formula.Agents.PurpleOn;

namespace ZalvoMex.Services.Agent
{
    public enum BenchmarkDialogStatus
    {
        Exit,
        Loading,
        Running
    }
}
