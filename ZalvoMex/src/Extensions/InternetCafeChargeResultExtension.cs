using Formula.Services.Platform.Data;
using Newtonsoft.Json;

namespace ZalvoMex.Extensions
{
    /// <summary>
    /// InternetCafeChargeResult extension class
    /// </summary>
    public static class InternetCafeChargeResultExtension
    {
        /// <summary>
        /// firstStartGameClient constant
        /// </summary>
        private const int FirstStartGameClient = 0;
    }
}
