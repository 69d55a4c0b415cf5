using System.Windows;
using ZalvoMex.ViewModels;

namespace ZalvoMex.Windows
{
   /// <summary>
   /// error report window
   /// </summary>
   public partial class ErrorReportWindow
   {
       public ErrorReportWindow()
       {
           InitializeComponent();
       }

       /// <summary>
       /// The file the user picks is attached.
       /// </summary>
       private void AttachFileButton_OnClick(object sender, RoutedEventArgs e)
       {
           var dialog = new Microsoft.Win32.OpenFileDialog();
           if (dialog.ShowDialog(this) == true)
               ViewModel.AttachFileCommand.Execute(dialog.FileName);
       }
   }
}
