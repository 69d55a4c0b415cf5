using Formula.Storage;
using JetBrains.Annotations;

namespace ZalvoMex.Services
{
    /// <summary>
    /// NotificationSetting 클래스입니다.
    /// </summary>
    public class NotificationSetting
    {
        /// <summary>
        /// Set once the settings have been loaded.
        /// </summary>
        private bool _isInitialized;
    }
}
