using System.Windows;
using ZalvoMex.ViewModels;
using ZalvoMex.Views.Bases;

namespace ZalvoMex.Views
{
    /// <summary>
    /// View for installed games.
    /// </summary>
    public class InstalledGameView : InstalledGameViewBase
    {
    }
}
