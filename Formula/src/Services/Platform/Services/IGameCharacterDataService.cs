using System.Threading.Tasks;
using Formula.Data.Game;
using Formula.Services.Platform.Data.Character;

namespace Formula.Services.Platform.Services
{
    /// <summary>
    /// Game character API.
    /// </summary>
    public interface IGameCharacterDataService
    {
        /// <summary>
        /// The character the user last played in the game.
        /// </summary>
        Task<GameCharacterData> GetLastGameCharacterDataAsync(GameInfo gameInfo);
    }
}
