using Formula.Services.Log.Handlers;

namespace Formula.Utilities
{
    /// <summary>
    /// Makes a logger named for the class that asks for it.
    /// </summary>
    public interface ILogHandlerProvider
    {
        ILogHandler CreateLogHandler(string name);
    }
}
