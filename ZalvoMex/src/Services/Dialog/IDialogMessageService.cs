/*
 * Contract for alerts, and for dialogs with a positive and an optional negative button; each comes
 * in an awaitable form that returns the nullable choice and a form that returns at once.
 */
using ZalvoMex.Models;
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace ZalvoMex.Services.Dialog
{
    public interface IDialogMessageService
    {
        Task<bool?> ShowAlertMessageAsync(string message);
        void ShowAlertMessage(string message);
        /// <summary>
        /// className and methodName are caller-info parameters, which C# fills with the calling
        /// file's path and member name when the caller leaves them out.
        /// </summary>
        Task<bool?> ShowDialogMessageAsync(string message, string positiveButtonText, string negativeButtonText = null, string additionalMessage = null, bool showErrorReport = false, bool showCloseButton = true, bool showOutLinkIcon = false, DialogCountdown dialogCountdown = null, DialogCheckBox dialogCheckBox = null, [CallerFilePath] string className = "", [CallerMemberName] string methodName = "");
        /// <summary>
        /// This form reports the choice through complete.
        /// </summary>
        void ShowDialogMessage(string message, string positiveButtonText, string negativeButtonText = null, string additionalMessage = null, bool showErrorReport = false, bool showCloseButton = true, bool showOutLinkIcon = false, DialogCountdown dialogCountdown = null, DialogCheckBox dialogCheckBox = null, Action<bool?> complete = null, [CallerFilePath] string className = "", [CallerMemberName] string methodName = "");
    }
}
