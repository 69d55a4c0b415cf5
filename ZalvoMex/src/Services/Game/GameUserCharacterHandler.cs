/*
 * Builds a GameUserCharacter from either the agent's instance info or the platform's character
 * data, and sets it on the game user, replacing any earlier one. Both public overloads lead into
 * the private one, which also logs the character name.
 */
using Formula.Data.Game;
using Formula.Services.Log.Handlers;
using ZalvoMex.Managers;
using ZalvoMex.PolicyValidator;
using ZalvoMex.Models.GameUsers;
using Formula.Services.Platform.Data.Character;
using PurpleAgentRemote;

namespace ZalvoMex.Services.Game
{
    /// <summary>
    /// Handles game user character data.
    /// </summary>
    public class GameUserCharacterHandler : IGameUserCharacterHandler
    {
        private readonly IGameInfoManager _gameInfoManager;
        private readonly ILogHandler _logHandler;

        public GameUserCharacterHandler(IGameInfoManager gameInfoManager, ILogHandler logHandler)
        {
            _gameInfoManager = gameInfoManager;
            _logHandler = logHandler;
        }

        /// <summary>
        /// The character the agent reports for the user's running instance.
        /// </summary>
        public void SetGameUserCharacter(GameUser gameUser, InstanceInfo instanceInfo) =>
            SetGameUserCharacter(gameUser, new GameUserCharacter
            {
                CharacterId = instanceInfo.CharacterId,
                CharacterName = instanceInfo.CharacterName,
                ClassId = instanceInfo.ClassId,
                ServerId = instanceInfo.ServerId,
                ServerName = instanceInfo.GameServer,
            });

        /// <summary>
        /// The character the platform or the storage keeps for the user.
        /// </summary>
        public void SetGameUserCharacter(GameUser gameUser, GameCharacterData gameCharacterData) =>
            SetGameUserCharacter(gameUser, new GameUserCharacter { CharacterId = gameCharacterData.CharacterId, CharacterName = gameCharacterData.Name });

        private void SetGameUserCharacter(GameUser gameUser, GameUserCharacter gameUserCharacter)
        {
            // The whole object is replaced. Platform data fills only the id and name, so class and
            // server stay empty after that overload.
            gameUser.GameUserCharacter = gameUserCharacter;
            // Uses the catalogue name when the build is known, else the game id.
            _logHandler.Debug($"[GameUserCharacterHandler] {_gameInfoManager.GetGameInfo(gameUser.BuildId)?.Name ?? gameUser.GameId}: {gameUserCharacter.CharacterName}");
        }
    }
}
