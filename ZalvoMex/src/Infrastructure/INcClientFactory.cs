/*
 * Declares the creation of an INcClient from an API gate and a CLI gate.
 */
using Formula.Services.Platform.Services;
using ZalvoMex.Services;

namespace ZalvoMex.Infrastructure
{
    public interface INcClientFactory
    {
        INcClient CreateNcClient(ApiGate apiGate, CliGate cliGate);
    }
}
