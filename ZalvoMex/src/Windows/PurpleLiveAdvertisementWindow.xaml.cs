/*
 * Popup window class holding a layout controller and a fixed margin constant of 8.
 */
using ZalvoMex.Services;
using ZalvoMex.Views.Bases;

namespace ZalvoMex.Windows
{
    public class PurpleLiveAdvertisementWindow : PurpleLiveAdvertisementViewBase
    {
        private const int WindowMargin = 8;
        private readonly IWindowLayoutController _layoutController;
    }
}
