/*
 * The layout a toast uses. Normal is the only one.
 */
namespace ZalvoMex.Models {
    public enum ToastMessageViewType {
        Normal
    }
}
