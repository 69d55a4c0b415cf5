namespace Formula.Agents.PurpleOn.Models
{
    /// <summary>
    /// State of Purple On.
    /// </summary>
    public enum PurpleOnStatus
    {
    }
}
