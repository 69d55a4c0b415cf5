namespace ZalvoMex.Helpers
{
    public static class SpeedUnitHelper
    {
        /// <summary>
        /// Decimal 1000 steps, unlike byte sizes, so 1500 bytes per second shows as 1.50 KB/s.
        /// </summary>
        private const int DecimalNumber = 1000;
        private const string DefaultStringFormat = "F2"; // 소숫점 2번째자리까지
    }
}
