/*
 * Holds why the platform ended the user's session; the reason may be null.
 */
using Formula.Services.Platform.Sts.Data;

namespace ZalvoMex.Services.SignIn
{
    public class UserKick
    {
        private readonly KickReason? _kickReason;

        public UserKick(KickReason? kickReason)
        {
            _kickReason = kickReason;
        }

        public KickReason? KickReason => _kickReason;
    }
}
