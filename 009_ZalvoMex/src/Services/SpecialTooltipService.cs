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
        /// <summary>
        /// Tooltip value parts are joined with '_' and dates written as yyyyMMdd; a change breaks
        /// values already stored.
        /// </summary>
        private const char SpecialTooltipConcatCharacter = '_';

        private const string SpecialTooltipDateFormat = "yyyyMMdd";

        private readonly string _specialTooltipValueFormat;

        private readonly ILogHandler _logHandler;

        private readonly IFileStorageService _fileStorageService;

        private SpecialTooltipItem _contentInfo;
    }
}
