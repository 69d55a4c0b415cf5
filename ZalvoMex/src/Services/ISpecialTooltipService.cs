/*
 * Holds the current special tooltip content, stores its version locally, tracks per item whether
 * its red dot is dismissed, and resets.
 */
using Formula.Services.Platform.Data.Contents;

namespace ZalvoMex.Services
{
    public interface ISpecialTooltipService
    {
        SpecialTooltipItem ContentInfo { get; }

        void UpdateSpecialTooltipInfo(SpecialTooltipItem contentInfo);

        void SetSpecialTooltipVersionToLocal(SpecialTooltipItem contentInfo);

        void SetRedDotDismissed(SpecialTooltipItem contentInfo);

        bool IsRedDotDismissed(SpecialTooltipItem contentInfo);

        void Reset();
    }
}
