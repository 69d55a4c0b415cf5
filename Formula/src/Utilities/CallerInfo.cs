namespace Formula.Utilities
{
    /// <summary>
    /// Names the caller of a command, for its log.
    /// </summary>
    public class CallerInfo
    {
        public CallerInfo(string callerName)
        {
            CallerName = callerName;
        }

        public string CallerName { get; }
    }
}
