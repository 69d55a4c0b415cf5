/*
 * Sets a game user's character from either of two sources: instance info or platform character
 * data.
 */
using Formula.Services.Platform.Data.Character;
using ZalvoMex.Models.GameUsers;
using PurpleAgentRemote;

namespace ZalvoMex.Services.Game
{
    public interface IGameUserCharacterHandler
    {
        void SetGameUserCharacter(GameUser gameUser, InstanceInfo instanceInfo);
        void SetGameUserCharacter(GameUser gameUser, GameCharacterData gameCharacterData);
    }
}
