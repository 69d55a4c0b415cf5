using System.Collections.Generic;
using System.Linq;
using Formula.Core.IoC;
using Formula.Data.Menu;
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

        private Settings.ISettingTabViewModel _currentSettingTab;

        /// <summary>
        /// The page's tabs: the general, controller, alarm and game order settings. The game order tab is made over
        /// this page's own services; the others come from the program's locator.
        /// </summary>
        public SettingNavigationViewModel(INavigationViewContext navigationViewContext, IMyGameService myGameService)
        {
            _navigationViewContext = navigationViewContext;
            _myGameService = myGameService;
            _settingTabViewModels = new Settings.ISettingTabViewModel[]
            {
                IoC.Resolve<Settings.GeneralSettingViewModel>(), IoC.Resolve<Settings.ControllerSettingViewModel>(),
                IoC.Resolve<Settings.AlarmSettingViewModel>(), new Settings.GameOrderSettingViewModel(_myGameService, _navigationViewContext)
            };
        }

        public IEnumerable<Settings.ISettingTabViewModel> SettingTabViewModels => _settingTabViewModels;

        /// <summary>
        /// The tab shown.
        /// </summary>
        public Settings.ISettingTabViewModel CurrentSettingTab { get => _currentSettingTab; set => this.RaiseAndSetIfChanged(ref _currentSettingTab, value); }

        /// <summary>
        /// The page opens on the tab that the current setting menu leads to (a setting menu's type is its tab's view
        /// model), else on the tab shown before, else on the first.
        /// </summary>
        public override void OnOpened()
        {
            base.OnOpened();
            _settingTabMenuItems = _navigationViewContext.GetGroupMenus(MenuGroup.Setting);
            var menuType = _settingTabMenuItems.FirstOrDefault(x => Equals(x, _navigationViewContext.CurrentSettingMenu))?.Type;
            CurrentSettingTab = _settingTabViewModels.FirstOrDefault(x => x.GetType() == menuType) ?? _currentSettingTab ?? _settingTabViewModels[0];
        }
    }
}
