using System.Windows;

namespace ZalvoMex.Views.Bases
{
    public interface IPurpleShellWindow
    {
        /// <summary>
        /// The last window state while the window was active, kept for restoring.
        /// </summary>
        WindowState LastActiveWindowState { get; }
    }
}
