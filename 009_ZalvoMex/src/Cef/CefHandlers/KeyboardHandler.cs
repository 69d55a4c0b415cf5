using System;
using System.Windows.Forms;
using CefSharp;
using CefSharp.Enums;
using ZalvoMex.Cef.CefHandlers.Response.Enum;
using ZalvoMex.Models.MessageBox;
using ZalvoMex.Properties;
using ZalvoMex.Services.Web;
using ZalvoMex.Extensions;
using ZalvoMex.Resources.Messages;

namespace ZalvoMex.Cef.CefHandlers
{
    public partial class KeyBoardHandler : IKeyboardHandler
    {
        /// <summary>
        /// Both callbacks take the key as a WinForms Keys value and return a bool.
        /// </summary>
        private readonly Func<Keys, bool> _onKeyEvent;
        private readonly Func<Keys, bool> _onPreKeyEvent;
    }
}
