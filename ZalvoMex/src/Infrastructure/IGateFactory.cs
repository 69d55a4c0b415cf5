/*
 * Declares the creation of an ApiGate and of a CliGate, each through its own method.
 */
using Formula.Services.Platform.Services;

namespace ZalvoMex.Infrastructure
{
    public interface IGateFactory
    {
        ApiGate CreateApiGate();
        CliGate CreateCliGate();
    }
}
