using Formula.Services.Log.Handlers;

namespace Formula.Utilities
{
    /// <summary>
    /// Makes loggers over the program's log that put the asking class's name before each line.
    /// </summary>
    public class LogHandlerProvider : ILogHandlerProvider
    {
        private readonly ILogHandler _logHandler;

        public LogHandlerProvider(ILogHandler logHandler)
        {
            _logHandler = logHandler;
        }

        public ILogHandler CreateLogHandler(string name) => new NamedLogHandler(_logHandler, name);

        private sealed class NamedLogHandler : ILogHandler
        {
            private readonly ILogHandler _logHandler;
            private readonly string _name;

            public NamedLogHandler(ILogHandler logHandler, string name)
            {
                _logHandler = logHandler;
                _name = name;
            }

            public void Debug(string message) => _logHandler.Debug($"[{_name}] {message}");

            public void WriteError(string message) => _logHandler.WriteError($"[{_name}] {message}");
        }
    }
}
