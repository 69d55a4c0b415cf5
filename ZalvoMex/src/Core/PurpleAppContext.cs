/*
 * Holds app-wide state as fields of one sealed class: configuration services and loaded configs,
 * device, network and session values, the publisher, and flags for initialisation and config
 * loading. Two static fields are shared by every instance: one for an instance of the class and
 * one for a device-info exception handler.
 */
using System.Collections.Generic;
using Formula.Core;
using Formula.Core.Handlers;
using Formula.Data.Launcher;
using Formula.Data.Menu;
using Formula.Data.Models;
using Formula.Data.Modules;
using Formula.Domain;
using ZalvoMex.Infrastructure;
using ZalvoMex.Services;

namespace ZalvoMex.Core
{
    public sealed class PurpleAppContext
    {
        #region Fields

        private static IDeviceInfoExceptionHandler _deviceInfoExceptionHandler;

        private AppSetting _appSetting;

        private string _pcMacAddress;

        private static PurpleAppContext _instance;

        private ServiceRegion _serviceRegion;

        /// <summary>
        /// Readonly, like the two configuration services and the executing options, so it can be
        /// assigned only in a constructor.
        /// </summary>
        private readonly ServiceNetwork _serviceNetwork;

        private LauncherAppConfig _launcherAppConfig;

        private readonly IAppConfigurationService _appConfigurationService;

        private readonly IFileConfigurationService _fileConfigurationService;

        private readonly IExecutingOptions _executingOptions;

        private MenuConfig _menuConfig;

        private IList<IModuleConfig> _moduleConfigs;

        private string _sessionKey;

        /// <summary>
        /// Being initialized and having loaded config are tracked by separate flags, so either can
        /// be true without the other.
        /// </summary>
        private bool _initialized;

        private bool _configLoaded;

        private PublisherType _publisherType;

        #endregion
    }
}
