using System.Windows;
using System.Windows.Controls;
using Formula.Infrastructure.Logging;

namespace ZalvoMex.Views
{
    /// <summary>
    /// SplashPlaceholder.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class SplashPlaceholder : UserControl
    {
    }
}
