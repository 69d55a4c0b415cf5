namespace Formula.Data.Modules
{
    /// <summary>
    /// Configuration of a module.
    /// </summary>
    public interface IModuleConfig
    {
        ModulePods ModulePod { get; }

        /// <summary>
        /// The module's id with the agent and the patch server.
        /// </summary>
        string GameId { get; }

        int CompanyId { get; }

        /// <summary>
        /// Where the agent fetches the module's files.
        /// </summary>
        string Address { get; }

        /// <summary>
        /// The module's folder under the launcher's.
        /// </summary>
        string Directory { get; }
    }
}
