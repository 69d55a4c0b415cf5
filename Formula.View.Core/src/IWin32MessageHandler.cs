namespace Formula.View.Core
{
    /// <summary>
    /// Handles the Win32 messages of a window. No member of it is called yet.
    /// </summary>
    public interface IWin32MessageHandler
    {
    }
}
