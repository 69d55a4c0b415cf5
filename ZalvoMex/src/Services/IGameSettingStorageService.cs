/*
 * Gets and sets a per-group flag marking a new game build.
 */
using Formula.Data.Game;

namespace ZalvoMex.Services
{
    public interface IGameSettingStorageService
    {
        bool GetIsNewGameBuild(GroupId groupId);

        void SetIsNewGameBuild(GroupId groupId);
    }
}
