namespace Formula.Domain
{
    /// <summary>
    /// Publisher of a game or module.
    /// </summary>
    public enum PublisherType
    {
        GameXd,
        State,
    }
}
