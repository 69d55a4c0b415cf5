/*
 * Shows the items of an advertisement popup one at a time, cycling with previous and next, and
 * opens the current item's link in the home browser. On close it can remember that the user hid
 * the popup for today. Item numbers run from 1 to the item count, and the constructor shows item 1
 * at once. The hide-today choice is stored under the popup type as today's date string, and
 * IsIgnoredToday compares the stored value with it.
 */
using System;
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
using ZalvoMex.Services.WebService;
using Formula.Services.Log.Handlers;
using ZalvoMex.Properties;
using ZalvoMex.ViewModels.Bases;
using ZalvoMex.Messages;
using Splat;
using Formula.Utilities;
using Formula.View.Core;
using ReactiveUI;
using ZalvoMex.Core.Enums;

namespace ZalvoMex.ViewModels
{
    public class AdvertisementViewModel : PopupViewModelBase
    {
        /// <summary>
        /// Also the file storage key for the hide-today choice.
        /// </summary>
        internal const string PopupType = "AdStartPopup";
        private readonly IFileStorageService _fileStorageService;
        private readonly IGameUserContext _gameUserContext;
        private readonly ILogDHandler _logDHandler;
        private readonly AppManager _appManager;
        private readonly IWebContentsController _webContentsController;
        private readonly HashSet<string> _logDSet;
        private AdvertisementInfo _advertisementInfo;
        private AdvertisementItemInfo _currentAdvertisementItem;
        private int _currentItemNumber;
        private bool _isSetIgnoreToday;
        private int _maximumItemNumber;
        private readonly ICommand _closeCommand;
        private readonly ICommand _previousCommand;
        private readonly ICommand _nextCommand;
        private readonly ICommand _itemClickCommand;
        private readonly ObservableCollection<AdvertisementItemInfo> _advertisementItems;

        public AdvertisementViewModel(ILogHandlerProvider logHandlerProvider, IFileStorageService fileStorageService, IGameUserContext gameUserContext, ILogDHandler logDHandler,
                                      AppManager appManager, IWebContentsController webContentsController, AdvertisementInfo advertisementInfo)
            : base(logHandlerProvider)
        {
            _fileStorageService = fileStorageService;
            _gameUserContext = gameUserContext;
            _logDHandler = logDHandler;
            _appManager = appManager;
            _webContentsController = webContentsController;
            _logDSet = new HashSet<string>();
            _advertisementInfo = advertisementInfo;
            // The items are copied into a new collection, and their count is fixed here for the
            // wrap-around arithmetic.
            _advertisementItems = new ObservableCollection<AdvertisementItemInfo>(advertisementInfo.Items);
            _maximumItemNumber = _advertisementItems.Count;
            _closeCommand = CommandFactory.Create(Close);
            // Example with 3 items: previous from 1 goes to 3, and from 2 goes to 1.
            _previousCommand = CommandFactory.Create(() => ShowItem(_currentItemNumber > 1 ? _currentItemNumber - 1 : _maximumItemNumber));
            // Example with 3 items: next from 3 gives 3 % 3 + 1 = 1, and next from 1 gives 2.
            _nextCommand = CommandFactory.Create(() => ShowItem(_currentItemNumber % _maximumItemNumber + 1));
            _itemClickCommand = CommandFactory.Create(OpenCurrentItem);
            // Shows the first item as soon as the view model is built.
            ShowItem(1);
        }

        public ObservableCollection<AdvertisementItemInfo> AdvertisementItems => _advertisementItems;

        public AdvertisementItemInfo CurrentAdvertisementItem { get => _currentAdvertisementItem; private set => this.RaiseAndSetIfChanged(ref _currentAdvertisementItem, value); }

        /// <summary>
        /// The item shown, from 1 to MaximumItemNumber.
        /// </summary>
        public int CurrentItemNumber { get => _currentItemNumber; private set => this.RaiseAndSetIfChanged(ref _currentItemNumber, value); }

        public int MaximumItemNumber => _maximumItemNumber;

        public bool IsSetIgnoreToday { get => _isSetIgnoreToday; set => this.RaiseAndSetIfChanged(ref _isSetIgnoreToday, value); }

        public ICommand CloseCommand => _closeCommand;

        public ICommand PreviousCommand => _previousCommand;

        public ICommand NextCommand => _nextCommand;

        public ICommand ItemClickCommand => _itemClickCommand;

        /// <summary>
        /// Whether the user chose today to hide the popup: the file storage keeps the day of that choice.
        /// </summary>
        internal static bool IsIgnoredToday(IFileStorageService fileStorageService) => fileStorageService.Get(PopupType) == Today;

        /// <summary>
        /// Year-month-day of the local day, so a stored value matches only as the exact same
        /// string.
        /// </summary>
        private static string Today => DateTime.Today.ToString("yyyy-MM-dd");

        /// <summary>
        /// The previous and next items wrap around, so the rolling goes on from the last to the first.
        /// </summary>
        private void ShowItem(int itemNumber)
        {
            // The number is set before the item, and each raises its own change notification.
            CurrentItemNumber = itemNumber;
            // Numbers are 1-based, so item n sits at index n - 1.
            CurrentAdvertisementItem = _advertisementItems[itemNumber - 1];
        }

        /// <summary>
        /// The item's page opens in the home browser.
        /// </summary>
        private void OpenCurrentItem()
        {
            // An item without a link does nothing on click.
            if (!string.IsNullOrEmpty(_currentAdvertisementItem.LinkUrl))
                _webContentsController.Navigate(BrowserContextName.Home, _currentAdvertisementItem.LinkUrl);
        }

        /// <summary>
        /// Closing with "ignore today" set keeps today in the file storage, so the popup is not shown again until tomorrow.
        /// </summary>
        private void Close()
        {
            // Without the choice, closing stores nothing, so an earlier stored day stays as it is.
            if (_isSetIgnoreToday)
                _fileStorageService.Set(PopupType, Today);
        }
    }
}
