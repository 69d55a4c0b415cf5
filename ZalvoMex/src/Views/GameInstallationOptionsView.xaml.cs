/*
 * Code-behind that lets the user pick the game install folder with the Windows Forms folder
 * dialog. A confirmed choice is written back to the view model's InstallPath.
 */
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;
using Formula.View.Core;
using Formula.View.Core.Extensions;
using ZalvoMex.Views.Bases;

namespace ZalvoMex.Views
{
    using System.Windows.Markup;
    
    /// <summary>
    /// GameInstallationOptionsView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class GameInstallationOptionsView : GameInstallationOptionsViewBase
    {
        /// <summary>
        /// The change button picks the install folder.
        /// </summary>
        public GameInstallationOptionsView()
        {
            InitializeComponent();
            ChangeButton.Click += (sender, e) =>
            {
                // The dialog opens at the current path, which is null when there is no view model,
                // and using disposes it after each click.
                using (var dialog = new System.Windows.Forms.FolderBrowserDialog { SelectedPath = ViewModel?.InstallPath })
                {
                    // The dialog is not shown without a view model, and Cancel leaves InstallPath
                    // unchanged.
                    if (ViewModel != null && dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        ViewModel.InstallPath = dialog.SelectedPath;
                }
            };
        }
    }
}
