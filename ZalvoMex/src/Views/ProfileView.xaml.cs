using System.Windows;
using ZalvoMex.ViewModels;
using ZalvoMex.Events;
using ZalvoMex.Services;
using ZalvoMex.Services.Agent;
using ZalvoMex.Services.Game;
using System.Reactive.Linq;
using System.Reactive.Disposables;
using Formula.View.Core;
using ZalvoMex.Models;
using ZalvoMex.Services.WebService;
using ZalvoMex.ViewModels.Bases;
using Splat;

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

      /// <summary>
      /// Which page its web view shows is written nowhere.
      /// </summary>
      public ProfileView()
      {
         InitializeComponent();
         _webContentsController = Locator.Current.GetService<IWebContentsController>();
      }
   }
}
