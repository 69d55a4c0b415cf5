/*
 * Mutable data for one toast: how it looks, its text, image, sound and title, plus callbacks for a
 * click and for a settings action. Each property reads or writes its field directly, so it holds
 * whatever the caller last assigned, and every value starts at its default.
 */
using System;

namespace ZalvoMex.Models {
    public partial class ToastMessage : IToastMessage {
        /// <summary>
        /// Toast data stored behind the IToastMessage properties.
        /// </summary>
        private ToastMessageViewType _viewType;
        private ToastMessageImageType _imageType;
        private string _message;
        private string _imageUri;
        private string _sound;
        /// <summary>
        /// Both actions stay null until they are assigned.
        /// </summary>
        private Action _settingAction;
        private Action _clickAction;
        private string _title;

        public ToastMessageViewType ToastMessageViewType { get => _viewType; set => _viewType = value; }
        public ToastMessageImageType ToastMessageImageType { get => _imageType; set => _imageType = value; }
        public string Message { get => _message; set => _message = value; }
        public string ImageUri { get => _imageUri; set => _imageUri = value; }
        public string Sound { get => _sound; set => _sound = value; }
        public Action SettingAction { get => _settingAction; set => _settingAction = value; }
        public Action ClickAction { get => _clickAction; set => _clickAction = value; }
        public string Title { get => _title; set => _title = value; }
    }
}
