using Formula.Core.Extensions;
using Formula.Core.Types;
using ZalvoMex.Services.GameJobs;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Formula.Data.Game;

namespace ZalvoMex.Services.SelfUpdate
{
    /// <summary>
    /// 업데이트 파일 복사를 위해서 파일 정보와 HuB 정보가 함께 있는 JsonManifest 형식 파일이 있다고 가정합니다.
    /// 각 파일은 압축파일 단위로 작성되며, 特定 압축파일 단위에 다른 압축파일이 포함될 수 있습니다.(각 압축파일을 분리해서 압축파일 다운로드 받을 수 있게 하기위함.)
    /// 또한, 압축 파일 단위로 복사가 필요해서 Formula.Updaters.Data의 FileList파일에서는 MetafileName으로 압축파일에 대한 정보로 사용하고 있습니다.
    /// 단, SelfUpdate와 같이 전체 파일을 다운로드 하는 경우에는 압축파일 단위가 아닌 파일단위로 매칭 시켜야 하기때문에 Formula.Updaters.Data의 ManifestInfo DeployFIles를 참고해서 FileList(KeyValuePair)에 파일 정보들을 만듭니다.
    /// </summary>
    public class SelfUpdateCopier
    {
        /// <summary>
        /// Files matching this pattern are excluded from copying.
        /// </summary>
        private readonly Regex _excludeCopyFilesRegex;
        /// <summary>
        /// Guards _copiedSize, _totalSize and _isBusy across the copy threads.
        /// </summary>
        private readonly object _lock;
        private readonly ISelfUpdateLogger _selfUpdateLogger;
        private CancellationToken _cancellationToken;
        /// <summary>
        /// Bytes copied so far; each FileCopied report sends this with the total.
        /// </summary>
        private long _copiedSize;
        private FileCopiedDelegate _fileCopied;
        /// <summary>
        /// True while a copy is running.
        /// </summary>
        private bool _isBusy;
        private long _totalSize;
        private GameInfo _launcherGameInfo;

        /// <summary>
        /// 파일 복사가 완료될때 마다 발생하는 이벤트
        /// </summary>
        /// <remarks>
        /// ex) costomFileCopied.Invoke((long copiedSize, long totalSize))
        /// </remarks>
        public delegate void FileCopiedDelegate(long copiedSize, long totalSize);

        public SelfUpdateCopier(ISelfUpdateLogger selfUpdateLogger)
        {
            _selfUpdateLogger = selfUpdateLogger;
            _lock = new object();
            // The agents' folders are updated apart from the launcher (PurpleLauncherManager keeps them too).
            _excludeCopyFilesRegex = new Regex(@"(^|[\\/])(purple-agent|purple-zone)([\\/]|$)", RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// Copies the installed launcher's files into targetDirectory, so that the update there only
        /// downloads what changed; false when a copy is already running or it was cancelled.
        /// </summary>
        public Task<bool> CopyAsync(GameInfo launcherGameInfo, string targetDirectory, FileCopiedDelegate fileCopied, CancellationToken cancellationToken)
        {
            lock (_lock)
            {
                if (_isBusy)
                {
                    return Task.FromResult(false);
                }

                _isBusy = true;
                _launcherGameInfo = launcherGameInfo;
                _fileCopied = fileCopied;
                _cancellationToken = cancellationToken;
                _copiedSize = 0;
                _totalSize = 0;
            }

            return Task.Run(() =>
            {
                try
                {
                    var sourceDirectory = Path.GetFullPath(_launcherGameInfo.UpdateInfo.TargetDirectory);
                    var files = Directory.GetFiles(sourceDirectory, "*", SearchOption.AllDirectories)
                                         .Select(x => x.Substring(sourceDirectory.Length).TrimStart(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar))
                                         .Where(x => !_excludeCopyFilesRegex.IsMatch(x))
                                         .ToArray();
                    _totalSize = files.Sum(x => new FileInfo(Path.Combine(sourceDirectory, x)).Length);
                    Parallel.ForEach(files, new ParallelOptions { CancellationToken = _cancellationToken }, file => Copy(sourceDirectory, targetDirectory, file));
                    return true;
                }
                catch (OperationCanceledException)
                {
                    _selfUpdateLogger.WriteLog("copying the files was cancelled");
                    return false;
                }
                finally
                {
                    lock (_lock)
                    {
                        _isBusy = false;
                    }
                }
            });
        }

        private void Copy(string sourceDirectory, string targetDirectory, string file)
        {
            var target = Path.Combine(targetDirectory, file);
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            File.Copy(Path.Combine(sourceDirectory, file), target, true);
            long copiedSize;
            lock (_lock)
            {
                _copiedSize += new FileInfo(target).Length;
                copiedSize = _copiedSize;
            }

            _fileCopied?.Invoke(copiedSize, _totalSize);
        }
    }
}
