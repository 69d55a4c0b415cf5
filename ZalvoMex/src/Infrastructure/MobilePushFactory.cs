/*
 * Creates the mobile push handler for a given push API service. The launcher configuration is
 * loaded again on each call, for the service network from the command line and the default
 * ServiceRegion. When loading returns null, an empty LauncherAppConfig is used, and its Lime
 * service info is what the handler receives.
 */
using Formula.Data.Launcher;
using Formula.Data.Models;
using Formula.Services.Lime;
using Formula.Services.Log.Handlers;
using Formula.Services.Platform.Services;
using ZalvoMex.Handlers;
using ZalvoMex.Services;
using ZalvoMex.Services.Notifications;

namespace ZalvoMex.Infrastructure
{
   public sealed class MobilePushFactory : IMobilePushFactory
   {
      private readonly ILogHandler _logHandler = null;

      /// <summary>
      /// The Lime gateway comes from LauncherAppConfig for the service network; its messages go to the system push messages.
      /// </summary>
      private readonly IFileConfigurationService _fileConfigurationService;
      private readonly IExecutingOptions _executingOptions;
      private readonly ISystemPushMessageService _systemPushMessageService;

      public MobilePushFactory(ILogHandler logHandler, IFileConfigurationService fileConfigurationService, IExecutingOptions executingOptions, ISystemPushMessageService systemPushMessageService)
      {
         _logHandler = logHandler;
         _fileConfigurationService = fileConfigurationService;
         _executingOptions = executingOptions;
         _systemPushMessageService = systemPushMessageService;
      }

      public IMobilePushHandler Create(IMobilePushApiService mobilePushApiService)
      {
         var config = _fileConfigurationService.LoadLauncherAppConfig(_executingOptions.ServiceNetwork, default(ServiceRegion)) ?? new LauncherAppConfig();
         // Each handler gets a new LimeClient, and the --allow-proxy flag is passed through as it
         // is.
         return new MobilePushHandler(mobilePushApiService, config.LimeApiServiceInfo, _executingOptions.AllowProxy, new LimeClient(), _systemPushMessageService, _logHandler);
      }
   }
}
