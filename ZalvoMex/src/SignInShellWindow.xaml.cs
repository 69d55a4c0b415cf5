/*
 * Sign-in shell window code-behind that keeps a stored action taking an IDisposable.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Formula.Services.Log.Handlers;
using ZalvoMex.Views.Bases;

namespace ZalvoMex
{
    
    public partial class SignInShellWindow : SignInShellWindowBase
    {
        #region Fields

        private Action<IDisposable> _disposeAction;

        #endregion Fields
    }
}
