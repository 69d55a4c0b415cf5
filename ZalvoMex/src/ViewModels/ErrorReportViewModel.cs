using System;
using System.IO;
using System.IO.Compression;
using System.Net.NetworkInformation;
using System.Windows;
using System.Windows.Input;
using AutoMapper;
using Formula.Infrastructure.ApplicationInsights;
using Formula.Storage.Blob;
using ZalvoMex.Services.Agent;
using ZalvoMex.ViewModels.Bases;
using Splat;
using Timer = System.Threading.Timer;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Threading;
using System.Threading.Tasks;
using Formula.Services.Log.Models.Logis;
using Formula.Services.Log.Models.Logis.Payloads;
using Formula.View.Core;
using ZalvoMex.Handlers;
using ReactiveUI;

namespace ZalvoMex.ViewModels
{
    /// <summary>
    /// error report view model
    /// </summary>
    public class ErrorReportViewModel : DialogViewModelBase
    {
        /// <summary>
        /// Upload folder name used for attached report files.
        /// </summary>
        private const string UploadFolderName = "errorreport";
        /// <summary>
        /// The size limit the program's report dialogs take: 10 MB (the code names none; the launcher's own choice).
        /// </summary>
        public const long DefaultFileSizeLimit = 10 * 1024 * 1024;
        /// <summary>
        /// Largest attachment size allowed, in bytes.
        /// </summary>
        private readonly long _fileSizeLimit;
        private FileInfo _attachedFile;
        private string _attachedFileName;
        private string _contactAddress;
        /// <summary>
        /// Sending is allowed only when this is true; it is kept apart from the empty-text and
        /// attachment flags.
        /// </summary>
        private bool _canSend;

        private bool _isFileAttached;

        private bool _isTextBoxEmpty;

        private bool _isWarningMessageVisible;
        private string _reportContent;

        private Exception _testException;
        private readonly ICommand _attachFileCommand;
        private readonly ICommand _cancelCommand;
        private readonly ICommand _sendCommand;
        private readonly IBlobStorageService _blobStorageService;
        private readonly ILogDHandler _logDHandler;

        /// <summary>
        /// A report of the exception, when there is one (else of what the user writes); an
        /// attachment is refused above the size limit.
        /// </summary>
        public ErrorReportViewModel(IBlobStorageService blobStorageService, ILogDHandler logDHandler, long fileSizeLimit, Exception exception = null)
        {
            _blobStorageService = blobStorageService;
            _logDHandler = logDHandler;
            _fileSizeLimit = fileSizeLimit;
            _testException = exception;
            _isTextBoxEmpty = true;
            _attachFileCommand = CommandFactory.Create(param => AttachFile(param as string));
            _cancelCommand = CommandFactory.Create(() => DialogResult = false);
            _sendCommand = CommandFactory.Create(SendAsync);
        }

        public string ReportContent
        {
            get => _reportContent;
            set
            {
                this.RaiseAndSetIfChanged(ref _reportContent, value);
                IsTextBoxEmpty = string.IsNullOrWhiteSpace(value);
                CanSend = !_isTextBoxEmpty;
            }
        }

        public string ContactAddress { get => _contactAddress; set => this.RaiseAndSetIfChanged(ref _contactAddress, value); }

        public string AttachedFileName { get => _attachedFileName; private set => this.RaiseAndSetIfChanged(ref _attachedFileName, value); }

        public bool IsFileAttached { get => _isFileAttached; private set => this.RaiseAndSetIfChanged(ref _isFileAttached, value); }

        public bool IsTextBoxEmpty { get => _isTextBoxEmpty; private set => this.RaiseAndSetIfChanged(ref _isTextBoxEmpty, value); }

        /// <summary>
        /// Shown while the file last chosen is over the size limit.
        /// </summary>
        public bool IsWarningMessageVisible { get => _isWarningMessageVisible; private set => this.RaiseAndSetIfChanged(ref _isWarningMessageVisible, value); }

        public bool CanSend { get => _canSend; private set => this.RaiseAndSetIfChanged(ref _canSend, value); }

        /// <summary>
        /// Attaches the file of the path given; no path removes the attachment.
        /// </summary>
        public ICommand AttachFileCommand => _attachFileCommand;

        public ICommand CancelCommand => _cancelCommand;

        public ICommand SendCommand => _sendCommand;

        private void AttachFile(string path)
        {
            var file = string.IsNullOrEmpty(path) ? null : new FileInfo(path);
            IsWarningMessageVisible = file != null && file.Length > _fileSizeLimit;
            if (_isWarningMessageVisible)
                return;

            _attachedFile = file;
            AttachedFileName = file?.Name;
            IsFileAttached = file != null;
        }

        /// <summary>
        /// Uploads the report (its text, contact address and exception) with the attached file, as
        /// one zip named by the report's tracking id, to the storage folder of error reports; the
        /// log server is told the report and the object's address. The dialog closes once it is sent.
        /// </summary>
        private async Task SendAsync(CancellationToken cancellationToken)
        {
            if (!_canSend)
                return;

            CanSend = false;
            var trackingId = Guid.NewGuid().ToString();
            var payload = new ErrorReportPayload
            {
                Key = LogisLogKeys.ERROR_REPORT, TrackingId = trackingId, ReportContent = _reportContent, Type = _testException?.GetType().Name,
                ExceptionMessage = _testException?.Message, InnerException = _testException?.InnerException?.Message
            };
            try
            {
                using (var zip = new MemoryStream())
                {
                    using (var archive = new ZipArchive(zip, ZipArchiveMode.Create, true))
                    {
                        using (var writer = new StreamWriter(archive.CreateEntry("report.json").Open()))
                            writer.Write(JsonConvert.SerializeObject(new { ReportContent = _reportContent, ContactAddress = _contactAddress, Exception = _testException?.ToString() }));
                        if (_attachedFile != null)
                            archive.CreateEntryFromFile(_attachedFile.FullName, _attachedFile.Name);
                    }

                    zip.Position = 0;
                    payload.ObjectURL = await _blobStorageService.UploadAsync(UploadFolderName, trackingId + ".zip", zip);
                }
            }
            catch (Exception e)
            {
                LogHandler.WriteError($"[ErrorReport] upload failed: {e.Message}");
                _logDHandler.WriteLog(new ErrorReportPayload { Key = LogisLogKeys.ERROR_REPORT_FAIL, TrackingId = trackingId });
                CanSend = true;
                return;
            }

            _logDHandler.WriteLog(payload);
            DialogResult = true;
        }
    }
}
