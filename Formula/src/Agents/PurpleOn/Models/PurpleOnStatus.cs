namespace Formula.Agents.PurpleOn.Models
{
    /// <summary>
    /// State of Purple On: whether the launcher's link to the overlay agent is up.
    /// </summary>
    public enum PurpleOnStatus
    {
        Disconnected,
        Connected
    }
}
