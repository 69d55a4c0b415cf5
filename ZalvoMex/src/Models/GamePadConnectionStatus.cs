namespace ZalvoMex.Models
{
    /// <summary>
    /// 게임패드 연결 상태
    /// </summary>
    public enum GamePadConnectionStatus
    {
        /// <summary>
        /// 미연결
        /// </summary>
        Disconnected = 0,

        /// <summary>
        /// USB 연결
        /// </summary>
        Wired = 1,

        /// <summary>
        /// 블루투스 연결
        /// </summary>
        Wireless = 2,

        /// <summary>
        /// 확인중
        /// </summary>
        Checking = 3,
    }
}
