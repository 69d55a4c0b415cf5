using System;
using System.IO;
using System.Threading;
using System.Windows;
using ReactiveUI;
using Splat;
using Formula.Core;
using Formula.Services.Log.Handlers;
using Formula.Storage;
using Formula.View.Core;
using ZalvoMex.Services;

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

        public UnhandledExceptionHandler(ILogHandler logHandler)
        {
            _logHandler = logHandler;
        }

        /// <summary>
        /// Logs <paramref name="exception"/> and appends it to the fatal log beside the program. An
        /// error raised while another is being handled is not handled again.
        /// </summary>
        public void Handle(Exception exception)
        {
            if (Interlocked.Exchange(ref _isHandlingError, 1) == 1)
                return;

            try
            {
                _logHandler.WriteError($"Unhandled exception: {exception}");
                File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, FatalErrorLogFileName),
                    $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} {exception}{Environment.NewLine}");
            }
            finally
            {
                Interlocked.Exchange(ref _isHandlingError, 0);
            }
        }
    }
}
