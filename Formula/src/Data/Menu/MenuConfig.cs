namespace Formula.Data.Menu
{
    /// <summary>
    /// Menu configuration of the launcher.
    /// </summary>
    public class MenuConfig
    {
    }
}
