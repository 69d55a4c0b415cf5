/*
 * Holds three app ids, one each for the Live, Rc and Sb variants. It also holds an index constant
 * and a task field of bool that starts null.
 */
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Formula.Core.Logging;
using Formula.Storage;
using ZalvoMex.Infrastructure;
using ZalvoMex.Natives;
using ZalvoMex.Services;
using Microsoft.Toolkit.Uwp.Notifications;
using ZalvoMex.Models;
using ZalvoMex.Properties;

namespace ZalvoMex.Helpers
{
    public static class NccrHelper
    {
        private const string NccrAppIdLive = "com.example.purplelauncher.live";
        private const string NccrAppIdRc = "com.example.purplelauncher.rc";
        private const string NccrAppIdSb = "com.example.purplelauncher.sb";
        private const int BuildNumberIndex = 3;

        private static Task<bool> _registerTask = null;
    }
}
