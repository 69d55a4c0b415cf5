/*
 * Holds the constants for placing a preloaded window: a tolerance for comparing scales and an edge
 * margin.
 */
using System.Windows;
using Formula.Core.Extensions;
using log4net;
using ZalvoMex.Infrastructure;
using Formula.View.Core.Extensions;

namespace ZalvoMex.Services.SignIn
{
    public static class PreloadWindowPlacement
    {
        private const double ScaleTolerance = 0.01;
        private const int EdgeMargin = 16;
    }
}
