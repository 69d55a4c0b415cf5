namespace Formula.Domain
{
    /// <summary>
    /// What the launcher does when a game starts.
    /// </summary>
    public enum StartGameAppBehavior
    {
        KeepOpen,
        MinimizeToTray
    }
}
