namespace ZalvoMex.Handlers
{
    /// <summary>
    /// Handles the mobile push messages of the signed-in user; IMobilePushFactory makes one per API service.
    /// </summary>
    public interface IMobilePushHandler
    {
    }
}
