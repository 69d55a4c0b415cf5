namespace Formula.Data.GameServices
{
    /// <summary>
    /// Play status of a game.
    /// </summary>
    public enum PlayStatus
    {
    }
}
