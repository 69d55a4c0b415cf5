/*
 * Reactive model of one game pad. GamePadOrder and IsConnected raise property-changed only when
 * the new value differs from the old one.
 */
using ReactiveUI;

namespace ZalvoMex.Models 
{
    /// <summary>
    /// 게임 패드 정보
    /// </summary>
    public class GamePadInformation : ReactiveObject
    {
        #region Fields

        private int _gamePadOrder;
        private bool _isConnected;
        private bool _isDualShock;
        private GamePadBatteryStatus _gamePadBatteryStatus;
        private GamePadConnectionStatus _gamePadConnectionStatus;

        #endregion Fields

        /// <summary>
        /// RaiseAndSetIfChanged skips equal values, so setting the same order twice sends one
        /// notification.
        /// </summary>
        public int GamePadOrder { get => _gamePadOrder; set => this.RaiseAndSetIfChanged(ref _gamePadOrder, value); }

        public bool IsConnected { get => _isConnected; set => this.RaiseAndSetIfChanged(ref _isConnected, value); }
    }
}
