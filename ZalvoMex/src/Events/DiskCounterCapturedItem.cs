namespace ZalvoMex.Events
{
    /// <summary>
    /// Disk Counter 캡처 항목
    /// </summary>
    public sealed class DiskCounterCapturedItem
    {
        #region Fields

        /// <summary>
        /// A float holds whole numbers exactly only up to 16,777,216, so larger byte rates are
        /// rounded.
        /// </summary>
        private readonly float _readBytePerSec;
        private readonly float _writeBytePerSec;

        #endregion Fields
    }
}
