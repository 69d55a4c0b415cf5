/*
 * Identifies a game user and revalidates the unplayable-game-time state.
 */
namespace ZalvoMex.PolicyValidator
{
    using System.Threading.Tasks;

    using ZalvoMex.Models.GameUsers;

    public interface IIdentificationService
    {
        Task IdentifyAsync(GameUser gameUser);

        Task RevalidateUnplayableGameTimeAsync();
    }
}
