using System;
using System.IO;
using System.IO.Compression;
using System.Net.NetworkInformation;
using System.Windows;
using System.Windows.Input;
using AutoMapper;
using Formula.Domain.ErrorReport.Interfaces;
using Formula.Domain.ErrorReport.Boderas;
using Formula.Declarations;
using Formula.Domain.ErrorReport.Atabase;
using Formula.Domain.ErrorReport.Models;
using Formula.Domain.Games;
using Formula.Domain.Games.Extensions;
using Formula.Infrastructure.AWS;
using Formula.Infrastructure.ApplicationInsights;
using Formula.Storage.Blob;
using Formula.Storage.Blob.Models;
using ZalvoMex.Models.GameModels;
using ZalvoMex.Services.Agent;
using ZalvoMex.ViewModels.Bases;
using Splat;
using Timer = System.Threading.Timer;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ZalvoMex.Services.Mapping;
using ZalvoMex.Utils;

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
    }
}
