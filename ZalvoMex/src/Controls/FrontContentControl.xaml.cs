using Formula.Services.AiCS;
using Formula.Services.Log.Handlers;
using Formula.View.Core;
using ZalvoMex.Managers;
using ZalvoMex.Models;
using ZalvoMex.Views.PopUp.CommonError;
using ZalvoMex.Views.PopUp.Account.Login;
using System.Windows;
using System.Windows.Controls;
using ZalvoMex.Services.Game;
using ZalvoMex.ViewModels.FormMessage;
using Formula.View.Core.MessageBoxEx;
using Formula.Services.Log;
using ZalvoMex.ViewModels.Bases;
using ZalvoMex.Services;
using ZalvoMex.ViewModels.Contents;
using ZalvoMex.ViewModels;
using ZalvoMex.Views.FormMessage;
using ZalvoMex.Views;

namespace ZalvoMex.Controls
{
    /// <summary>
    /// FrontContentControl.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class FrontContentControl : UserControl
    {
    }
}
