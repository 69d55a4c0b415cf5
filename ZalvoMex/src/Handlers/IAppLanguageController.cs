namespace ZalvoMex.Handlers
{
    /// <summary>
    /// Applies the app's language.
    /// </summary>
    public interface IAppLanguageController
    {
    }
}
