/*
 * Persisted controller preference; its single DataMember property notifies through ReactiveUI only
 * when the value really changes.
 */
using Formula.Core;
using System.Runtime.Serialization;
using ReactiveUI;

namespace ZalvoMex.Models
{
    public class ControllerSetting : SettingObject
    {
        /// <summary>
        /// Off by default.
        /// </summary>
        private bool _isEnableInputMapping;

        [DataMember]
        public bool IsEnableInputMapping { get => _isEnableInputMapping; set => this.RaiseAndSetIfChanged(ref _isEnableInputMapping, value); }
    }
}
