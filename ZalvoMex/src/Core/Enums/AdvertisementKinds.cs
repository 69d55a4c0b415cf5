namespace ZalvoMex.Core.Enums
{
    /// <summary>
    /// 광고 종류
    /// </summary>
    public enum AdvertisementKinds
    {
        /// <summary>
        /// 1회
        /// </summary>
        OneTime = 0,

        /// <summary>
        /// 실행 시
        /// </summary>
        RunTime = 1,
    }
}
