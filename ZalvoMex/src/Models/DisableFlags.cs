/*
 * Enums giving the reason an update, run, install or uninstall is turned off. Each has None as 0,
 * so a field left at its default means no reason.
 */
using Formula.Core.Types;

namespace ZalvoMex.Models {
    public enum DisabledUpdateType {
        None = 0,
        PurpleCheck = 1,
        PurpleUpdate = 2,
        Running = 3
    }

    public enum DisabledRunType {
        None = 0,
        PurpleCheck = 1,
        PurpleUpdate = 2,
        NotEnoughMinimumOSVersion = 3
    }

    public enum DisabledInstallType {
        None = 0,
        PurpleCheck = 1,
        PurpleUpdate = 2,
        NotEnoughMinimumOSVersion = 3
    }

    public enum DisabledUninstallType {
        None = 0,
        PurpleCheck = 1,
        PurpleUpdate = 2,
        Running = 3,
        GameUpdate = 4,
        GameCheckFiles = 5
    }
}
