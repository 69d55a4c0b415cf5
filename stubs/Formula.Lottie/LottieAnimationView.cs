// Stands in for Formula.Lottie's LottieAnimationView: a plain control that draws no animation.
using System.Windows.Controls;

namespace Formula.Lottie
{
    public class LottieAnimationView : Control
    {
    }
}
