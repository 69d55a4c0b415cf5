using Formula.Core;

namespace ZalvoMex.Models
{
    public class ControllerSetting : SettingObject
    {
        /// <summary>
        /// Off by default.
        /// </summary>
        private bool _isEnableInputMapping;
    }
}
