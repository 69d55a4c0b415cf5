/*
 * Lets a dialog window tell whether it shows a dismiss button.
 */
namespace ZalvoMex.Infrastructure.Dialogs
{
    public interface IDismissibleDialogWindow
    {
        bool HasDismissButton { get; }
    }
}
