namespace Formula.Data.Game
{
    /// <summary>
    /// A package a game needs installed.
    /// </summary>
    public class PackageRequirement
    {
    }
}
