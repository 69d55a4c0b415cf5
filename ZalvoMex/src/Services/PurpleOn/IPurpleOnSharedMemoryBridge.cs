/*
 * Declares the same two writes IPurpleOnService exposes: WriteSignInResult and WriteAlready.
 */
using Formula.Agents.PurpleOn.Models;

namespace ZalvoMex.Services.PurpleOn
{
    public interface IPurpleOnSharedMemoryBridge
    {
        void WriteSignInResult(PurpleRunStatus status);
        void WriteAlready();
    }
}
