namespace ZalvoMex.Handlers
{
    /// <summary>
    /// Changes the signed-in account; the main shell holds it (no member is called yet).
    /// </summary>
    public interface IChangeAccountHandler
    {
    }
}
