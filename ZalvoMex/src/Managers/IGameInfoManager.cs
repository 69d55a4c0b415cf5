/*
 * Contract for finding games and game groups. The groups are stored by GroupId through
 * IExtendedManager. Single lookups return one GameInfo or GameGroupInfo; plural ones return arrays
 * or sequences, keyed by build id, app group code, game id, app id, game code or group type.
 */
using System.Collections.Generic;
using Formula.Core;
using Formula.Data.Game;

namespace ZalvoMex.Managers
{
    public interface IGameInfoManager : IExtendedManager<GroupId, GameGroupInfo>
    {
        /// <summary>
        /// Lookups by string or by BuildId; they should return the same result for the same id.
        /// </summary>
        GameInfo GetGameInfo(string buildId);
        GameInfo GetGameInfo(BuildId buildId);
        GameInfo GetGameInfoByAppGroupCode(string appGroupCode);
        GameInfo GetGameInfoByGameId(string gameId);
        GameInfo GetGameInfoByAppId(string appId);
        GameInfo[] GetGameInfos();
        GameInfo[] GetGameInfos(GameGroupType gameGroupType);
        GameInfo[] GetGameInfos(GroupId groupId);
        GameInfo[] GetGameInfosByGameId(string gameId);

        GameGroupInfo GetGameGroupInfo(GroupId groupId);
        GameGroupInfo[] GetGameGroupInfos();
        GameGroupInfo[] GetGameGroupInfos(GameGroupType gameGroupType);
        GameGroupInfo[] GetGameGroupInfos(string gameCode);
        /// <summary>
        /// Matches both the game code and the group type, unlike the plural overload, which filters
        /// on the game code alone.
        /// </summary>
        GameGroupInfo GetGameGroupInfo(string gameCode, GameGroupType gameGroupType);
        GameGroupInfo GetGameGroupInfoByAppGroupCode(string appGroupCode);
        GameGroupInfo GetGameGroupInfoByAppId(string appId);
        IEnumerable<GameGroupInfo> GetLiveGameGroupInfos();
        string GetGameAppGroupCode(GroupId groupId);
        /// <summary>
        /// Groups that support the Purple feature.
        /// </summary>
        IEnumerable<GroupId> GetSupportsPurpleOnGameGroupIds();
        bool ValidateGameInfo(GameInfo gameInfo);
    }
}
