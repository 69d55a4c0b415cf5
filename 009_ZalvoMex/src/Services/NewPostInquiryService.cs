using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;

using Formula.Data.Game;
using Formula.Domain;
using ZalvoMex.Managers;
using ZalvoMex.Services.Menu;
using ZalvoMex.Services.Platform;
using ZalvoMex.Models;
using Formula.Services.Platform.Data;

namespace ZalvoMex.Services
{
    /// <summary> New 게시물 조회 서비스 인터페이스 </summary>
    public interface INewPostInquiryService
    {
        /// <summary>
        /// Contract for recent board articles, recent goods, new-notice checks and marking posts as
        /// read.
        /// </summary>
        Task<IEnumerable<BoardArticle>> GetNcGameRecentArticlesAsync(PurpleHomeMenuItem purpleHomeMenuItem);
        Task<IEnumerable<BoardArticle>> GetPackageGameRecentArticlesAsync(PurpleHomeMenuItem purpleHomeMenuItem);
        /// <summary>
        /// Takes several shop codes and returns the goods shown in those shops.
        /// </summary>
        Task<IEnumerable<GoodsInfo>> GetRecentDisplayGoodsAsync(IEnumerable<string> shopCodes);
        Task<bool> GetHasNewNoticeAsync();
        /// <summary>
        /// Marks the post under the given menu id as read.
        /// </summary>
        void ReadNewPost(string menuId);
    }

    public partial class NewPostInquiryService : INewPostInquiryService
    {
        /// <summary>
        /// Board alias and locale codes used when building notice queries.
        /// </summary>
        private const string NoticeBaseAlias = "notice";
        private const string Korean = "ko";
        private const string English = "en";
        private const string CALVENIX = "calvenix";
        private const string Purple = "purple";
        /// <summary>
        /// Query option names that control whether top notices are included.
        /// </summary>
        private const string IncludeTopNotice = "includeTopNotice";
        private const string CategoryIncludeTopNotice = "categoryIncludeTopNotice";

        /// <summary>
        /// Locale codes this service can query; a HashSet keeps each code only once.
        /// </summary>
        private readonly HashSet<string> _supportedLocaleCodes;
        private readonly IAppServiceContainer _appServiceContainer;
        private readonly IMenuStorageService _menuStorageService;
        private readonly IGameInfoManager _gameInfoManager;
    }
}
