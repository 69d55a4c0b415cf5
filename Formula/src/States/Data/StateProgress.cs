namespace Formula.States.Data
{
    /// <summary>
    /// Progress reported by a state job.
    /// </summary>
    public class StateProgress
    {
    }
}
