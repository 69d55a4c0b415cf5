namespace Formula.Services.Platform.Sts.Data
{
    /// <summary>
    /// Why the session was signed out by the server.
    /// </summary>
    public enum KickReason
    {
    }
}
