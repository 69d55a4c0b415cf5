using System.Collections.Generic;
using System.Linq;
using Formula.Data.Game;

namespace ZalvoMex.Helpers
{
    /// <summary>
    /// Rules of the user's game lists.
    /// </summary>
    public static class MyGameHelper
    {
        /// <summary>
        /// Bought games that are in service and not installed yet.
        /// </summary>
        public static IEnumerable<GameGroupInfo> GetPurchaseGamesInServices(IEnumerable<GameGroupInfo> inServiceInstalledGames, IEnumerable<GameGroupInfo> purchaseGames)
        {
            var installed = (inServiceInstalledGames ?? Enumerable.Empty<GameGroupInfo>()).Select(x => x.GroupId).ToArray();
            return purchaseGames.Where(x => x.OpenInstanceInfo != null && !installed.Contains(x.GroupId));
        }

        /// <summary>
        /// The groups but those of the given ids.
        /// </summary>
        public static IEnumerable<GameGroupInfo> Except(this IEnumerable<GameGroupInfo> gameGroupInfos, IEnumerable<GroupId> groupIds) =>
            gameGroupInfos.Where(x => !groupIds.Contains(x.GroupId));

        /// <summary>
        /// The builds the launcher can run: those of incompatible publishers are left out.
        /// </summary>
        public static IEnumerable<GameInfo> ToFilteredPurpleGameInfos(this IEnumerable<GameInfo> gameInfos) => gameInfos.Where(x => !x.IsIncompatible);
    }
}
