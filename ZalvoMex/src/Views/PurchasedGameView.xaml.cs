/*
 * Declares no members, so its behaviour is that of PurchasedGameViewBase.
 */
using System.Windows;
using ZalvoMex.ViewModels;
using ZalvoMex.Views.Bases;

namespace ZalvoMex.Views
{
    public class PurchasedGameView : PurchasedGameViewBase
    {
    }
}
