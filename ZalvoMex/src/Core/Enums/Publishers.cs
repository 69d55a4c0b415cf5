namespace ZalvoMex.Core.Enums
{
    /// <summary>
    /// Purple Publisher Class
    /// </summary>
    public static class Publishers
    {
        #region Fields

        /// <summary>
        /// 기본 게임 리스트
        /// </summary>
        public static readonly string Default = $"gamepot,gameon";

        /// <summary>
        /// One Store를 포함한 게임 리스트
        /// </summary>
        public static readonly string OneStore = $"gamepot,gameon,onestore";

        #endregion Fields
    }
}
