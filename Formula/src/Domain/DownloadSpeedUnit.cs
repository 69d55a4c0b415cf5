namespace Formula.Domain
{
    /// <summary>
    /// Unit in which the game download speed is shown.
    /// </summary>
    public enum DownloadSpeedUnit
    {
    }
}
