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
        public InstalledGameView()
        {
            // The cards are made each time the list shows.
            Loaded += (sender, e) => ViewModel?.OnOpened();
        }
    }
}
