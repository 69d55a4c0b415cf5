/*
 * Declares a dialog's size and its position on the screen, all as settable values.
 */
namespace ZalvoMex.ViewModels.Bases
{
    public interface IDialogViewModel
    {
        double Width { get; set; }

        double Height { get; set; }

        double Left { get; set; }

        double Top { get; set; }
    }
}
