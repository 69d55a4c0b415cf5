using ZalvoMex.Models;

namespace ZalvoMex.Messages
{
    public class ChangeAccountMessage
    {
        private readonly UserInfo _userInfo = null;
    }
}
