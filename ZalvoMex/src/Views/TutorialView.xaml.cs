/*
 * Code-behind for the tutorial view. Its only code of its own is the constructor, which calls
 * InitializeComponent to load the XAML-defined content.
 */
using Formula.View.Core;
using System.Windows;
using System.Windows.Controls;
using ZalvoMex.ViewModels;
using ZalvoMex.Services;
using ZalvoMex.Managers;
using ZalvoMex.ViewModels.Bases;
using ZalvoMex.Views.Bases;

namespace ZalvoMex.Views
{
    /// <summary>
    /// TutorialView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class TutorialView : TutorialViewBase
    {
        public TutorialView()
        {
            InitializeComponent();
        }
    }
}
