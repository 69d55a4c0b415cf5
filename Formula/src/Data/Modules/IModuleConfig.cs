namespace Formula.Data.Modules
{
    /// <summary>
    /// Configuration of a module.
    /// </summary>
    public interface IModuleConfig
    {
    }
}
