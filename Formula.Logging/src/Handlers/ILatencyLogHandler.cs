/*
 * Contract for paired timing: MeasureStart returns an id that is passed to MeasureStop, and
 * methodName defaults to the calling member's name.
 */
using System.Runtime.CompilerServices;

namespace Formula.Logging.Handlers
{
    public interface ILatencyLogHandler
    {
        string MeasureStart(string message = null, [CallerMemberName] string methodName = null, string actionType = null);

        void MeasureStop(string latencyId, string message = null, [CallerMemberName] string methodName = null, string actionType = null);
    }
}
