/*
 * Turns raw download speeds into the value shown, and can start over.
 */
namespace ZalvoMex.Services.UpdateCenter
{
    public interface IDownloadSpeedDisplayCalculator
    {
        double GetDisplayBytesPerSecond(double rawBytesPerSecond);

        void Reset();
    }
}
