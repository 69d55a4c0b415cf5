/*
 * Enumerates PurpleOn menu states; None is zero, the enum's default.
 */
namespace ZalvoMex.Services.PurpleOn
{
    public enum PurpleOnMenuStatus
    {
        None,
        FailedStreaming,
        Updating,
        NotRunning,
        ReadyForStreaming,
        Streaming,
        NeedReinstallApp
    }
}
