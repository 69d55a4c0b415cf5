namespace Formula.InjectionServices.Loggers
{
    /// <summary>
    /// Log of what goes between the launcher and the local agent.
    /// </summary>
    public interface IPurpleZoneAgentLogger
    {
        void Request(string command);

        void Error(string command, string reason);
    }
}
