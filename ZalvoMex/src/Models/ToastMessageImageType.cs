/*
 * Whether a toast shows an image, and of what.
 */
namespace ZalvoMex.Models {
    public enum ToastMessageImageType {
        None = 0,
        Game
    }
}
