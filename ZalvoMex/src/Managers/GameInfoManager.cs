using System;
using System.Collections.Generic;
using System.Linq;
using Formula.Data.Game;

namespace ZalvoMex.Managers
{
    /// <summary>
    /// The game catalogue: game groups kept by their group id, and their builds looked up by any of their ids.
    /// </summary>
    public class GameInfoManager : ExtendedManager<GroupId, GameGroupInfo>, IGameInfoManager
    {
        public GameInfo GetGameInfo(string buildId) => GetGameInfo(BuildId.FromValue(buildId));

        public GameInfo GetGameInfo(BuildId buildId) => GetGameInfos().FirstOrDefault(x => Equals(x.BuildId, buildId));

        public GameInfo GetGameInfoByAppGroupCode(string appGroupCode) => GetGameInfos().FirstOrDefault(x => IsSame(x.AppGroupCode, appGroupCode));

        public GameInfo GetGameInfoByGameId(string gameId) => GetGameInfosByGameId(gameId).FirstOrDefault();

        public GameInfo GetGameInfoByAppId(string appId) => GetGameInfos().FirstOrDefault(x => IsSame(x.AppId, appId));

        public GameInfo[] GetGameInfos() => GetAll().SelectMany(x => x.GameInfos).ToArray();

        public GameInfo[] GetGameInfos(GameGroupType gameGroupType) => GetGameGroupInfos(gameGroupType).SelectMany(x => x.GameInfos).ToArray();

        public GameInfo[] GetGameInfos(GroupId groupId) => Get(groupId)?.GameInfos ?? new GameInfo[0];

        public GameInfo[] GetGameInfosByGameId(string gameId) => GetGameInfos().Where(x => IsSame(x.GameId, gameId)).ToArray();

        public GameGroupInfo GetGameGroupInfo(GroupId groupId) => Get(groupId);

        public GameGroupInfo[] GetGameGroupInfos() => GetAll().ToArray();

        public GameGroupInfo[] GetGameGroupInfos(GameGroupType gameGroupType) => GetAll().Where(x => x.GameGroupType == gameGroupType).ToArray();

        public GameGroupInfo[] GetGameGroupInfos(string gameCode) => GetAll().Where(x => IsSame(x.GameCode, gameCode)).ToArray();

        public GameGroupInfo GetGameGroupInfo(string gameCode, GameGroupType gameGroupType) => GetGameGroupInfos(gameCode).FirstOrDefault(x => x.GameGroupType == gameGroupType);

        public GameGroupInfo GetGameGroupInfoByAppGroupCode(string appGroupCode) => GetAll().FirstOrDefault(x => IsSame(x.AppGroupCode, appGroupCode));

        public GameGroupInfo GetGameGroupInfoByAppId(string appId) => GetAll().FirstOrDefault(x => x.GameInfos.Any(y => IsSame(y.AppId, appId)));

        public IEnumerable<GameGroupInfo> GetLiveGameGroupInfos() => GetGameGroupInfos(GameGroupType.Live);

        public string GetGameAppGroupCode(GroupId groupId) => Get(groupId)?.AppGroupCode;

        public IEnumerable<GroupId> GetSupportsPurpleOnGameGroupIds() => GetAll().Where(x => x.GameInfos.Any(y => y.SupportsPurpleOn)).Select(x => x.GroupId).ToArray();

        /// <summary>
        /// A build is valid when it has its ids and its group is in the catalogue.
        /// </summary>
        public bool ValidateGameInfo(GameInfo gameInfo) =>
            gameInfo?.BuildId?.Value != null && gameInfo.GroupId != null && !string.IsNullOrEmpty(gameInfo.GameId) && HasKey(gameInfo.GroupId);

        private static bool IsSame(string value, string other) => value != null && string.Equals(value, other, StringComparison.OrdinalIgnoreCase);
    }
}
