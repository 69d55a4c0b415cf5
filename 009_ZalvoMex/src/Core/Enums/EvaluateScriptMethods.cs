namespace ZalvoMex.Core.Enums
{
    public static class EvaluateScriptMethods
    {
        public static readonly string OnRefresh;

        public static readonly string Logout;

        public static readonly string OnFocusStatus;

        public static readonly string Goto;

        public static readonly string ClosePopup;

        public static readonly string SetActiveBuild;

        public static readonly string WindowOpenMethod;
    }
}
