/*
 * PurpleZoneUpdater subclass that keeps the last inspect progress and the last recovering progress
 * as doubles. The CrcContext alias fixes that name to the Formula.Data.Game type.
 */
using Formula.Data.Game;
using Formula.Data.Models;
using Formula.Data.Models.Games.GameParameter;
using Formula.Domain.Auth;
using Formula.Infrastructure.ApplicationInsights;
using Formula.View.Core;
using Newtonsoft.Json;
using ZalvoMex.Constants;
using ZalvoMex.Constants.Strings;
using ZalvoMex.HardcodeCall.Activators;
using ZalvoMex.Models;
using ZalvoMex.Models.GameModels;
using ZalvoMex.Services.Agent;
using ZalvoMex.Services.Mapping;
using CrcContext = Formula.Data.Game.CrcContext;

namespace ZalvoMex.Services.GameJobs
{
    public class PurpleZoneFileInspector : PurpleZoneUpdater
    {
        private double _lastInspectProgress;
        private double _lastRecoveringProgress;
    }
}
