/*
 * Banner item with value equality over all five fields. Two items are equal only when the id, the
 * image URL, the link URL and both flags all match.
 */
using System;

namespace ZalvoMex.Models
{
    /// <summary>
    /// 상단 배너 항목
    /// </summary>
    public class TopBannerItem : IEquatable<TopBannerItem>
    {
        #region Fields

        private string _id;
        private string _imageUrl;
        private bool _isNew;
        private bool _isVisible;
        private string _linkUrl;

        #endregion Fields

        public string ImageUrl { get => _imageUrl; set => _imageUrl = value; }

        public bool IsVisible { get => _isVisible; set => _isVisible = value; }

        public bool Equals(TopBannerItem other) => other != null && _id == other._id && _imageUrl == other._imageUrl && _isNew == other._isNew && _isVisible == other._isVisible && _linkUrl == other._linkUrl;

        /// <summary>
        /// A null argument, or any object that is not a TopBannerItem, becomes null through the as
        /// cast and so gives false.
        /// </summary>
        public override bool Equals(object obj) => Equals(obj as TopBannerItem);

        /// <summary>
        /// Hashes the same five fields as Equals, so equal items get equal hashes. Setting ImageUrl
        /// or IsVisible changes the hash.
        /// </summary>
        public override int GetHashCode() => (_id, _imageUrl, _isNew, _isVisible, _linkUrl).GetHashCode();
    }
}
