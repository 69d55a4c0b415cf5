namespace ZalvoMex.Views.Interfaces
{
    /// <summary>
    /// The update status that the game setting view is given; the files name no member of it yet.
    /// </summary>
    public interface IGameSettingUpdateStatusContext
    {
    }
}
