using System.Windows;
using System.Windows.Controls;
using Formula.Services.Log.Handlers;
using ZalvoMex.Views.Bases;

namespace ZalvoMex
{
    public partial class GuideShellWindow : GuideShellBase
    {
        
    }
}
