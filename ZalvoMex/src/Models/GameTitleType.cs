/*
 * Which parts of a game's name a title shows.
 */
namespace ZalvoMex.Models {
    public enum GameTitleType {
        GamePodTitle,
        ServerOrBuildTitle,
        FullTitle,
        FullTitleWithoutPublisher
    }
}
