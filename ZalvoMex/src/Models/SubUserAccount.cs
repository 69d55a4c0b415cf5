/*
 * Wraps a sub user with reactive display state: nickname, check mark, streaming flag and whether
 * it can be registered.
 */
using ZalvoMex.Services.SignIn;
using ReactiveUI;

namespace ZalvoMex.Models {
    public class SubUserAccount : ReactiveObject {
        private readonly SubUser _subUser;
        private string _nickName;
        private bool _isChecked;
        private bool _isStreaming;
        private bool _canRegister;

        public SubUserAccount(SubUser subUser) {
            _subUser = subUser;
        }

        public SubUser SubUser => _subUser;
    }
}
