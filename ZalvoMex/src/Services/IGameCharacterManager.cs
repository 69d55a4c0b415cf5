/*
 * Pairs an asynchronous write of a game user's character data to storage with a read of it, both
 * keyed by the GameUser.
 */
using Formula.Services.Platform.Data.Character;
using ZalvoMex.Models.GameUsers;
using System.Threading.Tasks;

namespace ZalvoMex.Services
{
    public interface IGameCharacterManager
    {
        Task SetGameCharacterToStorageAsync(GameUser gameUser, GameCharacterData gameCharacterData);

        Task<GameCharacterData> GameCharacterFromStorageAsync(GameUser gameUser);
    }
}
