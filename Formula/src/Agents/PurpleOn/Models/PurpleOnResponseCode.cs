namespace Formula.Agents.PurpleOn.Models
{
    /// <summary>
    /// Code of a Purple On response.
    /// </summary>
    public enum PurpleOnResponseCode
    {
        Success,
        Fail,
        NotFound,
        NotInstalled,
        NeedUpdate,
        Maintenance,
        AlreadyRunning,
        AlreadyWorking
    }
}
