using System.Windows;
using System.Windows.Controls;
using ZalvoMex.Services.WebService;

namespace ZalvoMex.Controls
{
    /// <summary>
    /// Interaction logic for ErrorBanner.xaml
    /// </summary>
    public partial class ErrorBanner : UserControl
    {
    }
}
