/*
 * Four boolean options about mobile config, self update, module updates and proxies.
 */
namespace ZalvoMex.Services
{
    public interface IRoleOptionProvider
    {
        bool GetNoMobileConfig();

        bool GetNoSelfUpdate();

        bool GetNoModuleUpdate();

        bool GetAllowProxy();
    }
}
