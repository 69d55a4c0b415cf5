/*
 * Gives the dimming controller for an area and tells whether dimming is on.
 */
namespace ZalvoMex.Services
{
    using ZalvoMex.Core.Enums;
    using ZalvoMex.Handlers;

    public interface IDimmingNativeService
    {
        DimmingController GetController(DimmingArea area);

        bool GetIsDimmed();
    }
}
