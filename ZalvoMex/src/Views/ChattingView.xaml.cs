using System.Reactive.Disposables;
using ZalvoMex.Services.WebService;
using ZalvoMex.ViewModels;

namespace ZalvoMex.Views
{
   /// <summary>
   /// ChattingView.xaml에 대한 상호 작용 논리
   /// </summary>
   public partial class ChattingView
   {
      public ChattingView()
      {
         InitializeComponent();
      }
   }
}
