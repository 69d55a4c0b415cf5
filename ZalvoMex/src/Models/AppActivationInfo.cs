namespace ZalvoMex.Models
{
    /// <summary>
    /// pcui프로세스와의 관계를 유지하고 있는 클래스로 런쳐의 버전 정보를 제공하고 Messagebox의 작동여부를 확인한다
    /// </summary>
    public sealed class AppActivationInfo
    {
        private bool _isActivated;
        /// <summary>
        /// Tracks whether a message box is open.
        /// </summary>
        private bool _isMessageBoxOpened = false; 

        public AppActivationInfo(bool isActivated)
        {
            _isActivated = isActivated;
        }
    }
}
