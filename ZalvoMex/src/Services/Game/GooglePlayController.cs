/*
 * Game-play controller deriving from GamePlayControllerBase. It keeps four readonly dependencies:
 * a game-arguments factory, the game user context, the navigation service and the game job
 * pipeline. The GameArgumentsInfo alias selects the ZalvoMex.Models type.
 */
using System.Reactive.Linq;
using Akavache;
using Formula.Install;
using Formula.Infrastructure.ApplicationInsights;
using Formula.View.Core;
using ZalvoMex.Constants;
using ZalvoMex.Messages;
using ZalvoMex.Models;
using ZalvoMex.Models.GameModels;
using ZalvoMex.Services.Agent;
using ZalvoMex.Services.GameJobs;
using ZalvoMex.Services.Mapping;
using ZalvoMex.ViewModels;
using Splat;
using GameArgumentsInfo = ZalvoMex.Models.GameArgumentsInfo;

namespace ZalvoMex.Services.Game
{
    public class GooglePlayController : GamePlayControllerBase
    {
        private readonly IGameArgumentsFactory _gameArgumentsFactory;
        private readonly GameUserContext _gameUserContext;
        private readonly INavigateService _navigateService;
        private readonly IGameJobPipeline _gameJobPipeline;
    }
}
