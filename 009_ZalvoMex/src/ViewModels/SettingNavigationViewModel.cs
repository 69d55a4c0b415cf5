using System.Collections.Generic;
using Formula.View.Core;
using ZalvoMex.Managers;
using ZalvoMex.Models;
using ZalvoMex.Services;
using ZalvoMex.Services.Game;
using ReactiveUI;

namespace ZalvoMex.ViewModels
{
    /// <summary>
    /// Settings page tabs; each tab view model pairs with a menu item.
    /// </summary>
    public class SettingNavigationViewModel : CALVENIXViewModelBase
    {
        private readonly INavigationViewContext _navigationViewContext;
        private readonly IMyGameService _myGameService;

        private Settings.ISettingTabViewModel[] _settingTabViewModels;

        private IEnumerable<PurpleMenuItem> _settingTabMenuItems;

        /// <summary>
        /// Finds the view used to show each tab.
        /// </summary>
        private readonly IManager<IViewFor> viewModelResolver;
    }
}
