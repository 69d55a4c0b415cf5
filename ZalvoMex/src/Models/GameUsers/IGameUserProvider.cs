/*
 * Publishes game users as an observable list and adds, updates, removes or clears them, either for
 * a whole group of builds or for one sub-user and build.
 */
namespace ZalvoMex.Models.GameUsers
{
    using System.Collections.Generic;
    using System.Threading.Tasks;

    using DynamicData;

    using Formula.Data.Game;

    using ZalvoMex.Services.SignIn;

    public interface IGameUserProvider
    {
        IObservableList<GameUser> GameUsers { get; }

        Task AddOrUpdateAsync(GroupId groupId, GameInfo[] gameInfos, MainUser mainUser, SubUser[] subUsers, IEnumerable<GameProcessInfo> gameProcessInfos);

        Task AddSubUsersAsync(params GameUser[] gameUsers);

        Task AddOrUpdateAsync(SubUser subUser, BuildId buildId);

        void RemoveUsers(SubUser subUser);

        void RemoveUsers(params GameUser[] gameUsers);

        void Clear();
    }
}
