/*
 * Finds the window type for a dialog's view model by name: the "ViewModel" suffix is cut from the
 * type name, and "ZalvoMex.Windows.{name}Window" is looked up in the view model's own assembly.
 * Each result is kept in the shared DialogTypeLocatorCache. Every read and write of that cache
 * runs under a lock on it, because the cache is a plain dictionary.
 */
using System;
using System.Collections.Concurrent;
using System.ComponentModel;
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

        /// <summary>
        /// The window of a dialog's view model by name: ViewModels.XViewModel is shown in
        /// Windows.XWindow.
        /// </summary>
        public Type Locate(INotifyPropertyChanged viewModel)
        {
            var viewModelType = viewModel.GetType();
            lock (Cache)
            {
                var dialogType = Cache.Get(viewModelType);
                if (dialogType != null)
                {
                    return dialogType;
                }

                const string viewModelSuffix = "ViewModel";
                // A name without the suffix is used whole, so a type named Settings is shown in
                // ZalvoMex.Windows.SettingsWindow; the ordinal comparison makes the suffix match
                // case-sensitive.
                var name = viewModelType.Name.EndsWith(viewModelSuffix, StringComparison.Ordinal)
                    ? viewModelType.Name.Substring(0, viewModelType.Name.Length - viewModelSuffix.Length)
                    : viewModelType.Name;
                dialogType = viewModelType.Assembly.GetType($"ZalvoMex.Windows.{name}Window");
                // The method throws instead of returning null. A failed lookup is not cached, so
                // every later call for that view model searches again and throws again.
                if (dialogType == null || !typeof(Window).IsAssignableFrom(dialogType))
                {
                    throw new TypeLoadException($"No dialog window for {viewModelType.FullName}.");
                }

                Cache.Add(viewModelType, dialogType);
                return dialogType;
            }
        }
    }
}
