namespace Formula.Data.Modules
{
    /// <summary>
    /// Configuration of a module, as ModuleConfig.json holds it.
    /// </summary>
    public class ModuleConfig : IModuleConfig
    {
        public ModulePods ModulePod { get; set; }

        public string GameId { get; set; }

        public int CompanyId { get; set; }

        public string Address { get; set; }

        public string Directory { get; set; }
    }
}
