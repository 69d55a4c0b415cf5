using System;
using System.Reactive;
using System.Windows.Controls;
using ReactiveUI;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using ZalvoMex.Core.Enums;
using Formula.Data.Game;
using ZalvoMex.Handlers;
using ZalvoMex.Messages;
using ZalvoMex.Services;
using ZalvoMex.Models;
using Splat;
using ZalvoMex.Services.Agent;
using ZalvoMex.ViewModels.Bases;
using Formula.View.Core;
using ZalvoMex.Views;

namespace ZalvoMex.ViewModels
{
   /// <summary>
   /// Game home page that hosts the web content, simple start, progress, settings and multi-play
   /// panels for one game.
   /// </summary>
   public class GameHomeViewModel : PurpleWebContentViewModelBase, IGameContentViewModel
   {
      private readonly IOpenBrowserHandler _browserHandler;
      private readonly Cef.ChromiumWebBrowserManager _chromiumWebBrowserManager;
      private readonly IMaintenanceHandler _maintenanceHandler;
      private readonly INavigationViewContext _navigationViewContext;

      private bool _isSimpleStart;

      private bool _showGameProgress;

      /// <summary>
      /// Null means view transform has not set progress visibility, which differs from an explicit
      /// false.
      /// </summary>
      private bool? _showProgressByViewTransform;

      private WebContentState _webContentState;
      private readonly GameProgressViewModel _gameProgressViewModel;
      private readonly GameSettingViewModel _gameSettingViewModel;
      private readonly MultiPlayViewModel _multiPlayViewModel;
      /// <summary>
      /// Marks the first time the view was shown, so first-show work runs only once.
      /// </summary>
      private bool _isFirstVisibled;
      private bool _canPassGameStart;
      private GamePods _currentPods;

      private string _gameId;

      public GameHomeViewModel(IOpenBrowserHandler browserHandler, Cef.ChromiumWebBrowserManager chromiumWebBrowserManager, IMaintenanceHandler maintenanceHandler,
         INavigationViewContext navigationViewContext, GameProgressViewModel gameProgressViewModel, GameSettingViewModel gameSettingViewModel,
         MultiPlayViewModel multiPlayViewModel)
      {
         _browserHandler = browserHandler;
         _chromiumWebBrowserManager = chromiumWebBrowserManager;
         _maintenanceHandler = maintenanceHandler;
         _navigationViewContext = navigationViewContext;
         _gameProgressViewModel = gameProgressViewModel;
         _gameSettingViewModel = gameSettingViewModel;
         _multiPlayViewModel = multiPlayViewModel;
         // The navigation makes a menu's content as the menu becomes the current one: the home shows the game menu's group.
         _gameProgressViewModel.GroupId = ((PurpleHomeMenuItem)_navigationViewContext.CurrentGameMenu.LastMenuItem).GroupId;
         // The multi-play panel and the page follow the progress's game, the game selected in the group.
         _gameProgressViewModel.WhenAnyValue(x => x.GameInfo).Where(x => x != null).Subscribe(x =>
         {
            _multiPlayViewModel.GameInfo = x;
            SetHomeUri(x.LobbyUri, false);
            this.RaisePropertyChanged(nameof(GameInfo));
         });
      }

      public GamePods GamePod { get => _currentPods; set => this.RaiseAndSetIfChanged(ref _currentPods, value); }

      public GameProgressViewModel GameProgressViewModel => _gameProgressViewModel;

      public GameSettingViewModel GameSettingViewModel => _gameSettingViewModel;

      public MultiPlayViewModel MultiPlayViewModel => _multiPlayViewModel;

      /// <summary>
      /// The game the home shows, its progress's; the multi-play panel and the page follow it. Its page's browser
      /// is its menu's, named by the app group code as the game menus are, and its page the build's lobby.
      /// </summary>
      public GameInfo GameInfo
      {
         get => _gameProgressViewModel.GameInfo;
         set => _gameProgressViewModel.GameInfo = value;
      }

      public string BrowserContextName => GameInfo?.AppGroupCode;

      /// <summary>
      /// Puts the game's browser into the view's host.
      /// </summary>
      public void Attach(ContentControl parent)
      {
         _chromiumWebBrowserManager.GetOrCreate(new Cef.WebBrowserKey(BrowserContextName, false, Cef.BrowserPlatform.Wpf)).Attach(parent);
         IsAttached = true;
      }
   }
}
