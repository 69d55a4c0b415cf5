/*
 * Lets the user reorder the menu items of the launcher's own game package and store that order.
 * The reload command fills a local list with the items' clones, sorted by group id, and signals a
 * Reset through ItemsChanged. The save command signals a Move that carries the whole list.
 * OnItemsChanged is wired as the notifier's handler in the constructor. It reacts only to Move,
 * and writes the list's group ids in their current order as the customized order. Both commands
 * clear _isChanged after signalling.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Collections.Specialized;
using System.Threading.Tasks;
using DynamicData;
using DynamicData.Binding;
using Formula.Core.Extensions;
using ZalvoMex.Services.Game;
using ZalvoMex.Services;
using ZalvoMex.ViewModels.Bases;
using ZalvoMex.Configuration;
using Formula.Utilities;
using Formula.View.Core;
using ZalvoMex.Models;
using Formula.Data.Game;

namespace ZalvoMex.ViewModels.Settings
{
    public partial class GameOrderSettingViewModel : SettingTabViewModelBase
    {
        private readonly IMyGameService _myGameService;

        private readonly INavigationViewContext _navigationViewContext;

        public GameOrderSettingViewModel(
            IMyGameService myGameService,
            INavigationViewContext navigationViewContext)
        {
            _myGameService = myGameService;
            _navigationViewContext = navigationViewContext;
            // Starts empty; only the reload command fills it.
            _gameMenus = new ObservableCollectionExtended<PurpleHomeMenuItem>();
            // Both commands reach OnItemsChanged only through this notifier, so the save writes
            // nothing without this wiring.
            ItemsChanged = new ItemsChangedNotifier { Changed = OnItemsChanged };

            GameOrderSettingReloadCommand = CommandFactory.Create(
                () =>
                    {
                        // Cleared first so that a second reload replaces the list instead of
                        // appending to it.
                        _gameMenus.Clear();
                        var menueItemList = new List<PurpleHomeMenuItem>();
                        // Only items whose package id equals the launcher's production game id are
                        // taken. The list receives each item's Clone, not the service's item.
                        _myGameService
                            .GetAllMenuItem(true, m => m.GamePackageId == PurpleApplicationSettings.PurpleLauncherProdGameId)
                            .ForEach(m => menueItemList.Add(m.Clone() as PurpleHomeMenuItem));
                        
                        // Sorted by group id, so group ids 3, 1, 2 load as 1, 2, 3. OrderBy keeps
                        // the service's order among items with equal ids.
                        _gameMenus.AddRange(menueItemList.OrderBy(x => x.GroupId));

                        if (ItemsChanged == null || ItemsChanged.Changed == null)
                        {
                            return;
                        }

                        // A Reset is only a refresh signal. OnItemsChanged ignores it, so a reload
                        // never writes an order.
                        ItemsChanged.Changed(this,
                            new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
                        _isChanged = false;
                    },
                ct => Task.CompletedTask);
        }

        #region NotifyProperty

        /// <summary>
        /// Holds the clones that the view shows and reorders. It is exposed as GameMenus.
        /// </summary>
        private IObservableCollection<PurpleHomeMenuItem> _gameMenus;

        private bool _isChanged;

        private ICommand _gameOrderSettingSaveCommand;

        public ICommand GameOrderSettingSaveCommand
        {
            get
            {
                return _gameOrderSettingSaveCommand ?? (_gameOrderSettingSaveCommand = CommandFactory.Create(
                    ct =>
                    {
                        if (ItemsChanged == null || ItemsChanged.Changed == null)
                        {
                            return;
                        }

                        // OnItemsChanged reads only the Move action, not the items or the indexes
                        // passed here. It takes the order from _gameMenus itself.
                        ItemsChanged.Changed(this,
                            new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Move, _gameMenus.ToList(), 0,
                                0));

                        _isChanged = false;
                    },
                    () => _isChanged,
                    new CallerInfo(nameof(GameOrderSettingViewModel))));
            }
        }

        public ICommand GameOrderSettingReloadCommand { get; }

        #endregion

        /// <summary>
        /// The games' menus in the order shown.
        /// </summary>
        public IObservableCollection<PurpleHomeMenuItem> GameMenus => _gameMenus;

        /// <summary>
        /// Told when the list is reloaded and when its order is saved.
        /// </summary>
        public ItemsChangedNotifier ItemsChanged { get; }

        /// <summary>
        /// A saved order becomes the user's order of the games.
        /// </summary>
        private void OnItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // The stored order is each item's group id in the collection's current order. For
            // example, items dragged into group order 2, 1, 3 store 2, 1, 3.
            if (e.Action == NotifyCollectionChangedAction.Move)
                _myGameService.UpdateCustomizedGameOrder(_gameMenus.Select(x => x.GroupId));
        }
    }
}
