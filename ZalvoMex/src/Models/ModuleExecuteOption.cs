/*
 * How a module is run: in front, behind, or by activating it.
 */
namespace ZalvoMex.Models {
    public enum ModuleExecuteOption {
        Foreground,
        Background,
        Activate
    }
}
