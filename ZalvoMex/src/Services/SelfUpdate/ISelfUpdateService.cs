using Formula.Core;
using Formula.Data.Game;
using System.Threading.Tasks;
using ZalvoMex.Models;
using ZalvoMex.Services.UpdateSystem;

namespace ZalvoMex.Services.SelfUpdate
{
    /// <summary>
    /// Purple 자체 업데이트에 대한 서비스를 정의합니다.
    /// </summary>
    public interface ISelfUpdateService
    {
        /// <summary>
        /// Purple Self 업데이트에 대한 서비스를 시작합니다.
        /// </summary>
        /// <returns>Major인 경우 <see cref="PurpleMajorUpdateService"/>, Minor인 경우 <see cref="PurpleMinorUpdateService"/>를 반환합니다.</returns>
        Task<IPurpleUpdateService> StartAsync();

        /// <summary>
        /// Purple Self 업데이트에 대한 서비스를 중지합니다.
        /// </summary>
        Task StopAsync();

        /// <summary>
        /// Purple Major Update가 필요한지 반환합니다.
        /// </summary>
        /// <returns>Purple Major Update가 필요하 true, 필요하지 않으면 false.</returns>
        Task<bool> HasMajorUpdateAsync();

        /// <summary>
        /// Purple Minor Update가 필요한지 반환합니다.
        /// </summary>
        /// <returns>Purple Minor Update가 필요하 true, 필요하지 않으면 false.</returns>
        Task<bool> NeedsUpdateAsync();
    }
}
