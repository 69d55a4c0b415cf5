/*
 * Declares a Build step and an Invoke taking a value of any type.
 */
namespace ZalvoMex.Services.PurpleOn
{
    public interface IPurpleOnStatusProcessor
    {
        void Build();
        void Invoke<T>(T type);
    }
}
