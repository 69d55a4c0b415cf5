using System.Windows;
using System.Windows.Controls;
using ZalvoMex.Handlers;
using ZalvoMex.Views.Bases;

namespace ZalvoMex.Views.Settings.OptionControls
{
    /// <summary> 설정 </summary>
    public class OptionContainerView : OptionContainerViewBase
    {
    }
}
