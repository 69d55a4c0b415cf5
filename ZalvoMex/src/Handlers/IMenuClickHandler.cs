namespace ZalvoMex.Handlers
{
    /// <summary>
    /// Handles a click on a navigation menu; the navigation view holds all of them (no member is
    /// called yet).
    /// </summary>
    public interface IMenuClickHandler
    {
    }
}
