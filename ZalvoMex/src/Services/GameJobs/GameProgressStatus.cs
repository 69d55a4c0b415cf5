/*
 * The stages a game job can report, numbered from Start (zero) to Abort (six).
 */
namespace ZalvoMex.Services.GameJobs
{
    public enum GameProgressStatus
    {
        Start = 0,
        Pending = 1,
        Preparing = 2,
        Update = 3,
        Pause = 4,
        Success = 5,
        Abort = 6
    }
}
