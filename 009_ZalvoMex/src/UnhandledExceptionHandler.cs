using System;
using System.Windows;
using ReactiveUI;
using Splat;
using Formula.Core;
using Formula.Services.Log.Handlers;
using Formula.Storage;
using Formula.View.Core;
using Formula.View.Core.ViewModels;
using ZalvoMex.Services;
using ZalvoMex.ViewModels.AppShell;

namespace ZalvoMex
{
    // ReSharper disable once UnusedMember.Global
    /// <summary>
    /// XAML Run Time 에러, Non-Dispatcher 에러, 일반 Exception 등을 한번에 처리하기 위한 헬퍼 클래스<br />
    /// App.xaml.cs에서 방식에 맞춰 핸들러 등록을 해 주어야 정상 동작합니다.
    /// </summary>
    public class UnhandledExceptionHandler
    {
        /// <summary>
        /// This is a file name only, with no directory.
        /// </summary>
        private const string FatalErrorLogFileName = "Launcher.Fatal.logx";
        /// <summary>
        /// Static, so one error-handling state covers every instance.
        /// </summary>
        private static int _isHandlingError;
        private readonly ILogHandler _logHandler;
    }
}
