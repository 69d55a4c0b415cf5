/*
 * Contract for install size checks; NoSize is what the methods return when they have no answer.
 */
using Formula.Data.Game;
using System.Threading.Tasks;

namespace ZalvoMex.Services.Install
{
    public interface IGameInstallService
    {
        long NoSize { get; }

        Task<long> GetInstalledFullSizeWithTimeOutAsync(GameInfo gameInfo);

        long GetAvailableDiskSize(string path);
    }
}
