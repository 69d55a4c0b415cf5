using Formula.Services.Log.Handlers;
using Formula.Services.Platform.Services;
using ZalvoMex.Handlers;

namespace ZalvoMex.Infrastructure
{
   public sealed class MobilePushFactory : IMobilePushFactory
   {
      private readonly ILogHandler _logHandler = null;

   }
}
