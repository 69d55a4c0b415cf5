namespace ZalvoMex.Handlers
{
    /// <summary>
    /// Tells whether the launcher runs in an internet cafe (PC cafe), where play is charged to it.
    /// </summary>
    public interface IInternetCafeHandler
    {
        bool IsInternetCafe { get; }
    }
}
