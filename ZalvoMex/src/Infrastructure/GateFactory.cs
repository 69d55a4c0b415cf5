using Formula.Core.Extensions;
using Formula.Core.Handlers;
using Formula.Data.Launcher;
using Formula.Data.Models;
using Formula.Services.Log.Handlers;
using Formula.Services.Platform.Services;
using ZalvoMex.Handlers;
using ZalvoMex.Helpers;
using ZalvoMex.Models;
using ZalvoMex.Services;

namespace ZalvoMex.Infrastructure
{
   public class GateFactory : IGateFactory
   {
      /// <summary>
      /// Dependencies shared by every gate created by this factory.
      /// </summary>
      private readonly ICorePropertyHandler _corePropertyHandler = null;
      private readonly ILogHandler _logHandler = null;

      /// <summary>
      /// The hosts are read from LauncherAppConfig for the service network at each creation, so a renewed
      /// configuration reaches the next gate.
      /// </summary>
      private readonly IFileConfigurationService _fileConfigurationService;
      private readonly IExecutingOptions _executingOptions;

      public GateFactory(ICorePropertyHandler corePropertyHandler, ILogHandler logHandler, IFileConfigurationService fileConfigurationService, IExecutingOptions executingOptions)
      {
         _corePropertyHandler = corePropertyHandler;
         _logHandler = logHandler;
         _fileConfigurationService = fileConfigurationService;
         _executingOptions = executingOptions;
      }

      /// <summary>
      /// The errors of each API gate go to its own error handler.
      /// </summary>
      public ApiGate CreateApiGate()
      {
         var apiGate = new ApiGate(LoadConfig().ApiGateHost, _corePropertyHandler);
         new ApiGateErrorHandler(apiGate, _logHandler);
         return apiGate;
      }

      public CliGate CreateCliGate() => new CliGate(LoadConfig().CliGateHost, _corePropertyHandler);

      private LauncherAppConfig LoadConfig() =>
         _fileConfigurationService.LoadLauncherAppConfig(_executingOptions.ServiceNetwork, default(ServiceRegion)) ?? new LauncherAppConfig();
   }
}
