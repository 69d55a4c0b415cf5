using System.Windows.Input;
using Formula.Data.Agent;
using Formula.Domain.Agent;
using Formula.Domain.Analytics;
using Formula.View.Core;
using ZalvoMex.Models;
using ZalvoMex.Services.Install;
using ZalvoMex.ViewModels.Bases;
using ZalvoMex.Configuration;
using Formula.Core;
using ZalvoMex.Properties;
using ZalvoMex.Services;
using Formula.Data;
using ZalvoMex.Services.Analytics;
using ZalvoMex.Services.Install.PhysicalDisk;
using NotificationConfig = ZalvoMex.Configuration.NotificationConfig;
using Formula.Core.Extensions;
using MvvmDialogs;
using Formula.Services.Log.Handlers;
using Formula.Utilities;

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

        #endregion

        #region Methods

        #endregion

        #region Commands

        public ICommand InitializeCommand { get; }

        #endregion
    }
}
