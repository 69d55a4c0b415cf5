/*
 * Code-behind declaring CloseButtonVisibility and CloseButtonStyle dependency properties on the
 * view, plus a field for the content view model.
 */
using System.Windows;
using System.Windows.Controls;
using ZalvoMex.ViewModels;
using Formula.View.Core;
using ZalvoMex.ViewModels.Bases;
using ZalvoMex.ViewModels.Intefaces;

namespace ZalvoMex.Views
{
   /// <summary>
   /// MainContentView.xaml에 대한 상호 작용 논리
   /// </summary>
   public partial class MainContentView
   {
      /// <summary>
      /// Defaults to Collapsed whenever nothing sets a value.
      /// </summary>
      public static readonly DependencyProperty CloseButtonVisibilityProperty = DependencyProperty.Register(
          "CloseButtonVisibility",
          typeof(Visibility),
          typeof(MainContentView),
          new PropertyMetadata(Visibility.Collapsed));

      /// <summary>
      /// Registered with empty metadata, so its default value is null.
      /// </summary>
      public static readonly DependencyProperty CloseButtonStyleProperty = DependencyProperty.Register(
          "CloseButtonStyle",
          typeof(Style),
          typeof(MainContentView),
          new PropertyMetadata());

      private CALVENIXViewModelBase _viewModel;
   }
}
