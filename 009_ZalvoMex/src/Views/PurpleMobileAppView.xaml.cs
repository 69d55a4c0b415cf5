using System.Windows;
using ZalvoMex.Services.ThirdPartySignIn;
using ZalvoMex.ViewModels;
using ZalvoMex.Views.Bases;
using Formula.View.Core.Navigation;
using ZalvoMex.Views.Interfaces;

namespace ZalvoMex.Views
{
    /// <summary>
    /// PurpleMobileAppView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PurpleMobileAppView : PurpleMobileAppViewBase, IViewMouseEvent
    {
    }
}
