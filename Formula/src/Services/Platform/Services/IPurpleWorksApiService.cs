using System.Collections.Generic;
using System.Threading.Tasks;
using Formula.Services.Platform.Data;

namespace Formula.Services.Platform.Services
{
    /// <summary>
    /// Purple Works API.
    /// </summary>
    public interface IPurpleWorksApiService
    {
        /// <summary>
        /// The recent posts of the service's board in the locale, newest first.
        /// </summary>
        Task<IEnumerable<BoardArticle>> GetBoardArticlesAsync(string serviceAlias, string boardAlias, string locale, IDictionary<string, string> options);

        Task<IEnumerable<GoodsInfo>> GetDisplayGoodsAsync(IEnumerable<string> shopCodes);

        /// <summary>
        /// The messages of the customer center's chat bot that the user has not read.
        /// </summary>
        Task<int> GetChatBotUnreadMessageCountAsync();
    }
}
