/*
 * Names the kinds of presenter, one of which each presenter's Initialize receives alongside a
 * build id.
 */
namespace ZalvoMex.Services.Presenters
{
    public enum PresenterType
    {
        PurpleMajor,
        PurpleMinor,
        Game,
        PurpleOn,
        MapLog,
        AppsFlyer
    }
}
