/*
 * A chain link: Add appends a handler, Handle passes a value on.
 */
namespace ZalvoMex.Services.PurpleOn
{
    public interface IPurpleOnStatusHandler
    {
        void Add(IPurpleOnStatusHandler handler);
        void Handle<T>(T type);
    }
}
