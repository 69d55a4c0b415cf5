namespace ZalvoMex.Models
{
    /// <summary>
    /// 게임패드 배터리 상태
    /// </summary>
    public enum GamePadBatteryStatus
    {
        /// <summary>
        /// 비어있음
        /// </summary>
        Empty = 0,

        /// <summary>
        /// 낮음
        /// </summary>
        Low = 1,

        /// <summary>
        /// 중간
        /// </summary>
        Medium = 2,

        /// <summary>
        /// 가득참
        /// </summary>
        Full = 3,

        /// <summary>
        /// 충전중
        /// </summary>
        Charging = 4,

        /// <summary>
        /// 확인중
        /// </summary>
        Checking = 5,
    }
}
