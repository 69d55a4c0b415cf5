using System.Windows;
using ReactiveUI;
using ZalvoMex.ViewModels;
using ZalvoMex.Views.Bases;

namespace ZalvoMex.Views
{
    /// <summary>
    /// View for installed games.
    /// </summary>
    public partial class InstalledGameView : InstalledGameViewBase
    {
        public InstalledGameView()
        {
            InitializeComponent();
            // The cards are made each time the list shows; the view model, activated with the view, follows the user's games meanwhile.
            this.WhenActivated(d => ViewModel?.OnOpened());
        }
    }
}
