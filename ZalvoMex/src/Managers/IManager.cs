namespace ZalvoMex.Managers
{
    /// <summary>
    /// Values kept by a string key, such as a game id or a menu key.
    /// </summary>
    public interface IManager<T> : IExtendedManager<string, T>
        where T : class
    {
    }
}
