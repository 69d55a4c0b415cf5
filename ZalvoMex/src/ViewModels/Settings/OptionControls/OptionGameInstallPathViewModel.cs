/*
 * Shows how much disk space is free where games are installed. Nothing is read when the object is
 * built. When the view runs InitializeCommand, the service and the app settings are resolved from
 * the container, the GeneralSetting install path is read, and the free space for it lands in
 * AvailableDiskSize, which notifies bindings.
 */
using System.Windows.Input;
using Formula.View.Core;
using ZalvoMex.Models;
using ZalvoMex.Services.Install;
using ZalvoMex.ViewModels.Bases;
using Formula.Core;
using ZalvoMex.Properties;
using ZalvoMex.Services;
using Formula.Data;
using Formula.Core.Extensions;
using MvvmDialogs;
using Formula.Services.Log.Handlers;
using Formula.Utilities;
using Formula.Core.IoC;
using ReactiveUI;

namespace ZalvoMex.ViewModels.Settings.OptionControls
{
    public partial class OptionGameInstallPathViewModel : CALVENIXViewModelBase
    {
        /// <summary>
        /// Loading is done by InitializeCommand rather than by the constructor.
        /// </summary>
        public OptionGameInstallPathViewModel()
        {
            InitializeCommand = CommandFactory.Create(
                () => OnInitialize());
        }

        #region NotifyProperty

        private IGameInstallService _gameInstallService;

        private long _availableDiskSize;

        public long AvailableDiskSize { get => _availableDiskSize; private set => this.RaiseAndSetIfChanged(ref _availableDiskSize, value); }

        #endregion

        #region Methods

        /// <summary>
        /// The free space of the drive that holds the games' install path.
        /// </summary>
        private void OnInitialize()
        {
            // Resolved each time the command runs rather than once in the constructor.
            _gameInstallService = IoC.Resolve<IGameInstallService>();
            // Each run rereads the current install path, so running the command after the path
            // changes gives a fresh figure.
            AvailableDiskSize = _gameInstallService.GetAvailableDiskSize(IoC.Resolve<AppSettingService>().GetSetting<GeneralSetting>().GameInstallPath);
        }

        #endregion

        #region Commands

        public ICommand InitializeCommand { get; }

        #endregion
    }
}
