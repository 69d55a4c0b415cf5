using System;
using Formula.Services.Log.Handlers;
using Formula.Storage;
using ZalvoMex.Services;

namespace ZalvoMex.Handlers
{
    public class AppActivationHandler
    {
        #region Fields

        private readonly Lazy<IAppConfigurationService> _appConfigurationService;

        private readonly Lazy<IAppLanguageController> _appLanguageController;

        private readonly Lazy<IFileStorageService> _fileStorageService;

        private readonly Lazy<IFreeApiService> _freeApiService;

        private readonly Lazy<IRoleOptionProvider> _roleOptionProvider;

        private readonly Lazy<IIpcService> _ipcService;

        private readonly Lazy<ILogHandler> _logHandler;

        private readonly Lazy<ISystemTrayService> _systemTrayService;

        /// <summary>
        /// Makes sure the activation work runs only once.
        /// </summary>
        private bool _activated;

        #endregion
    }
}
