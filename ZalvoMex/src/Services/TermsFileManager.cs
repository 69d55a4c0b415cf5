using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Formula.Services.Log.Handlers;
using Formula.Services.Platform.Data;
using Formula.Services.Platform.Data.Contents;
using Formula.Services.Platform.Services;
using Common.HashToolkit;
using ZalvoMex.Helpers;
using ZalvoMex.Models;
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

        public TermsFileManager(ILogHandler logHandler, IDownloadService downloadService, ITermsConfigManager termsConfigManager)
        {
            _logHandler = logHandler;
            _downloadService = downloadService;
            _termsConfigManager = termsConfigManager;
            _inflightDownloads = new ConcurrentDictionary<string, Lazy<Task<string>>>();
        }

        /// <summary>
        /// The terms of the ids, each with its downloaded document (none when it could not be had); null when the
        /// platform's terms configuration, read again for an id it lacks, still lacks one.
        /// </summary>
        public async Task<TermsInfo[]> GetTermsInfosAsync(IEnumerable<string> termsIds)
        {
            var ids = termsIds.ToArray();
            if (ids.Any(x => _termsConfigManager.GetTermsConfig(x) == null))
                await _termsConfigManager.UpdateConfigAsync();
            var termsConfigs = ids.Select(_termsConfigManager.GetTermsConfig).ToArray();
            if (termsConfigs.Any(x => x == null))
                return null;
            return await Task.WhenAll(termsConfigs.Select(async x => new TermsInfo(x.PackageCode, await DownloadAsync(x))));
        }

        /// <summary>
        /// The downloaded document of the PC package game terms; null when there are none or it could not be had.
        /// </summary>
        public async Task<string> GetPCPackageAgreementFilePathAsync()
        {
            var termsConfig = (await _termsConfigManager.GetTermsConfigsAsync(TermsType.PcPackageGame)).FirstOrDefault();
            return termsConfig == null ? null : await DownloadAsync(termsConfig);
        }

        private Task<string> DownloadAsync(TermsConfig termsConfig)
        {
            var key = termsConfig.Id.ToString();
            return _inflightDownloads.GetOrAdd(key, _ => new Lazy<Task<string>>(async () =>
            {
                try
                {
                    return await DownloadFileAsync(termsConfig);
                }
                finally
                {
                    _inflightDownloads.TryRemove(key, out var _);
                }
            })).Value;
        }

        /// <summary>
        /// The document (RTF) in the terms folder, kept while it has the configuration's hash, else downloaded
        /// anew; null when the download fails or its hash differs.
        /// </summary>
        private async Task<string> DownloadFileAsync(TermsConfig termsConfig)
        {
            var path = IoPath.Combine(PurpleDirectoryHelper.EulaCachePath, termsConfig.Id + ".rtf");
            if (FileHash.Matches(path, termsConfig.Hash)
                || await _downloadService.DownloadFileAsync(termsConfig.DocumentUrl, path) && FileHash.Matches(path, termsConfig.Hash))
                return path;

            _logHandler.WriteError($"[TermsFileManager] terms {termsConfig.Id}: no document of its hash at {termsConfig.DocumentUrl}");
            return null;
        }
    }
}
