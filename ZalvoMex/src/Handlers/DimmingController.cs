namespace ZalvoMex.Handlers
{
    /// <summary>
    /// Dims one area of the launcher; IDimmingNativeService hands out one per DimmingArea.
    /// </summary>
    public class DimmingController
    {
        public bool IsDimmed { get; set; }
    }
}
