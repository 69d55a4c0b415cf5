using System.Collections.Concurrent;
using System.Windows;
using MvvmDialogs.DialogTypeLocators;
using ZalvoMex.ViewModels;

namespace ZalvoMex.Infrastructure.Dialogs
{
    public class DialogNamingConventionTypeLocator : IDialogTypeLocator
    {
        /// <summary>
        /// Shared by all locators, so each view model type is resolved only once.
        /// </summary>
        internal static readonly DialogTypeLocatorCache Cache = new DialogTypeLocatorCache();
    }
}
