/*
 * A message that holds an array of popup menu names, null by default.
 */
namespace ZalvoMex.Messages
{
    public class ClosePopupMenuMessage
    {
        private readonly string[] _menuNames = null;
    }
}
