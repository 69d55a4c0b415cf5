namespace Formula.Agents.PurpleOn.Models
{
    /// <summary>
    /// The accounts synchronised with Purple On.
    /// </summary>
    public class MultiAccountsResult
    {
    }
}
