using System.Linq;
using System.Threading.Tasks;
using Formula.Core.Extensions;
using Formula.Core.IoC;
using Formula.Data.Game;
using ZalvoMex.Managers;
using ZalvoMex.Services;

namespace ZalvoMex.Helpers
{
    /// <summary>
    /// Picks the games recommended to the user from the catalogue and the launcher content.
    /// </summary>
    public static class GameCustomizedHelper
    {
        /// <summary>
        /// The games the content recommends, first, before the candidates; each group once.
        /// </summary>
        public static async Task<GameGroupInfo[]> AddSpecificGameToCandidate(GameGroupInfo[] candidates)
        {
            var recommendGames = await IoC.Resolve<IAppServiceContainer>().PurpleConsoleContentService.GetRecommendGamesAsync();
            var gameInfoManager = IoC.Resolve<IGameInfoManager>();
            var specificGames = (recommendGames?.GameCodes).ToArrayOrEmpty()
                .Select(x => gameInfoManager.GetGameGroupInfo(x, GameGroupType.Live))
                .Where(x => x?.OpenInstanceInfo != null);
            return specificGames.Concat(candidates).GroupBy(x => x.GroupId).Select(x => x.First()).ToArray();
        }

        /// <summary>
        /// Up to count games in service, picked at random, but those excluded.
        /// </summary>
        public static Task<GameGroupInfo[]> GetRandomGameGroupInfos(int count, GroupId[] excludeGameGroupIds) =>
            Task.FromResult(IoC.Resolve<IGameInfoManager>().GetLiveGameGroupInfos()
                .Where(x => x.OpenInstanceInfo != null && !excludeGameGroupIds.Contains(x.GroupId))
                .Shuffle().Take(count).ToArray());
    }
}
