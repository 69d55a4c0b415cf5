/*
 * A message that holds a menu name and a flag that forces navigation.
 */
namespace ZalvoMex.Messages
{
    public class NavigateMenuMessage
    {
        private readonly string _menuName;
        private readonly bool _forceNavigate;
    }
}
