using System.Windows;
using System.Windows.Controls;

namespace ZalvoMex.Controls
{
    /// <summary>
    /// OneLineNotice.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class OneLineNotice : UserControl
    {
    }
}
