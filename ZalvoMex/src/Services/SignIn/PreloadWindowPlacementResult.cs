/*
 * Holds a preloaded window's computed position and scale.
 */
using System.Windows;
using CefSharp.Wpf;
using Formula.View.Core.Extensions;

namespace ZalvoMex.Services.SignIn
{
    public class PreloadWindowPlacementResult
    {
        private readonly Point _position;
        private readonly double _scale;
    }
}
