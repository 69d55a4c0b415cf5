namespace Formula.Agents.PurpleOn.Models
{
    /// <summary>
    /// Run state of Purple reported to Purple On.
    /// </summary>
    public enum PurpleRunStatus
    {
        None,
        Already,
        SignedIn,
        NotSignedIn
    }
}
