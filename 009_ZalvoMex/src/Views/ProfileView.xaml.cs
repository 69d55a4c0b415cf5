using System.Windows;
using ZalvoMex.Services.Mapping;
using ZalvoMex.Utils;
using ZalvoMex.ViewModels;
using ZalvoMex.Constants.Strings;
using ZalvoMex.Core.Util;
using ZalvoMex.Events;
using ZalvoMex.Services;
using ZalvoMex.Services.Agent;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.LocalApi;
using System.Reactive.Linq;
using System.Reactive.Disposables;
using Formula.View.Core;
using Formula.View.Helpers;
using ZalvoMex.Models;
using ZalvoMex.Models.GameModels;
using ZalvoMex.Services.Navigation;
using ZalvoMex.Services.View;
using ZalvoMex.Services.WebService;
using ZalvoMex.ViewModels.Bases;

namespace ZalvoMex.Views
{
   /// <summary>
   /// ProfileView.xaml에 대한 상호 작용 논리
   /// </summary>
   public partial class ProfileView
   {
      /// <summary>
      /// Web contents controller used by the profile web view.
      /// </summary>
      private readonly IWebContentsController _webContentsController;
   }
}
