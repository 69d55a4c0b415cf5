namespace ZalvoMex.Handlers
{
    /// <summary>
    /// Applies the per-game settings; AppSetting holds one lazily.
    /// </summary>
    public class GameSettingHandler
    {
    }
}
