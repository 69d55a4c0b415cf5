/*
 * Declares the benchmark service. Start and Stop bound its work, a benchmark is opened by app
 * group code, the dialog can be opened after a failure or set to a BenchmarkDialogStatus, and each
 * game gets a stream of BenchmarkServiceStatus values.
 */
using System;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using Formula.Agents.PurpleOn;
using Formula.Data.Game;
using Formula.Services.Log;
using Formula.Services.Log.Handlers;
using Formula.Services.Platform;
using ZalvoMex.Core.Enums;
using ZalvoMex.Managers;
using ZalvoMex.Services.Agent;
using PurpleAgentRemote;

namespace ZalvoMex.Services
{
    public interface IBenchmarkService
    {
        void Start();
        void Stop();
        Task OpenBenchmarkAsync(string appGroupCode);
        void OpenDialogOnFailed();
        void UpdateDialogStatus(BenchmarkDialogStatus status);
        IObservable<BenchmarkServiceStatus> GetObservableStatus(GameInfo gameInfo);
    }
}
