/*
 * Declares the delegate called when a browser's full-screen mode changes, with the new full-screen
 * state as its argument.
 */
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using CefSharp;
using ZalvoMex.Controls;
using ZalvoMex.Services;
using ZalvoMex.Services.Modules;
using System.Windows.Media;
using ContextMenu = System.Windows.Controls.ContextMenu;
using MenuItem = System.Windows.Controls.MenuItem;
using Point = System.Drawing.Point;
using Screen = System.Windows.Forms.Screen;

namespace ZalvoMex.Cef.CefHandlers
{
    public delegate void FullscreenModeChangeHandler(bool fullscreen);
}
