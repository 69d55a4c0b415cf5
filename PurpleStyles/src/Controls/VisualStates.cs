/*
 * Holds string names for two visual-state groups, busy/idle and visible/hidden, so state switches
 * by name must match them exactly.
 */
namespace PurpleStyles.Controls
{
    internal static class VisualStates
    {
        public const string GroupBusyStatus = "BusyStatusStates";
        public const string StateBusy = "Busy";
        public const string StateIdle = "Idle";

        public const string GroupVisibility = "VisibilityStates";
        public const string StateVisible = "Visible";
        public const string StateHidden = "Hidden";
    }
}
