/*
 * A game registered to a user, by id, with a streaming flag.
 */
namespace ZalvoMex.Models {
    public class RegisteredGameInfo {
        private string _id;
        private bool _isStreaming;

        public RegisteredGameInfo(string id) {
            _id = id;
        }

        public string Id => _id;
    }
}
