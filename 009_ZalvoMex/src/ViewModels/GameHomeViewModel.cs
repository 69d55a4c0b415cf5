using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using ZalvoMex.Constants;
using ZalvoMex.Constants.Strings;
using ZalvoMex.Core.Enums;
using Formula.Data.Game;
using Formula.Domain.Auth;
using Formula.Domain.WhatsNews;
using ZalvoMex.Core.Util;
using ZalvoMex.Handlers;
using ZalvoMex.Messages;
using ZalvoMex.Services;
using ZalvoMex.Services.Activators;
using ZalvoMex.Models;
using ZalvoMex.ViewModels.Interfaces;
using ZalvoMex.Services.Common;
using ZalvoMex.Models.GameModels;
using ZalvoMex.Services.Mapping;
using Splat;
using ZalvoMex.Services.Error;
using ZalvoMex.Services.Agent;
using ZalvoMex.ViewModels.Bases;
using ExceptionType = ZalvoMex.Handlers.ExceptionType;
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
   }
}
