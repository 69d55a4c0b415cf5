namespace Formula.States.Jobs
{
    /// <summary>
    /// A pipeline that runs state jobs.
    /// </summary>
    public interface IStateJobPipeline
    {
    }
}
