/*
 * Internal IClientInstaller holding one game model, readonly.
 */
using Formula.Install;

namespace ZalvoMex.Services.GameJobs
{
    internal class PortableInstaller : IClientInstaller
    {
        private readonly Formula.Data.Models.Game _game;
    }
}
