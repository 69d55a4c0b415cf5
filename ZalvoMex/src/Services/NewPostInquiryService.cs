/*
 * Reads recent board posts and display goods through the app service container's
 * PurpleWorksApiService, and decides whether a notice is new against a read time kept by
 * IMenuStorageService. Every board read goes through GetArticlesAsync, which picks Korean or
 * English from the UI culture and sends the top-notice flag as lowercase option strings.
 * GetHasNewNoticeAsync compares post creation times with the stored notice read time, and
 * ReadNewPost records the current UTC time for a menu id.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

using Formula.Data.Game;
using Formula.Domain;
using ZalvoMex.Managers;
using ZalvoMex.Services.Menu;
using ZalvoMex.Models;
using Formula.Services.Platform.Data;

namespace ZalvoMex.Services
{
    /// <summary> New 게시물 조회 서비스 인터페이스 </summary>
    public interface INewPostInquiryService
    {
        Task<IEnumerable<BoardArticle>> GetNcGameRecentArticlesAsync(PurpleHomeMenuItem purpleHomeMenuItem);
        Task<IEnumerable<BoardArticle>> GetPackageGameRecentArticlesAsync(PurpleHomeMenuItem purpleHomeMenuItem);
        Task<IEnumerable<GoodsInfo>> GetRecentDisplayGoodsAsync(IEnumerable<string> shopCodes);
        Task<bool> GetHasNewNoticeAsync();
        void ReadNewPost(string menuId);
    }

    public partial class NewPostInquiryService : INewPostInquiryService
    {
        /// <summary>
        /// Used both as the notice board's alias and as the key under which its read time is
        /// stored.
        /// </summary>
        private const string NoticeBaseAlias = "notice";
        private const string Korean = "ko";
        private const string English = "en";
        /// <summary>
        /// Service alias for a game's own board, whose board alias is the menu item's game code.
        /// </summary>
        private const string CALVENIX = "calvenix";
        /// <summary>
        /// Service alias for package-game boards and for the notice board.
        /// </summary>
        private const string Purple = "purple";
        private const string IncludeTopNotice = "includeTopNotice";
        private const string CategoryIncludeTopNotice = "categoryIncludeTopNotice";

        /// <summary>
        /// The only languages the boards are asked in; any other UI language falls back to English.
        /// </summary>
        private readonly HashSet<string> _supportedLocaleCodes;
        private readonly IAppServiceContainer _appServiceContainer;
        private readonly IMenuStorageService _menuStorageService;
        private readonly IGameInfoManager _gameInfoManager;

        public NewPostInquiryService(IAppServiceContainer appServiceContainer, IMenuStorageService menuStorageService, IGameInfoManager gameInfoManager)
        {
            _supportedLocaleCodes = new HashSet<string> { Korean, English };
            _appServiceContainer = appServiceContainer;
            _menuStorageService = menuStorageService;
            _gameInfoManager = gameInfoManager;
        }

        /// <summary>
        /// The recent posts of the game's own board.
        /// </summary>
        public Task<IEnumerable<BoardArticle>> GetNcGameRecentArticlesAsync(PurpleHomeMenuItem purpleHomeMenuItem) =>
            GetArticlesAsync(CALVENIX, purpleHomeMenuItem.GameCode, false);

        /// <summary>
        /// The recent posts of a package game's board, named by its app group code.
        /// </summary>
        public Task<IEnumerable<BoardArticle>> GetPackageGameRecentArticlesAsync(PurpleHomeMenuItem purpleHomeMenuItem) =>
            GetArticlesAsync(Purple, _gameInfoManager.GetGameAppGroupCode(purpleHomeMenuItem.GroupId), false);

        public Task<IEnumerable<GoodsInfo>> GetRecentDisplayGoodsAsync(IEnumerable<string> shopCodes) =>
            _appServiceContainer.PurpleWorksApiService.GetDisplayGoodsAsync(shopCodes);

        /// <summary>
        /// Whether the notice board holds a post, top notices included, newer than the last read.
        /// </summary>
        public async Task<bool> GetHasNewNoticeAsync()
        {
            // Top notices are included here, unlike on the game boards, so a newer pinned notice
            // also counts.
            var articles = await GetArticlesAsync(Purple, NoticeBaseAlias, true);
            var readTime = await _menuStorageService.LoadNewPostReadTimeAsync(NoticeBaseAlias);
            // A single post newer than the read time is enough, and an empty board gives false.
            return articles.Any(x => x.CreatedAt > readTime);
        }

        /// <summary>
        /// The save is started but not awaited, so this returns before the read time is stored.
        /// </summary>
        public void ReadNewPost(string menuId) => _menuStorageService.SaveNewPostReadTimeAsync(menuId, DateTime.UtcNow);

        /// <summary>
        /// The board in the launcher's language where the board has it, else in English.
        /// </summary>
        private Task<IEnumerable<BoardArticle>> GetArticlesAsync(string serviceAlias, string boardAlias, bool includeTopNotice)
        {
            // A two-letter code: for example ko-KR gives "ko", which is kept, while ja-JP gives
            // "ja", which falls back to "en".
            var language = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            var locale = _supportedLocaleCodes.Contains(language) ? language : English;
            // Both option keys carry the same flag. bool.ToString gives "True" or "False", and
            // ToLowerInvariant turns these into "true" or "false".
            var options = new Dictionary<string, string>
            {
                [IncludeTopNotice] = includeTopNotice.ToString().ToLowerInvariant(),
                [CategoryIncludeTopNotice] = includeTopNotice.ToString().ToLowerInvariant()
            };
            return _appServiceContainer.PurpleWorksApiService.GetBoardArticlesAsync(serviceAlias, boardAlias, locale, options);
        }
    }
}
