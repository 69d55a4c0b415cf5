/*
 * Lets an exception expose a tracking id and whether to log it.
 */
namespace ZalvoMex.Exceptions
{
    public interface ITrackingException
    {
        string TrackingId { get; }

        bool EnableTrackingLog { get; }
    }
}
