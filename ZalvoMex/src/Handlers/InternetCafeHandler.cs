using ZalvoMex.Services;

namespace ZalvoMex.Handlers
{
    /// <summary>
    /// The internet cafe is what the app's setting says.
    /// </summary>
    public class InternetCafeHandler : IInternetCafeHandler
    {
        private readonly AppSetting _appSetting;

        public InternetCafeHandler(AppSetting appSetting)
        {
            _appSetting = appSetting;
        }

        public bool IsInternetCafe => _appSetting.IsInternetCafe;
    }
}
