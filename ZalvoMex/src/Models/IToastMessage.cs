/*
 * The data of a toast notification: view and image type, title, message, image, sound, and actions
 * run on click or for settings.
 */
using System;

namespace ZalvoMex.Models {
    public interface IToastMessage {
        ToastMessageViewType ToastMessageViewType { get; set; }
        ToastMessageImageType ToastMessageImageType { get; set; }
        string Message { get; set; }
        string ImageUri { get; set; }
        string Sound { get; set; }
        Action SettingAction { get; set; }
        Action ClickAction { get; set; }
        string Title { get; set; }
    }
}
