/*
 * How a game supports languages: not at all, together, or apart.
 */
namespace ZalvoMex.Models {
    public enum GameLanguageSupportType {
        None,
        Integrated,
        Separated
    }
}
