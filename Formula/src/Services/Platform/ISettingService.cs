namespace Formula.Services.Platform
{
    /// <summary>
    /// The setting items the launcher is given, each under its type's key.
    /// </summary>
    public interface ISettingService
    {
        /// <summary>
        /// The item under the type's key; null when there is none.
        /// </summary>
        string GetSettingItemByType(string type);
    }
}
