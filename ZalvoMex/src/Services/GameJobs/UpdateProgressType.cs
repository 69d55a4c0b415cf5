/*
 * Kinds of progress a job reports; GameUpdaterBase uses Default for file checks and Download for
 * byte progress.
 */
namespace ZalvoMex.Services.GameJobs
{
    public enum UpdateProgressType
    {
        None = 0,
        OnlyProgress,
        Default,
        Download,
        Merge,
        RequirementPackage
    }
}
