using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Input;
using Formula.Core.Extensions;
using Formula.Domain;
using Formula.Services.Platform.Data;
using Formula.Services.Platform.Data.Contents;
using Formula.Storage;
using ZalvoMex.Handlers;
using ZalvoMex.Models;
using ZalvoMex.Services.Agent;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.Localization;
using ZalvoMex.Services.WebService;
using Formula.Data.Lake;
using ReactiveUI.Events;
using Formula.Services.Log.Data.Command;
using Formula.Services.Log.Handlers;
using ZalvoMex.Properties;
using ZalvoMex.ViewModels.Bases;
using ZalvoMex.Messages;
using Splat;

namespace ZalvoMex.ViewModels
{
    /// <summary>
    /// Start popup that pages through advertisement items.
    /// </summary>
    public class AdvertisementViewModel : PopupViewModelBase
    {
        /// <summary>
        /// Popup type name used for this popup.
        /// </summary>
        private const string PopupType = "AdStartPopup";
        private readonly IFileStorageService _fileStorageService;
        private readonly IGameUserContext _gameUserContext;
        private readonly ILogDHandler _logDHandler;
        private readonly AppManager _appManager;
        private readonly IWebContentsController _webContentsController;
        /// <summary>
        /// Tracks items already logged so each one is logged only once.
        /// </summary>
        private readonly HashSet<string> _logDSet;
        private AdvertisementInfo _advertisementInfo;
        private AdvertisementItemInfo _currentAdvertisementItem;
        /// <summary>
        /// Position of the current item, with _maximumItemNumber as its limit.
        /// </summary>
        private int _currentItemNumber;
        /// <summary>
        /// Set when the user chooses to hide the popup for the rest of the day.
        /// </summary>
        private bool _isSetIgnoreToday;
        private int _maximumItemNumber;
        private readonly ICommand _closeCommand;
        private readonly ICommand _previousCommand;
        private readonly ICommand _nextCommand;
        private readonly ICommand _itemClickCommand;
        private readonly ObservableCollection<AdvertisementItemInfo> _advertisementItems;
    }
}
