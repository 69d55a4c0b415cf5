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
        private Action _settingAction;
        private Action _clickAction;
        private string _title;
    }
}
