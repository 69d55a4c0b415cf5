/*
 * Holds a game's text language and voice language as reactive state.
 */
using DynamicData.Binding;
using Formula.Domain;
using ReactiveUI;

namespace ZalvoMex.Models {
    public class GameLanguage : ReactiveObject {
        private AppLanguage _testLanguage;
        private AppLanguage _voiceLanguage;
    }
}
