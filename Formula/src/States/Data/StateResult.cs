namespace Formula.States.Data
{
    /// <summary>
    /// Result of a state job.
    /// </summary>
    public class StateResult
    {
    }
}
