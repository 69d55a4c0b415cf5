using Formula.Core.Extensions;
using Formula.Core.Handlers;
using Formula.Services.Log.Handlers;
using Formula.Services.Platform.Services;
using ZalvoMex.Handlers;
using ZalvoMex.Helpers;
using ZalvoMex.Models;

namespace ZalvoMex.Infrastructure
{
   public class GateFactory : IGateFactory
   {
      /// <summary>
      /// Dependencies shared by every gate created by this factory.
      /// </summary>
      private readonly ICorePropertyHandler _corePropertyHandler = null;
      private readonly ILogHandler _logHandler = null;
   }
}
