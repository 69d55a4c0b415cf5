using System.Collections.Generic;
using System.Threading.Tasks;
using Formula.Services.Platform.Data;

namespace Formula.Services.Platform.Services
{
    /// <summary>
    /// Purple Works API over the API gate: the boards, the shops and the chat bot.
    /// </summary>
    public class PurpleWorksApiService : IPurpleWorksApiService
    {
        private readonly ApiGate _apiGate;

        public PurpleWorksApiService(ApiGate apiGate)
        {
            _apiGate = apiGate;
        }

        public async Task<IEnumerable<BoardArticle>> GetBoardArticlesAsync(string serviceAlias, string boardAlias, string locale, IDictionary<string, string> options) =>
            await _apiGate.GetBoardArticlesAsync(serviceAlias, boardAlias, locale, options).ConfigureAwait(false);

        public async Task<IEnumerable<GoodsInfo>> GetDisplayGoodsAsync(IEnumerable<string> shopCodes) =>
            await _apiGate.GetDisplayGoodsAsync(shopCodes).ConfigureAwait(false);

        public async Task<int> GetChatBotUnreadMessageCountAsync() =>
            (await _apiGate.GetChatBotUnreadMessageCountAsync().ConfigureAwait(false)).Count;
    }
}
