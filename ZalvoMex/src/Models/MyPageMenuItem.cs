/*
 * A profile menu item: nickname, id, thumbnail, and flags for a loaded thumbnail and a set
 * nickname.
 */
using System.Windows.Media.Imaging;

namespace ZalvoMex.Models {
    public class MyPageMenuItem : PurpleBadgedMenuItem {
        private string _purpleProfileNickName;
        private string _purpleProfileId;
        private BitmapImage _purpleProfileThumbnail;
        private bool _isThumbnailDownloadCompleted;
        private bool _hasPurpleProfileNickName;
    }
}
