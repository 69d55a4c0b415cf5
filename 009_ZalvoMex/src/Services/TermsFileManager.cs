using System;
using System.Collections.Concurrent;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Formula.Services.Log.Handlers;
using Formula.Services.Platform.Data.AppConfig;
using Formula.Services.Platform.Data.Contents;
using Formula.Services.Platform.Services;
using Formula.Updaters.Models;
using Common.HashToolkit;
using static Formula.Core.Extensions.TaskExtensions;
using IoPath = System.IO.Path;

namespace ZalvoMex.Services
{
    /// <summary>
	/// 약관 파일을 관리하는 클래스입니다.
	/// 
	/// </summary>
    public class TermsFileManager : ITermsFileManager
    {
        /// <summary>
        /// One lazy download task per key, so callers asking for the same file at once share one
        /// download and do not each start their own.
        /// </summary>
        private readonly ConcurrentDictionary<string, Lazy<Task<string>>> _inflightDownloads;

        private readonly ILogHandler _logHandler;
        private readonly IDownloadService _downloadService;
        private readonly ITermsConfigManager _termsConfigManager;
    }
}
