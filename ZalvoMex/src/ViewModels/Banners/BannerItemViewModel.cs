using ZalvoMex.Models;

namespace ZalvoMex.ViewModels.Banners
{
    /// <summary>
    /// The top banner that TopBarBannerView shows.
    /// </summary>
    public class BannerItemViewModel
    {
        private readonly TopBannerItem _item;

        public BannerItemViewModel(TopBannerItem item)
        {
            _item = item;
        }

        public string ImageUrl => _item.ImageUrl;

        public bool IsVisible => _item.IsVisible;
    }
}
