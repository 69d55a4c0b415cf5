using System.Windows;
using ZalvoMex.Constants.Strings;
using ZalvoMex.ViewModels;

namespace ZalvoMex.Windows
{
   /// <summary>
   /// error report window
   /// </summary>
   public partial class ErrorReportWindow
   {
   }
}
