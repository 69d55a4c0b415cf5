using Formula.Updaters.Data;

namespace ZalvoMex.Helpers
{
    /// <summary>
    /// Names the native updater's error codes.
    /// </summary>
    public class GameUpdateErrorMapper : ErrorMapperBase
    {
        public override string GetErrorMessage(int code) => $"{(UpdateError)code} ({code})";
    }
}
