using System.Windows.Input;

namespace ZalvoMex.Views.Interfaces
{
    public interface IViewMouseEvent
    {
        /// <summary>
        /// Returns whether the view handled the mouse down event.
        /// </summary>
        bool HandleMouseDownEvent(MouseButtonEventArgs args);
    }
}
