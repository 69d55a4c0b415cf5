namespace ZalvoMex.Core.Enums
{
    /// <summary>
    /// 패스워드 상태
    /// </summary>
    public enum PasswordStatus
    {
        /// <summary>
        /// 전체 삭제
        /// </summary>
        ClearAll = 0,

        /// <summary>
        /// 입력
        /// </summary>
        Fill = 1,

        /// <summary>
        /// 삭제
        /// </summary>
        Clear = 2,

        /// <summary>
        /// 완료
        /// </summary>
        Complete = 3,
    }
}
