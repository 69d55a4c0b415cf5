using Formula.Core;
using Formula.Core.Extensions;
using Formula.Data.Game;
using Formula.Install.Executor;
using Formula.Services.Log.Handlers;
using Formula.Storage;
using ZalvoMex.Exceptions;
using ZalvoMex.Functions;
using ZalvoMex.Models;
using ZalvoMex.Services.Dialog;

namespace ZalvoMex.Services.Game
{
    /// <summary>
    /// Prepares prerequisites through the download service, keeps history in file storage and shows
    /// failures in dialogs.
    /// </summary>
    public class RequirementPackageService : IRequirementPackageService
    {
        private readonly IDialogMessageService _dialogMessageService;
        private readonly IFileStorageService _fileStorageService;
        private readonly ILogHandler _logHandler;
        private readonly IRequirementDownloadService _requirementDownloadService;
    }
}
