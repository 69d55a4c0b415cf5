namespace ZalvoMex.Services
{
    /// <summary>
    /// A saved window layout, as IWindowLayoutController loads and saves it.
    /// </summary>
    public class WindowLayout
    {
    }
}
