using Formula.Agents.PurpleOn.Models;

namespace ZalvoMex.Models {
    /// <summary>
    /// Module menu item that also carries a PurpleOn status.
    /// </summary>
    public class PurpleOnMenuItem : PurpleModuleMenuItem {
        private PurpleOnStatus _purpleOnStatus;
    }
}
