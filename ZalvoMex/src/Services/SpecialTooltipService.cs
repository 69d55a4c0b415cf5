/*
 * Holds the special tooltip now shown and raises change notifications for it. It also stores in
 * file storage which tooltip was last seen and which one's red dot was dismissed. Each stored
 * value joins the tooltip's id, version and update date with underscores. A stored value therefore
 * matches only the same tooltip at the same version and date.
 */
using Formula.Core.Extensions;
using Formula.Services.Log.Handlers;
using Formula.Services.Platform.Data.Contents;
using Formula.Storage;
using ReactiveUI;

namespace ZalvoMex.Services
{
    /// <summary>
	/// 특별한 툴팁 서비스를 나타냅니다.
	/// </summary>
    public sealed class SpecialTooltipService : ReactiveObject, ISpecialTooltipService
    {
        private const char SpecialTooltipConcatCharacter = '_';

        private const string SpecialTooltipDateFormat = "yyyyMMdd";

        /// <summary>
        /// File storage keys of the tooltip last seen and of the one whose red dot was dismissed.
        /// </summary>
        private const string SpecialTooltipVersionKey = "SpecialTooltipVersion";

        private const string RedDotDismissedKey = "SpecialTooltipRedDotDismissed";

        private readonly string _specialTooltipValueFormat;

        private readonly ILogHandler _logHandler;

        private readonly IFileStorageService _fileStorageService;

        private SpecialTooltipItem _contentInfo;

        public SpecialTooltipService(ILogHandler logHandler, IFileStorageService fileStorageService)
        {
            _logHandler = logHandler;
            _fileStorageService = fileStorageService;
            // Builds {0}_{1}_{2:yyyyMMdd}; for example, id 7 and version 3 give 7_3_ followed by
            // the eight digits of the update date.
            _specialTooltipValueFormat = string.Join(SpecialTooltipConcatCharacter.ToString(), "{0}", "{1}", "{2:" + SpecialTooltipDateFormat + "}");
        }

        /// <summary>
        /// RaiseAndSetIfChanged notifies subscribers only when the new value differs from the
        /// current one.
        /// </summary>
        public SpecialTooltipItem ContentInfo { get => _contentInfo; private set => this.RaiseAndSetIfChanged(ref _contentInfo, value); }

        public void UpdateSpecialTooltipInfo(SpecialTooltipItem contentInfo) => ContentInfo = contentInfo;

        /// <summary>
        /// Written under a separate key from the red-dot state, so marking a tooltip seen does not
        /// dismiss its red dot.
        /// </summary>
        public void SetSpecialTooltipVersionToLocal(SpecialTooltipItem contentInfo) => _fileStorageService.Set(SpecialTooltipVersionKey, ToValue(contentInfo));

        public void SetRedDotDismissed(SpecialTooltipItem contentInfo)
        {
            _fileStorageService.Set(RedDotDismissedKey, ToValue(contentInfo));
            _logHandler.Debug($"[SpecialTooltipService] red dot dismissed: {ToValue(contentInfo)}");
        }

        /// <summary>
        /// Dismissed for this tooltip only: a new version or date shows the red dot again.
        /// </summary>
        public bool IsRedDotDismissed(SpecialTooltipItem contentInfo) => _fileStorageService.Get(RedDotDismissedKey) == ToValue(contentInfo);

        public void Reset() => ContentInfo = null;

        /// <summary>
        /// The yyyyMMdd format keeps only the day of UpdatedAt, so two updates on the same day with
        /// the same id and version give the same value.
        /// </summary>
        private string ToValue(SpecialTooltipItem contentInfo) => string.Format(_specialTooltipValueFormat, contentInfo.Id, contentInfo.Version, contentInfo.UpdatedAt);
    }
}
