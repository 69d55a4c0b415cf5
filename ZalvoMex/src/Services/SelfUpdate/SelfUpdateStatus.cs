namespace ZalvoMex.Services.SelfUpdate
{
    /// <summary>
    /// 자체 업데이트의 상태를 나타냈니다.
    /// </summary>
    public enum SelfUpdateStatus
    {
        /// <summary>
        /// 선언되지 않은 값
        /// </summary>
        None,

        /// <summary>
        /// 버전확인
        /// </summary>
        CheckVersion,

        /// <summary>
        /// 파일 복사
        /// </summary>
        CopyFiles,

        /// <summary>
        /// 설치된 파일 체크
        /// </summary>
        CheckFiles,

        /// <summary>
        /// 업데이트
        /// </summary>
        Updating,

        /// <summary>
        /// 업데이트 실패
        /// </summary>
        Error,

        /// <summary>
        /// 업데이트가 취소됨
        /// </summary>
        Canceled,

        /// <summary>
        /// 업데이트를 마침
        /// </summary>
        Finished,

        /// <summary>
        ///   업데이트 스킵
        /// </summary>
        Skip
    }
}
