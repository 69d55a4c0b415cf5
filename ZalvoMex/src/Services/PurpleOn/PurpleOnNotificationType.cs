/*
 * Kinds of notification; None is first, so it is the default value.
 */
namespace ZalvoMex.Services.PurpleOn
{
    public enum PurpleOnNotificationType
    {
        None,
        RebootApp,
        ServerError,
        WindowMinimizeError,
        WebRtcInitError,
        LoginFailError,
        StopStreaming,
        StartStreaming,
        GameClientError,
        CaptureError,
        IncompatibleProgram,
        StartStreamingMaintenance,
        EndStreamingMaintenance
    }
}
