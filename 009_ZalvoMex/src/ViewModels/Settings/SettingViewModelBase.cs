using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using Formula.Core.Extensions;
using Formula.Utilities;
using ZalvoMex.Models;
using ZalvoMex.Services;

namespace ZalvoMex.ViewModels.Settings
{
    using System.Windows.Input;

    public abstract partial class SettingViewModelBase<T> : SettingTabViewModelBase where T : SettingObject
    {
        private readonly AppSettingService _appSettingService;

        /// <summary>
        /// Holds the app settings of type T shown on one setting tab.
        /// </summary>
        public SettingViewModelBase(AppSettingService appSettingService)
        {
            _appSettingService = appSettingService;

            CommandSetting = CommandFactory.Create(() => OnCommandSettingAction());
        }

        #region NotifyProperty

        #endregion

        #region Commands

        private T _setting;

        public ICommand CommandSetting { get; }
        #endregion
    }
}
