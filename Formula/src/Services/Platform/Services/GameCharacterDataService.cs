using System.Threading.Tasks;
using Formula.Data.Game;
using Formula.Services.Platform.Data.Character;

namespace Formula.Services.Platform.Services
{
    /// <summary>
    /// Game character API over the API gate.
    /// </summary>
    public class GameCharacterDataService : IGameCharacterDataService
    {
        private readonly ApiGate _apiGate;

        public GameCharacterDataService(ApiGate apiGate)
        {
            _apiGate = apiGate;
        }

        public Task<GameCharacterData> GetLastGameCharacterDataAsync(GameInfo gameInfo) => _apiGate.GetLastGameCharacterAsync(gameInfo.AppGroupCode);
    }
}
