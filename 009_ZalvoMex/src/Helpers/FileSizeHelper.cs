namespace ZalvoMex.Helpers
{
    public static class FileSizeHelper
    {
        /// <summary>
        /// 1024 bytes per unit step, for example 1536 bytes shows as 1.50 KB with F2.
        /// </summary>
        private const int TenBit = 1024;
        private const string DefaultStringFormat = "F2"; // 소숫점 2번째자리까지
    }
}
