using ZalvoMex.Models;

namespace ZalvoMex.Messages
{
    public class ChangeAccountMessage
    {
        private readonly UserInfo _userInfo = null;

        /// <summary>
        /// The account to sign in with; null signs the user out.
        /// </summary>
        public ChangeAccountMessage(UserInfo userInfo = null)
        {
            _userInfo = userInfo;
        }

        public UserInfo UserInfo => _userInfo;
    }
}
