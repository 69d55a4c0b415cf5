namespace Formula.Data.Game
{
    /// <summary>
    /// Kind of a required package.
    /// </summary>
    public enum PackageType
    {
    }
}
