/*
 * Any request about a game group, identified by its group id.
 */
using Formula.Data.Game;

namespace ZalvoMex.Models {
    public interface IGameRequest {
        GroupId GroupId { get; }
    }
}
