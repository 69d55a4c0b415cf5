namespace Formula.Data.Modules
{
    /// <summary>
    /// Configuration of a module, as ModuleConfig.json holds it.
    /// </summary>
    public class ModuleConfig : IModuleConfig
    {
    }
}
