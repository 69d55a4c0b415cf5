namespace ZalvoMex.Views
{
    /// <summary>
    /// The update status that the multi-play view is given, typed apart from the game settings' one;
    /// the view reads no member of it yet.
    /// </summary>
    public interface IMultiPlayUpdateStatusContext
    {
    }
}
