/*
 * Gives progress presenters shared limits: progress from 0 to 100, two decimals for downloaded
 * sizes, and a 0.1 step.
 */
namespace ZalvoMex.Services.Presenters
{
    public abstract class ProgressContextPresenterBase : ProgressPresenterBase
    {
        //  Constants
        protected const double MaxProgress = 100;
        protected const double MinProgress = 0;
        protected const int DownloadedSizeDecimals = 2;
        protected const double ProgressInterval = 0.1;
    }
}
