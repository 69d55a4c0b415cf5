/*
 * Tracks game users for each build and game. It supports lookup by build, game id or user,
 * add-or-update from game and process infos, and removal. It also holds streaming flags and a
 * running-process flag. Changes are published as DynamicData change sets, either for all users or
 * for one game's users.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DynamicData;
using Formula.Data.Game;
using ZalvoMex.Models;
using ZalvoMex.Models.GameUsers;

namespace ZalvoMex.Services.Game
{
    public interface IGameUserContext
    {
        IEnumerable<GameUser> AllGameUsers { get; }
        event EventHandler<GameUser> StreamingChanged;
        void SetStreamingUser(BuildId buildId, string userId, bool isStreaming);

        Task AddOrUpdateGameUserAsync(GroupId groupId, GameInfo[] gameInfos, IEnumerable<GameProcessInfo> gameProcessInfos);

        void Remove(string gameCode);
        void Clear();

        IObservable<IChangeSet<GameUser>> GetGameUsersChangeSetObservable(GameInfo gameInfo);

        IObservable<IChangeSet<GameUser>> GetGameUsersChangeSetObservable();

        IEnumerable<GameUser> GetGameUsers();
        IEnumerable<GameUser> GetGameUsers(BuildId buildId);
        IEnumerable<GameUser> GetGameUsersByGameId(string userGuid, string gameId);
        IEnumerable<GameUser> GetGameUsersByGameId(string gameId);
        GameUser GetGameUser(string userGuid, BuildId buildId);
        GameUser GetMainGameUser(BuildId buildId);
        void SetIsRunningProcessByGameId(GameUser gameUser, bool isRunningProcess);
        /// <summary>
        /// Try pattern: returns a bool and hands back the matching GameUser through the out
        /// parameter.
        /// </summary>
        bool TryBeginRunningProcessByGameId(string userGuid, string gameId, out GameUser runningGameUser);
    }
}
