namespace Formula.Domain
{
    /// <summary>
    /// Language of the launcher and of game text and voice.
    /// </summary>
    public enum AppLanguage
    {
        English,
        Korean,
    }
}
