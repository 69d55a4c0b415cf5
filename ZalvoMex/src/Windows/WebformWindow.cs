using ZalvoMex.ViewModels;
using ZalvoMex.Views.Bases;

namespace ZalvoMex.Windows
{
    /// <summary>
    /// The window of WebformViewModel, which the dialog type locator names. WebformWindow.xaml.cs
    /// beside it is of an older design (WebformWindowBase over a WebPage) and is not built.
    /// </summary>
    public class WebformWindow : DialogWebformWindow<WebformViewModel>
    {
    }
}
