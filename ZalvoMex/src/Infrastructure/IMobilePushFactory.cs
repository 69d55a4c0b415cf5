/*
 * Declares the creation of a mobile push handler from a mobile push API service.
 */
using Formula.Services.Platform.Services;
using ZalvoMex.Handlers;

namespace ZalvoMex.Infrastructure
{
    public interface IMobilePushFactory
    {
      IMobilePushHandler Create(IMobilePushApiService mobilePushApiService);
    }
}
