/*
 * State event implementing IStateEvent. It pairs a GameStateResult with two state strings, the
 * changed state and the current state, all held in readonly fields that can only be set at
 * construction.
 */
using Formula.Core;
using Formula.Data.Models;
using Formula.Infrastructure.Logging;
using Formula.States.Data;
using Newtonsoft.Json;
using ZalvoMex.Constants.Strings;
using ZalvoMex.Models.GameModels;
using ZalvoMex.Models.GameUsers;
using ZalvoMex.Models.GameUsers.ExtendModels.SurveyOverwatch2;
using ZalvoMex.Services;
using System.Reactive.Linq;
using ZalvoMex.Constants;

namespace ZalvoMex.Services.GameJobs
{
    public class GameUserStateResult : IStateEvent
    {
        private readonly GameStateResult _gameStateResult;

        private readonly string _changedState;

        private readonly string _currentState;
    }
}
