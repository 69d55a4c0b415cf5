/*
 * Popup view model holding the box and file storage services, recent public room info, an app
 * group code, an ignore-today flag, a cancel command and the popup window location.
 */
using System.Windows.Input;
using Formula.Services.Platform.Data.Lime;
using Formula.Storage;
using Formula.View.Core;
using ZalvoMex.Services.Agent;
using ZalvoMex.ViewModels.Bases;

namespace ZalvoMex.ViewModels
{
    public class PurpleLiveAdvertisementViewModel : PopupViewModelBase
    {
        private readonly IPurpleBoxService _purpleBoxService;
        private readonly IFileStorageService _fileStorageService;
        private RecentPublicRoomInfoResponse _roomInfo;
        private string _appGroupCode;
        private bool _isSetIgnoreToday;
        private readonly ICommand _cancelCommand;

        private PopupWindowLocation _popupWindowLocation;
    }
}
