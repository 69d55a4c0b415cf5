/*
 * Base for a settings tab bound to one setting type. The constructor fetches that setting once
 * from the app setting service. CommandSetting and the derived classes' save actions write it back
 * through OnCommandSettingAction. Derived classes change members of Setting in place, so each save
 * stores the same instance with whatever was edited.
 */
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using Formula.Core.Extensions;
using Formula.Utilities;
using Formula.View.Core;
using ZalvoMex.Models;
using ZalvoMex.Services;

namespace ZalvoMex.ViewModels.Settings
{
    using System.Windows.Input;

    public abstract partial class SettingViewModelBase<T> : SettingTabViewModelBase where T : SettingObject
    {
        private readonly AppSettingService _appSettingService;

        public SettingViewModelBase(AppSettingService appSettingService)
        {
            _appSettingService = appSettingService;
            // Fetched once; every later save writes this same instance back.
            _setting = appSettingService.GetSetting<T>();

            CommandSetting = CommandFactory.Create(() => OnCommandSettingAction());
        }

        #region NotifyProperty

        #endregion

        #region Commands

        private T _setting;

        public ICommand CommandSetting { get; }
        #endregion

        /// <summary>
        /// The tab's setting, the current one of the app.
        /// </summary>
        public T Setting => _setting;

        /// <summary>
        /// Writes the tab's setting to storage.
        /// </summary>
        protected void OnCommandSettingAction() => _appSettingService.SaveSetting(_setting);
    }
}
