namespace ZalvoMex.Core.Enums
{
    /// <summary>
    /// 네비게이션 지원 종류
    /// </summary>
    public enum NavigationSupportKind
    {
        /// <summary>
        /// 지원
        /// </summary>
        Support = 0,

        /// <summary>
        /// 미지원
        /// </summary>
        NotSupport = 1,

        /// <summary>
        /// 이전
        /// </summary>
        Previous = 2,
    }
}
