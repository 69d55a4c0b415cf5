namespace Formula.Domain
{
    /// <summary>
    /// What the launcher does when its close button is pressed.
    /// </summary>
    public enum CloseButtonAppBehavior
    {
        MinimizeToTray,
        Exit
    }
}
